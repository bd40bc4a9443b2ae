/*
 * Plays whole rounds through CarParkGameRule. It covers level selection, the clock, stops where
 * riders get off and passengers get on, the final point, skipping, winning, failing, pausing and
 * camera changes. ParkAt moves the user car onto a target and waits 0.1 seconds; the longer waits
 * that follow it cover getting off and on. Results are read from the rule, its UI controller, its
 * busRoadInfo and Main's user and level data.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TestGame;

public class RoundTests
{
    static void ParkAt(CarParkGameRule rule, Transform place)
    {
        rule.userCar.transform.position = place.position;
        Wait(0.1f);
    }

    [Fact]
    public void LevelIconsFollowTheDataAndStartTheLevelByDayOrNight()
    {
        Load("Cover");
        // Two stars on level 1 show its first two stars. Levels 2 and 3 are locked, so clicking
        // level 2 stays in LevelSelect.
        Main.Sington().GetNowLevelData(1).nowStars = 2;
        Open("LevelSelect");
        LevelIcon[] icons = Object.FindObjectsOfType<LevelIcon>();
        Assert.Equal(new[] { 1, 2, 3 }, System.Array.ConvertAll(icons, i => i.level));
        Assert.Equal(new[] { false, true, true }, System.Array.ConvertAll(icons, i => i.islock));
        Assert.True(icons[0].stars[1].gameObject.activeSelf);
        Assert.False(icons[0].stars[2].gameObject.activeSelf);
        Assert.Equal("digit1", icons[0].levelText.digitImages[0].sprite.name);
        icons[1].OnClick();
        Wait(0.1f);
        Assert.Equal("LevelSelect", Scene);
        LevelSelect select = Find<LevelSelect>();
        // After two toggles the day flag must be false, and level 1 then opens ingameNight through
        // Loading.
        select.ToggleDayAndNight();
        select.ToggleDayAndNight();
        Assert.False(Main.Sington().GetUserData().isDayTime);
        icons[0].OnClick();
        Wait(0.1f);
        Assert.Equal("Loading", Scene);
        Wait(1.5f);
        Assert.Equal("ingameNight", Scene);
        Open("LevelSelect");
        Find<LevelSelect>().Back();
        Wait(1.6f);
        Assert.Equal("Garage", Scene);
    }

    [Fact]
    public void RoundStartPlacesTheLevelAndRunsTheClockOnlyWhileDriving()
    {
        CarParkGameRule rule = Round(1);
        List<BusParkMission> stops = rule.levelCreator.motorGetOnAreaList;
        // Level 1 has two stops: two passengers wait at the first and none at the last. The last
        // stop starts hidden, as does the final point.
        Assert.Equal(new[] { 2, 0 }, stops.ConvertAll(m => m.getInList.Count));
        Assert.False(stops[1].gameObject.activeSelf);
        Assert.False(rule.levelCreator.finalPoint.activeSelf);
        // The user car starts at (0, 0.05, -10); the goal shows 0/2 and the best time shows 01:30.
        Assert.Equal(new Vector3(0, 0.05f, -10), rule.userCar.transform.position);
        Assert.Equal("0/2", rule.uiCtrl.goodText.text);
        Assert.Equal("01:30", rule.uiCtrl.bestTime.text);
        Assert.Equal("Exit", Find<ParkingLotArrow>().target.name);
        // The clock loses 1 per second only while the car can be controlled. With control off it
        // stays unchanged for 1.1 seconds, and a tip appears.
        float time = rule.time;
        Wait(1);
        Assert.Equal(time - 1, rule.time, 2);
        rule.userCar.canControl = false;
        Wait(1.1f);
        Assert.Equal(time - 1, rule.time, 2);
        Assert.NotNull(GameObject.Find("Tip1(Clone)"));
        rule.userCar.canControl = true;
        // Driving to (0, 0, 30) moves the arrow's target from the Exit to the first stop.
        rule.userCar.transform.position = new Vector3(0, 0, 30);
        Wait(0.1f);
        Assert.Same(stops[0].transform, Find<ParkingLotArrow>().target);
    }

    [Fact]
    public void StopsLetRidersOffAndPassengersOnThenTheLastStopAndTheFinalPointFollow()
    {
        CarParkGameRule rule = Round(1);
        BusParkMission[] stops = rule.levelCreator.motorGetOnAreaList.ToArray();
        // Two camera changes give the first person view. Parking shows the whole bus, and after 9
        // seconds control returns with the first person body and the goal at 2/2.
        rule.CameraNextChange();
        rule.CameraNextChange();
        ParkAt(rule, stops[0].transform);
        Assert.Same(stops[0], rule.currentParkingMission);
        Assert.False(rule.userCar.canControl);
        Assert.True(rule.userCarbus.bodyall.activeSelf);
        Wait(1);
        Assert.True(rule.uiCtrl.skipButton.gameObject.activeSelf);
        Wait(8);
        Assert.True(rule.userCar.canControl);
        Assert.True(rule.userCarbus.bodyfirst.activeSelf);
        Assert.NotNull(GameObject.Find("Tip1-2(Clone)"));
        Assert.Equal("2/2", rule.uiCtrl.goodText.text);
        Assert.True(Find<ParkingLotArrow>().gameObject.activeSelf);
        Assert.True(stops[1].gameObject.activeSelf);
        // Driving off to (20, 0, 80) destroys the finished stop, leaving one mission, and the
        // arrow targets the next stop.
        rule.userCar.transform.position = new Vector3(20, 0, 80);
        Wait(0.1f);
        Assert.True(stops[0] == null);
        Assert.Equal(1, rule.MissionLeftCount());
        Assert.Same(stops[1].transform, Find<ParkingLotArrow>().target);

        // At the last stop the riders are off within 12 seconds. The final point then shows with
        // the arrow on the Entrance, and parking there wins.
        ParkAt(rule, stops[1].transform);
        Wait(12);
        Assert.True(rule.userCar.canControl);
        Assert.True(rule.busRoadInfo.hasGetOffList.TrueForAll(p => p.HasGetOff()));
        Assert.True(rule.levelCreator.finalPoint.activeSelf);
        Assert.Equal("Entrance", Find<ParkingLotArrow>().target.name);
        ParkAt(rule, rule.levelCreator.finalPoint.transform);
        Assert.True(rule.iswin);
    }

    [Fact]
    public void WithoutAnArrowTheRoundRunsToTheEnd()
    {
        Load("Cover");
        Main.Sington().GetUserData().nowlevel = 1;
        // The level is set and the scene loaded by hand so that the arrow can be destroyed before
        // the first step, Wait(0). The round must still run to a win without it.
        Host.LoadScene("ingameDay");
        Object.DestroyImmediate(Named("Arrow"));
        Wait(0);
        CarParkGameRule rule = CarParkGameRule.instanse;
        BusParkMission[] stops = rule.levelCreator.motorGetOnAreaList.ToArray();
        ParkAt(rule, stops[0].transform);
        Wait(9);
        ParkAt(rule, stops[1].transform);
        Wait(12);
        ParkAt(rule, rule.levelCreator.finalPoint.transform);
        Assert.True(rule.iswin);
    }

    [Theory]
    [InlineData(0, 0.1f)]
    [InlineData(1, 2.5f)]
    [InlineData(1, 7f)]
    public void SkipEndsBothQueuesAtAnyMoment(int stop, float after)
    {
        CarParkGameRule rule = Round(1);
        BusParkMission[] stops = rule.levelCreator.motorGetOnAreaList.ToArray();
        if (stop == 1)
        {
            // Reaching the second stop first takes the whole first stop, 9 seconds.
            ParkAt(rule, stops[0].transform);
            Wait(9);
        }
        ParkAt(rule, stops[stop].transform);
        Wait(after);
        rule.OnSkipButtonClick();
        // After a skip, control is back, the skip button is gone and the goal reads 2/2. At the
        // first stop both passengers are in getOffList and none has got off; at the last stop both
        // have got off.
        Wait(stop == 0 ? 3.5f : 1.6f);
        Assert.True(rule.userCar.canControl);
        Assert.False(rule.uiCtrl.skipButton.gameObject.activeSelf);
        Assert.Equal("2/2", rule.uiCtrl.goodText.text);
        Assert.Equal(stop == 0 ? 2 : 0, rule.busRoadInfo.getOffList.Count);
        Assert.Equal(stop == 0 ? 0 : 2, rule.busRoadInfo.hasGetOffList.Count);
    }

    [Fact]
    public void WithoutAFinalPointTheRoundIsWonOnceTheLastRidersHaveGotOff()
    {
        CarParkGameRule rule = Round(3);
        BusParkMission[] stops = rule.levelCreator.motorGetOnAreaList.ToArray();
        Assert.Null(rule.levelCreator.finalPoint);
        // Level 3 has no final point and three stops, with 3, 2 and 0 waiting.
        Assert.Equal(new[] { 3, 2, 0 }, System.Array.ConvertAll(stops, m => m.getInList.Count));
        ParkAt(rule, stops[0].transform);
        Wait(12);
        Assert.True(rule.userCar.canControl);
        ParkAt(rule, stops[1].transform);
        // At the second stop detection is still on after 6 seconds and off again 8 seconds later,
        // with control back.
        Wait(6);
        Assert.True(rule.busRoadInfo.detect);
        Wait(8);
        Assert.False(rule.busRoadInfo.detect);
        Assert.True(rule.userCar.canControl);
        ParkAt(rule, stops[2].transform);
        // Parking at the last stop wins once its riders are off, within 16 seconds.
        Wait(16);
        Assert.True(rule.iswin);
    }

    [Theory]
    [InlineData(1, 100, 1, 3, 200, "Garage", 2)]
    [InlineData(3, 60, 3, 1, 0, "Cover", 3)]
    public void WinGivesStarsByTimeLeftPaysOnlyStarsAboveTheBestAndGoesOn(int level, float time, int best, int stars, int starMoney, string next, int nowlevel)
    {
        CarParkGameRule rule = Round(level);
        Main.Sington().GetNowLevelData(level).nowStars = best;
        rule.time = time;
        // Posting MissionComplete ends the round as a win and freezes time at scale 0.
        NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
        Assert.Equal(0f, Time.timeScale);
        Wait(2.1f);
        Assert.True(rule.uiCtrl.win.activeSelf);
        // The total is the star money plus the time left times timeRatio, truncated. For example,
        // a ratio of 2 with 100 seconds left would add 200.
        Assert.Equal(starMoney + (int)(time * rule.timeRatio), Main.Sington().GetUserData().money);
        Assert.Equal("" + starMoney, rule.uiCtrl.starBonusText.text);
        Assert.Equal(System.Math.Max(best, stars), Main.Sington().GetNowLevelData(level).nowStars);
        // Only a win on level 1 unlocks level 2.
        Assert.Equal(level == 1, Main.Sington().GetNowLevelData(2).isunlcok);
        Wait(3);
        Assert.True(Shown("winOverButton"));
        Assert.Equal(stars == 3, Shown("Star3"));
        rule.OnNextLevel();
        Wait(1.6f);
        Assert.Equal(next, Scene);
        Assert.Equal(nowlevel, Main.Sington().GetUserData().nowlevel);
    }

    [Fact]
    public void RunningOutOfTimeFailsAndFreezesTheRoundUntilReset()
    {
        CarParkGameRule rule = Round(1);
        // With 0.5 seconds left the clock runs out within 0.6 seconds and Time Out! shows. The
        // fail panel follows a second later with time frozen.
        rule.time = 0.5f;
        Wait(0.6f);
        Assert.Equal("Time Out!", rule.uiCtrl.infoText.text);
        Wait(1);
        Assert.True(rule.uiCtrl.fail.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // OnReset restores time scale 1 and reloads the scene, which gives a new rule that is not
        // failed.
        rule.OnReset();
        Assert.Equal(1f, Time.timeScale);
        Wait(1.6f);
        Assert.Equal("ingameDay", Scene);
        Assert.NotSame(rule, CarParkGameRule.instanse);
        Assert.False(CarParkGameRule.instanse.isFail);
    }

    [Fact]
    public void PauseCamerasAndMenus()
    {
        CarParkGameRule rule = Round(1);
        // Pausing freezes time, and HidePause hides the panel within 1.1 seconds.
        rule.ShowPause();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(rule.uiCtrl.pause.activeSelf);
        rule.HidePause();
        Wait(1.1f);
        Assert.False(rule.uiCtrl.pause.activeSelf);
        // The first change selects Camera3, the second the first person view, and the third wraps
        // to index 0 with the whole body shown. Without control a change is ignored.
        rule.CameraNextChange();
        Assert.Equal("Camera3", rule.followCamera.cameraName);
        rule.CameraNextChange();
        Assert.True(rule.followCamera.isFirstPerson);
        Assert.True(rule.userCarbus.bodyfirst.activeSelf);
        rule.CameraNextChange();
        Assert.Equal(0, rule.nowCameraIndex);
        Assert.True(rule.userCarbus.bodyall.activeSelf);
        rule.userCar.canControl = false;
        rule.CameraNextChange();
        Assert.Equal(0, rule.nowCameraIndex);
        // OnMenu leads to Cover, and level select from a new round leads to Garage.
        rule.OnMenu();
        Wait(1.6f);
        Assert.Equal("Cover", Scene);
        Round(1).OnLevelSelect();
        Wait(1.6f);
        Assert.Equal("Garage", Scene);
    }

    [Fact]
    public void PeopleCountIsClampedToItsListAndTheLastStopWaitsEmpty()
    {
        Load("Cover");
        // Level 2 lists a single count, yet its three stops get 1, 1 and 0: a stop past the list's
        // end takes its last entry, and the last stop waits empty.
        Main.Sington().GetNowLevelData(2).peopleCount = new List<int> { 1 };
        Main.Sington().GetUserData().nowlevel = 2;
        Open("ingameDay");
        Assert.Equal(new[] { 1, 1, 0 }, CarParkGameRule.instanse.levelCreator.motorGetOnAreaList.ConvertAll(m => m.getInList.Count));
    }
}
