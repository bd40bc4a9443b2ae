using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A bus stop. When the player's bus stands still in its park area, it becomes the round's current
/// stop: riders get off and the waiting passengers walk in. Once the bus has driven off, the stop
/// leaves the level.
/// </summary>
public class BusParkMission : MonoBehaviour
{
    public GameObject busStopObject;
    public PeoplePositions peoplePositions;
    public List<DancePeople> getInList = new List<DancePeople>();
    public float parkAreaRadius = 2f;
    public float getInInterval = 1f;
    public bool isParked;

    int startedCount;

    public List<DancePeople> CreatePeople(PeoplePrefabLoader loader, int count)
    {
        List<DancePeople> people = new List<DancePeople>();
        for (int i = 0; i < count; i++)
        {
            Transform spot = peoplePositions.waitPositions[i % peoplePositions.waitPositions.Length];
            GameObject person = Instantiate(loader.peoplePrefabs[Random.Range(0, loader.peoplePrefabs.Length)], spot.position, spot.rotation);
            people.Add(person.GetComponent<DancePeople>());
        }
        getInList.AddRange(people);
        return people;
    }

    /// <summary>
    /// Whether the player's bus stands still within radius of the area while it can be driven.
    /// </summary>
    public static bool IsBusParked(Transform area, float radius)
    {
        CarParkGameRule gameRule = CarParkGameRule.instanse;
        if (gameRule == null || gameRule.userCar == null || !gameRule.userCar.canControl)
            return false;
        Vector3 offset = gameRule.userCar.transform.position - area.position;
        offset.y = 0;
        return offset.magnitude <= radius && gameRule.userCar.speed < 1;
    }

    void Update()
    {
        if (!isParked && IsBusParked(transform, parkAreaRadius))
        {
            Park(CarParkGameRule.instanse);
        }
        else if (isParked && CarParkGameRule.instanse.userCar.canControl && !IsBusParked(transform, parkAreaRadius))
        {
            Destroy(gameObject);
        }
    }

    void Park(CarParkGameRule gameRule)
    {
        isParked = true;
        gameRule.currentParkingMission = this;
        NotificationCenter.DefaultCenter.PostNotification(this, "ParkComplete");
        gameRule.busRoadInfo.ParkOK(this);
        StartCoroutine(GetIn(gameRule.busRoadInfo));
    }

    IEnumerator GetIn(BusRoadInfo busRoadInfo)
    {
        while (startedCount < getInList.Count)
        {
            getInList[startedCount++].WalkToTarget(busRoadInfo.list, true, true);
            for (float wait = 0; wait < getInInterval; wait += Time.deltaTime)
            {
                yield return null;
            }
        }
        while (getInList.Exists(people => people.walkToTarget))
        {
            yield return null;
        }
        NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoInOver");
    }

    /// <summary>
    /// Ends both queues at once: every waiting passenger is put in the bus, and the riders off it.
    /// </summary>
    public void SkipGetIn()
    {
        BusRoadInfo busRoadInfo = CarParkGameRule.instanse.busRoadInfo;
        while (startedCount < getInList.Count)
        {
            getInList[startedCount++].WalkToTarget(busRoadInfo.list, true, true);
        }
        for (int i = 0; i < getInList.Count; i++)
        {
            getInList[i].SkipWalk();
        }
        busRoadInfo.SkipGetOff();
    }
}
