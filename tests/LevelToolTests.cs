/*
 * Runs LevelCreator's context menu items as the editor would. It checks the placed start point,
 * final point, bus stops and barrier cars against the level map and the creator's settings. Menu
 * restores isPlaying in a finally block, so a failing item cannot leave later tests in edit mode.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class LevelToolTests
{
    // A context menu runs as the editor runs it: not playing, so destroys take effect at once.
    static void Menu(LevelCreator level, string item)
    {
        Application.isPlaying = false;
        try { Send(level, item); }
        finally { Application.isPlaying = true; }
    }

    static Vector3[] Positions(IEnumerable<Component> parts)
    {
        // These are world positions in the order the parts are given, so comparing two such arrays
        // also compares their order.
        return parts.Select(p => p.transform.position).ToArray();
    }

    [Fact]
    public void CreateLevelPlacesAStartAFinalPointAndStopsInRange()
    {
        LevelCreator level = Round(1).levelCreator;
        LevelMap map = level.currentLevelMap;
        // ClearLevel must empty the stop list and null both points before CreateLevel places them
        // again.
        Menu(level, "ClearLevel");
        Assert.Empty(level.motorGetOnAreaList);
        Assert.True(level.startPoint == null && level.finalPoint == null);
        Menu(level, "CreateLevel");
        Assert.Contains(level.startPoint.transform.position, Positions(map.motorStartPointList));
        // The final point sits 0.05 above one of the map's final points, so the expected positions
        // are raised by that amount.
        Assert.Contains(level.finalPoint.transform.position, Positions(map.motorMissionFinalPointList).Select(p => p + new Vector3(0, 0.05f, 0)));
        Assert.Equal(level.missionCount, level.motorGetOnAreaList.Count);
        foreach (BusParkMission stop in level.motorGetOnAreaList)
        {
            float distance = Vector3.Distance(stop.transform.position, level.startPoint.transform.position);
            // Every stop lies between 3 and maxDistanceFarFromStartPoint from the start, and the
            // last stop starts inactive.
            Assert.InRange(distance, 3, level.maxDistanceFarFromStartPoint);
        }
        Assert.False(level.motorGetOnAreaList.Last().gameObject.activeSelf);
    }

    [Fact]
    public void TooFewPointsInRangeLogsAnErrorAndLeavesNoStops()
    {
        LevelCreator level = Round(1).levelCreator;
        // Ten missions are more than the map has in range, so creation logs exactly one error and
        // places no stop. The error counter is reset afterwards so that later tests start at 0.
        level.missionCount = 10;
        Menu(level, "CreateMissionPointAndFinalPoint");
        Assert.Equal(1, Debug.errorCount);
        Debug.errorCount = 0;
        Assert.Empty(level.motorGetOnAreaList);
    }

    [Fact]
    public void StopsInTheStationsComeFirstAndLastWithTheirSignsHidden()
    {
        LevelCreator level = Round(1).levelCreator;
        // The last stop is made before the first. The check then hides the signs at the two
        // station stops, so level 1 has four stops with station stops at both ends.
        Menu(level, "CreateParkingLotLastStop");
        Menu(level, "CreateParkingLotFirstStop");
        Menu(level, "CheckParkingLotBusStopState");
        List<BusParkMission> stops = level.motorGetOnAreaList;
        Assert.Equal(4, stops.Count);
        Assert.Same(level.firstStopMission, stops[0]);
        Assert.True(level.startParkingLot.IsParkAreaInParkingLot(stops[0].transform));
        Assert.Same(level.lastStopMission, stops[3]);
        Assert.True(level.finalParkingLot.IsParkAreaInParkingLot(stops[3].transform));
        Assert.Equal(new[] { false, true, true, false }, stops.Select(s => s.busStopObject.activeSelf));
        Assert.False(stops[3].gameObject.activeSelf);

        level = Round(3).levelCreator;
        // With the start station moved to (500, 0, 500), the same two items leave three stops in
        // level 3.
        Named("StartStation").transform.position = new Vector3(500, 0, 500);
        Menu(level, "CreateParkingLotLastStop");
        Menu(level, "CreateParkingLotFirstStop");
        Wait(0);
        Assert.Equal(3, level.motorGetOnAreaList.Count);
    }

    /// <summary>
    /// Rows: probability 1 outside and 0 inside gives two far cars; the reverse gives four closed
    /// ones. Each barrier car carries a RandomBarrierCar.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 2, 0)]
    [InlineData(0, 1, 0, 4)]
    public void BarrierCarsFollowTheirProbabilities(float outside, float inside, int far, int closed)
    {
        LevelCreator level = Round(1).levelCreator;
        level.outsideStationProbability = outside;
        level.insideStationProbability = inside;
        Menu(level, "CreatedBarrierCar");
        Assert.Equal(far, level.barrierCars.Count(c => c.name.Contains("_Far")));
        Assert.Equal(closed, level.barrierCars.Count(c => c.name.Contains("_Closed")));
        Assert.Equal(far + closed, Object.FindObjectsOfType<RandomBarrierCar>().Length);
    }

    [Fact]
    public void SavedLevelIsRebuiltAtTheSamePoints()
    {
        LevelCreator level = Round(1).levelCreator;
        Vector3 start = level.startPoint.transform.position, final = level.finalPoint.transform.position;
        Vector3[] stops = Positions(level.motorGetOnAreaList);
        // Save, clear and instantiate must rebuild the points and the stops at the same positions
        // and in the same order.
        Menu(level, "SaveLevelInfo");
        Menu(level, "ClearLevel");
        Menu(level, "InstantiateLevel");
        Assert.Equal(start, level.startPoint.transform.position);
        Assert.Equal(final, level.finalPoint.transform.position);
        Assert.Equal(stops, Positions(level.motorGetOnAreaList));

        level = Round(3).levelCreator;
        // Level 3 has no final point, so the saved final point position is zero.
        Menu(level, "SaveLevelInfo");
        Assert.Equal(Vector3.zero, level.finalPointInfo.position);
    }
}
