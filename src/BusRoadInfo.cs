/*
 * Runs passengers getting off a parked bus. ParkOK stores the boarding list, opens the back door
 * and gives each passenger in getOffList a path made of getOffStartPath plus a random drop point.
 * It then starts the passengers one at a time through a NextPeople timer chain whose gaps come
 * from getNextInterval. EndGetOff posts "BusPeopleGoOffOver" one second later. With no
 * levelCreator.finalPoint, Update calls EndGetOff once no passenger is walking or getting on; with
 * one, NextPeople calls it after the last start. An empty bus ends after emptyBusDoorDuration, and
 * SkipGetOff starts every remaining passenger and skips their walks.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class BusRoadInfo : MonoBehaviour
{

    //起终点

    public Transform[] list;

    public Transform[] getOffStartPath;

    // Use this for initialization
    void Start()
    {
        gameRule = CarParkGameRule.instanse;

        emptyBusDoorDuration = gameRule.emptyBusDoorDuration;
    }

    public void ParkOK(BusParkMission targetParkMission)
    {
        // nowindex is the index of the most recently started passenger.
        nowindex = 0;

        currentGetInList.Clear();
        currentGetInList.AddRange(targetParkMission.getInList);

        UITween.ShowTween("OpenBackDoor");

        if (getOffList.Count > 0)
        {
            if (gameRule.levelCreator.finalPoint == null)
            {
                detect = true;
            }

            // Must be set before GetGetOffPath, which reads its peoplePositions.
            currentParkMission = targetParkMission;

            for (int i = 0; i < getOffList.Count; i++)
            {
                // Every passenger gets a path first, but only the first one is started here; the
                // others are started by NextPeople.
                getOffList[i].WalkToTarget(GetGetOffPath(), false);
            }



            getOffList[nowindex].StartWalkToTarget();

            hasGetOffList.Add(getOffList[nowindex]);


            Invoke("NextPeople", getNextInterval());
        }
        else
        {
            DOVirtual.DelayedCall(emptyBusDoorDuration, delegate
            {

                EndGetOff();

            });

        }


    }



    private void NextPeople()
    {
        nowindex++;
        if (nowindex < getOffList.Count)
        {
            getOffList[nowindex].StartWalkToTarget();

            hasGetOffList.Add(getOffList[nowindex]);

            Invoke("NextPeople", getNextInterval());
        }
        else
        {
            // With no final point, ending is left to the polling in Update, which detect switched
            // on.
            if (gameRule.levelCreator.finalPoint != null)
            {
                EndGetOff();
            }
        }
    }



    public void EndGetOff()
    {
        detect = false;

        Debug.Log("End Get Off" + Time.deltaTime);

        // Emptying the list also stops Update polling and leaves SkipGetOff nothing to start.
        getOffList.Clear();

        DOVirtual.DelayedCall(1, delegate
        {

            NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoOffOver");
        }, true);
    }

    public void SkipGetOff()
    {

        // Stops the timer chain so no passenger is started twice.
        CancelInvoke("NextPeople");
        
        
        // Starts every passenger who has not left yet, after the current index.
        for (int i = nowindex + 1; i < getOffList.Count; i++)
        {
            getOffList[i].StartWalkToTarget();

            hasGetOffList.Add(getOffList[i]);
        }

        for (int i = 0; i < getOffList.Count; i++)
        {
            if (getOffList[i].walkToTarget)
            {
                getOffList[i].SkipWalk();
            }
        }



        // EndGetOff empties getOffList, so nowindex then becomes 0, and a repeat skip with an
        // empty list does not end again.
        if (nowindex < getOffList.Count)
        {
            EndGetOff();

            nowindex = getOffList.Count;
        }
        Debug.Log("End Skip Get Off" + Time.deltaTime);
    }

    private int nowindex = 0;

    public Transform[] GetGetOffPath()
    {
        List<Transform> tlist = new List<Transform>();

        tlist.AddRange(getOffStartPath);

        // The random drop position from the mission is appended as the final waypoint.
        tlist.Add(currentParkMission.peoplePositions.RandomGetOffPosition());

        return tlist.ToArray();

    }


    public List<DancePeople> currentGetInList = new List<DancePeople>();
    public List<DancePeople> getOffList = new List<DancePeople>();

    public List<DancePeople> hasGetOffList = new List<DancePeople>();

    public bool detect = false;


    public BusParkMission currentParkMission;

    public CarParkGameRule gameRule;

    public float getInInterval = 2;
    public float minGetInInterval = 0.75f;

    public int inverseGetInPointCount = 2;


    #region 优化下车节奏

    public float getNextInterval()
    {
        float temp = getInInterval;

        if (nowindex < getOffList.Count)
        {
            if (nowindex != 0)
            {
                if (getOffList[nowindex].walkTime > getOffList[nowindex - 1].walkTime)
                {
                    // The gap shrinks by how much longer this passenger walks than the previous
                    // one, clamped to [0, getInInterval - minGetInInterval]; e.g. with 2 and 0.75,
                    // a difference of 0.5 gives 1.5, and a difference of 3 is capped at 1.25,
                    // giving 0.75.
                    temp -= Mathf.Clamp(getOffList[nowindex].walkTime - getOffList[nowindex - 1].walkTime, 0, getInInterval - minGetInInterval);
                }
            }
        }

        return temp;
    }

    public float emptyBusDoorDuration = 1.5f;

    #endregion

    public void Update()
    {
        if (!detect)
            return;

        for (int i = 0; i < getOffList.Count; i++)
        {
            // Any passenger still walking or getting on keeps the wait going.
            if (getOffList[i].walkToTarget || getOffList[i].inGetOnState)
            {
                return;
            }
        }

        EndGetOff();
    }
}
