using UnityEngine;

/// <summary>
/// The arrow over the bus: it faces its target each frame. Pointed at a lot's exit, it turns to the
/// next stop left once the bus is out of that lot; pointed at a stop, to the next one once the bus
/// has parked there.
/// </summary>
public class ParkingLotArrow : MonoBehaviour
{
    public Transform target;

    ParkingLotControl[] parkingLots;
    LevelCreator levelCreator;
    CarParkGameRule gameRule;
    ParkingLotControl exitParkingLot;
    BusParkMission targetMission;

    public void Init(ParkingLotControl[] lots, LevelCreator creator, CarParkGameRule rule)
    {
        parkingLots = lots;
        levelCreator = creator;
        gameRule = rule;
    }

    /// <summary>
    /// Points at the first stop; false where the bus starts in a lot that the stop lies outside.
    /// </summary>
    public bool SearchFirstMission()
    {
        SearchNextStop();
        ParkingLotControl busParkingLot = GetBusParkingLot();
        return busParkingLot == null || targetMission == null || busParkingLot.IsParkAreaInParkingLot(targetMission.transform);
    }

    public void SearchExit()
    {
        exitParkingLot = GetBusParkingLot();
        if (exitParkingLot != null)
        {
            target = exitParkingLot.exit;
        }
    }

    public void SearchEntrance()
    {
        exitParkingLot = null;
        targetMission = null;
        target = levelCreator.finalParkingLot.entrance;
    }

    public void SearchFinalParking()
    {
        exitParkingLot = null;
        targetMission = null;
        target = levelCreator.finalPoint.transform;
    }

    void SearchNextStop()
    {
        exitParkingLot = null;
        targetMission = null;
        for (int i = 0; i < levelCreator.motorGetOnAreaList.Count && targetMission == null; i++)
        {
            if (levelCreator.motorGetOnAreaList[i] != null && levelCreator.motorGetOnAreaList[i] != gameRule.currentParkingMission)
            {
                targetMission = levelCreator.motorGetOnAreaList[i];
                target = targetMission.transform;
            }
        }
    }

    ParkingLotControl GetBusParkingLot()
    {
        for (int i = 0; i < parkingLots.Length; i++)
        {
            if (parkingLots[i] != null && parkingLots[i].IsParkAreaInParkingLot(gameRule.userCar.transform))
                return parkingLots[i];
        }
        return null;
    }

    void Update()
    {
        if (gameRule == null)
            return;
        if (exitParkingLot != null ? !exitParkingLot.IsParkAreaInParkingLot(gameRule.userCar.transform) : targetMission != null && targetMission == gameRule.currentParkingMission)
        {
            SearchNextStop();
        }
        if (target != null)
        {
            transform.LookAt(target.position);
        }
    }
}
