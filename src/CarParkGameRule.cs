/*
 * Runs one bus-parking level from load to result. Start builds the level from a prefab, spawns
 * passengers at each get-on area and the player's bus, then sets up the arrow and camera and
 * starts the countdown. Update counts time down and fails the level at zero. Notifications drive
 * each stop: ParkComplete freezes control until both boarding and alighting report done, then
 * CheckBusParkMissionComplete gives control back and picks the next target from the missions left.
 * When none are left, the level either opens its final point or completes, and ShowWinUI turns
 * remaining time, stars and passengers on board into money.
 */
using UnityEngine;
using System.Collections;
using ExtensityMethodLibrary;
using DG.Tweening;
using UnityEngine.UI;
using GameDataEditor;


public class CarParkGameRule : MonoBehaviour
{
    /// <summary>
    /// Seconds left on the clock; Start overwrites it with the level's Time, or with 1 in
    /// EditorLevel mode, where Update counts it up instead.
    /// </summary>
    public  float time = 100;
    public float hp = 3;
    public SmoothFollow followCamera;
    public GameObject player;
    public RCCCarControllerV2 userCar;
    public BusRoadInfo busRoadInfo;

    /// <summary>
    /// Camera names passed to ChangeCameraByName; nowCameraIndex selects the one used while
    /// driving, and CameraNextChange cycles through them.
    /// </summary>
    public string[] cameraList;
    public CarParkUICtrl uiCtrl;
    public int nowCameraIndex = 0;

    public int level
    {
        get
        {
            return Main.Sington().GetUserData().nowlevel;
        }
    }
    /// <summary>
    /// Money paid per passenger on board at the win; ShowWinUI multiplies it by
    /// GetCurrentInCarDancePeople.
    /// </summary>
    public int goodRewardRation = 50;
    /// <summary>
    /// Money paid per whole second left at the win, e.g. 50.7 s at 10 gives (int)507.
    /// </summary>
    public float timeRatio = 10;

    public bool loadExcelData = false;
    //Data
    public bool isFail = false;
    public bool iswin = false;
    public bool EditorLevel = false;

    public TrafficCtrlCenter trafficCtrlCenter;

    #region 新人民System

    /// <summary>
    /// Filled in Start with every passenger spawned at the get-on areas; the total and on-board
    /// counts shown in the UI are taken from it.
    /// </summary>
    public System.Collections.Generic.List<DancePeople> peopleList = new System.Collections.Generic.List<DancePeople>();

    public LevelCreator levelCreator;

    public PeoplePrefabLoader levelPeoplePrefabLoader;

    public GDELevelDataData currentLevelData;

    #endregion
    public SpecialArea[] specialAreaList;

    public float specialAreaMaxDistance = 30;
    public float specialAreaViewDuration = 1f;

    #region 剩车位方向箭头
    public ParkingLotArrow parkingLotArrow;
    public ArrowPositionList arrowPositionList;

    public bool enableOutSideParkingLotOpenDoor = true;

    #endregion

    /// <summary>
    /// Set in Awake, so it can be read from Start onward, not from other Awake methods.
    /// </summary>
    public static CarParkGameRule instanse;

    void Awake()
    {
        // The interstitial call is wrapped so that an exception from it does not stop instanse
        // being set below.
        try
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        catch
        {
            Debug.Log("ShowInterstisialAdmob Error");
        }
           
        instanse = this;
        
        CityScene.CheckCityScene();
    }

    public PartyBus userCarbus;
    float s1Time;

    float s2Time;

    float s3Time;
    void Start()
    {
        // Notification names registered here match the handler methods defined further down in
        // this class.
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoInOver");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoOffOver");
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "HitSomeThing");
        NotificationCenter.DefaultCenter.AddObserver(this, "RideCar");
        NotificationCenter.DefaultCenter.AddObserver(this, "UnRideCar");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshGoodCount");

        Invoke("PlayMusic", 0.1f);
        if (!EditorLevel)
        {
            // Loads the level prefab by number, e.g. level 3 loads "Level/Level3". In EditorLevel
            // mode nothing is loaded, so levelCreator must already be assigned.
            levelCreator = ((GameObject)GameObject.Instantiate(Resources.Load("Level/Level" + Main.Sington().GetUserData().nowlevel))).GetComponent<LevelCreator>();

            currentLevelData = Main.Sington().GetNowLevelData(level);
            time = currentLevelData.Time;
        }
        else
        {
            time = 1;
        }

        //Initialize LevelCreator GameObject
        levelCreator.InstantiateLevel();
        // With enableOutSideParkingLotOpenDoor off, only the start and final lots keep their door
        // trigger; null slots are skipped.
        for (int i = 0; i < levelCreator.parkingLots.Length; i++)
        {
            if (levelCreator.parkingLots[i] == null)
                continue;
            //打开停车位开门Trigger
            if (enableOutSideParkingLotOpenDoor || levelCreator.parkingLots[i] == levelCreator.startParkingLot || levelCreator.parkingLots[i] == levelCreator.finalParkingLot)                
            {
                levelCreator.parkingLots[i].ToggleDoorTrigger(true);
            }
            else {//关闭停车位开门Trigger
                levelCreator.parkingLots[i].ToggleDoorTrigger(false);
            }
        }
        levelPeoplePrefabLoader = Instantiate(levelCreator.currentLevelMap.peoplePrefabLoader.gameObject).GetComponent<PeoplePrefabLoader>();

        // The last get-on area holds the starting vehicle and gets no passengers. The others take
        // counts from peopleCount, clamped to its last entry, e.g. four areas and two counts give
        // areas 0, 1, 2 the counts [0], [1], [1].
        for (int i = 0; i < levelCreator.motorGetOnAreaList.Count; i++)
        {
            if (i == levelCreator.motorGetOnAreaList.Count - 1)
            {//初始车辆
                peopleList.AddRange(levelCreator.motorGetOnAreaList[i].CreatePeople(levelPeoplePrefabLoader, 0));
            }
            else
            {
                peopleList.AddRange(levelCreator.motorGetOnAreaList[i].CreatePeople(levelPeoplePrefabLoader, currentLevelData.peopleCount[Mathf.Clamp(i, 0, currentLevelData.peopleCount.Count - 1)]));
            }
        }


        // The player's bus prefab is chosen by the user's current car and placed at the level's
        // start point, which is hidden afterwards.
        GameObject GO = (GameObject)GameObject.Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowcar), levelCreator.startPoint.transform.position, levelCreator.startPoint.transform.rotation);
        userCar = GO.GetComponent<RCCCarControllerV2>();
        busRoadInfo = GO.GetComponentInChildren<BusRoadInfo>();
        userCarbus = GO.GetComponent<PartyBus>();

        levelCreator.startPoint.SetActive(false);
        arrowPositionList = userCar.gameObject.GetComponentInChildren<ArrowPositionList>();

        trafficCtrlCenter.playerTarget = GO.transform;

        // Every VehicleDetailControl in the scene gets this component's tuning values once here,
        // so editing them later has no effect on those controls.
        vehicleDetailControls = FindObjectsOfType<VehicleDetailControl>();
        for (int i = 0; i < vehicleDetailControls.Length; i++)
        {
            vehicleDetailControls[i].speedScale = speedScale;
            vehicleDetailControls[i].Init(HeadlightState.None, WarningFlag.None);
            vehicleDetailControls[i].engineRmpSlot.maxDelataSpeed = engineRmpSlotMaxDelataSpeed;
            vehicleDetailControls[i].vehicleSteeringWheelMoveSpeed = vehicleSteeringWheelMoveSpeed;
        }

        //left count
        if (parkingLotArrow == null)
        {
            parkingLotArrow = FindObjectOfType<ParkingLotArrow>();
        }
        if (parkingLotArrow != null)
        {
            parkingLotArrow.Init(levelCreator.parkingLots, levelCreator, this);
        }

        // Points the arrow, where there is one, at the first mission. When SearchFirstMission
        // returns false, it points at the exit instead.
        if (parkingLotArrow != null && !parkingLotArrow.SearchFirstMission())
        {
            parkingLotArrow.SearchExit();
        }

        // Passing true makes the follow camera update at once, so the first frame does not start
        // from a stale view.
        ChangeCameraByName(cameraList[nowCameraIndex], true);

        //clouse final point
        if (missionCount != 0 && levelCreator.finalPoint!=null)
        {
            // The final point stays hidden while missions remain; CheckBusParkMissionComplete
            // shows it again once missionCount reaches 0.
            levelCreator.finalPoint.SetActive(false);
        }

        if (Main.Sington().GetUserData().nowlevel == 1)
        {
            DOVirtual.DelayedCall(2, () =>
            {
                ShowTip1();
            });
        }

        // Seeds the passenger counter before any FreshGoodCount notification arrives.
        FreshGoodCount(null);

        StartCoroutine(DetactTime());
    }


    /// <summary>
    /// Moves the best-time label through the thresholds g3st, g2st, then g1st as the countdown
    /// falls. Each wait ends when time drops to that threshold, e.g. with 60/40/20 and 100 s, at 60
    /// BestStar1 plays and the label shows 00:40. If a later threshold is already reached, its wait
    /// ends in the same frame.
    /// </summary>
    IEnumerator DetactTime()
    {
        s1Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g1st;
        s2Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g2st;
        s3Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g3st;
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s3Time);
        while (time > s3Time)
        {
            yield return null;
        }
        UITween.ShowTween("BestStar1");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s2Time);
        while (time > s2Time)
        {
            yield return null;
        }
        UITween.ShowTween("BestStar2");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
        while (time > s1Time)
        {
            yield return null;
        }
        UITween.ShowTween("BestStar3");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
    }

    void ShowTip1()
    {
        Instantiate(Resources.Load("Tip1"));
    }

    void ShowTip1Two()
    {
        Instantiate(Resources.Load("Tip1-2"));
    }

    public void ShowTip2()
    {
        Instantiate(Resources.Load("Tip2"));
    }

    void PlayMusic()
    {
        MasterAudio.StartPlaylist("InGame");
        MasterAudio.TriggerRandomPlaylistClip();
    }

    void Update()
    {
        //倒车限速

        if (userCar.motorInput < -0.05 && userCar.speed > userCar.maxspeed * backwardSpeedMaxPercent)
        {
            // Caps reversing, e.g. maxspeed 90 and percent 0.5: above speed 45 the velocity
            // magnitude is set to 90 / 3 * 0.5 = 15.
            userCar.Rigidbody.velocity = userCar.Rigidbody.velocity.normalized * ((userCar.maxspeed / 3 * backwardSpeedMaxPercent));
        }

        if (!EditorLevel)
        {
            // The clock stops while the player has no control (during boarding) and after a win or
            // failure.
            if (time > 0 && userCar.canControl && !isFail && !iswin)
                time -= Time.deltaTime;
        }
        else
        {
            time += Time.deltaTime;
        }

        if (time <= 0 && !isFail)
        {
            // Setting isFail first keeps the timeout path from running again on later frames.
            isFail = true;
            uiCtrl.ShowInfo("Time Out!");
            DOVirtual.DelayedCall(1, () =>
            {
                ShowFail();
            });

            MasterAudio.PlaySound("TimeOut");

        }
    }

    void ShowFail()
    {
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        // Pauses through TimeManager; every scene-change button below restores the scale to 1.
        TimeManager.scale = 0f;
        uiCtrl.OpenFail();
    }

    void ParkComplete(NotificationCenter.Notification note)
    {
        MasterAudio.PlaySound("vehicleBrake");

        userCar.canControl = false;
        // Both flags must be cleared, by BusPeopleGoInOver and BusPeopleGoOffOver in either order,
        // before CheckBusParkMissionComplete goes past its early return.
        busPeopleGoInFlag = true;
        busPeopleGooffFlag = true;

        ChangeCameraByName("Camera2");
        // This delayed call passes false for ignoreTimeScale, unlike the other DelayedCall uses
        // here, so it follows the time scale.
        DOVirtual.DelayedCall(1, () => {
            uiCtrl.ToggleSkipButton(true);
            }, false);
    }

    public bool busPeopleGoInFlag=false;

    public bool busPeopleGooffFlag = false;

    void BusPeopleGoInOver(NotificationCenter.Notification note)
    {
       
        busPeopleGoInFlag = false;
        CheckBusParkMissionComplete();
    }

    void BusPeopleGoOffOver(NotificationCenter.Notification note)
    {
        
        busPeopleGooffFlag = false;
        CheckBusParkMissionComplete();
    }


    public bool showLevelOneFirstStationComplete = false;

    public bool isPing = false;
    /// <summary>
    /// Called after each boarding or alighting event and returns early until both are done. It then
    /// hands control back and uses missionCount to choose what the arrow and final point do next.
    /// </summary>
    public void CheckBusParkMissionComplete()
    {
        isPing = false;
        if (busPeopleGoInFlag || busPeopleGooffFlag)//等待队列动作完成
            return;

         UITween.HideTween("OpenBusDoor");
         UITween.HideTween("OpenBackDoor");
         SoundsStmosphere.Instance.CloseBusDoor();

        // Runs once per round, on level 1 only.
        if (!showLevelOneFirstStationComplete && level == 1)
        {
            DOVirtual.DelayedCall(1, () => {
                ShowTip1Two();
            });
            showLevelOneFirstStationComplete = true;
        }

        uiCtrl.ToggleSkipButton(false);

        //0.0.1Fix remove the person in list
        busRoadInfo.getOffList.AddRange(busRoadInfo.currentGetInList);
        // Passengers who boarded at this stop are moved into getOffList, and the boarding list is
        // emptied for the next stop.
        busRoadInfo.currentGetInList.Clear();

        userCar.canControl = true;
        DOVirtual.DelayedCall(0.5f, () => {
            ChangeCameraByName(cameraList[nowCameraIndex]);
            });

        //找出口箭头
        if (parkingLotArrow != null && levelCreator.startParkingLot!=null && levelCreator.startParkingLot.IsParkAreaInParkingLot(userCar.transform))
            parkingLotArrow.SearchExit();

        //如果没有任务了
        if (missionCount == 0)
        {
            //下一箭头指向入口//下一箭头指向终点
            if (levelCreator.finalPoint != null)
            {

                // The arrow points at the final parking lot only if the mission just finished is
                // lastStopMission; otherwise it points at the entrance.
                levelCreator.finalPoint.SetActive(true);
                //解决某些车站需要多次停靠的问题（如未解决只有最后一站指向入口，则会有提前指示入口的问题）
                if (parkingLotArrow != null && levelCreator.lastStopMission != null && levelCreator.lastStopMission == currentParkingMission)
                {
                    parkingLotArrow.SearchFinalParking();
                }
                else if (parkingLotArrow != null)
                {
                    parkingLotArrow.SearchEntrance();
                }
            }
            else
            {//这个level并不要求去终点
                // Without a final point the level ends here, 2 s after the last stop.
                DOVirtual.DelayedCall(2f, () =>
                {
                    MissionComplete(null);
                });
            }
        }
        else if (missionCount == 1)
        {
            //只剩最后一个停车位任务
            if (levelCreator.lastStopMission != null)
            {
                // With one mission left, lastStopMission is activated so it can be reached.
                levelCreator.lastStopMission.gameObject.SetActive(true);
            }
            levelCreator.CheckParkingLotLastMissionWithLastParkingLot();
        }
    }

    void MissionComplete(NotificationCenter.Notification note)
    {
        // iswin stops the countdown in Update, so the time used for stars and money is fixed from
        // here on.
        iswin = true;
        MissionCompleteWithDelay();
    }

    void MissionCompleteWithDelay()
    {
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        TimeManager.scale = 0f;
        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("LevelComplete");
        DOVirtual.DelayedCall(2, () =>
        {

            ShowWinUI();
        });
    }

    /// <summary>
    /// Shows the result panel, then its buttons only after the rating handler's CompleteLevel
    /// callback runs.
    /// </summary>
    public void ShowWinInfoMenu()
    {
        Debug.Log("ShowWinInfoMenu");
        UITween.ShowTween("winOver");
        DOVirtual.DelayedCall(0.5f, () => {
            RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(), () =>
            {
                UITween.ShowTween("winOverButton");
            });
            });
    }

    void RideCar(NotificationCenter.Notification note)
    {
        player.SetActive(false);
        Debug.Log("PPPP");
        followCamera.ChangeCameraByName("Camera2");
        // The notification's "RideCar" entry must be a GoUpTriger; the camera follows that
        // trigger's car.
        followCamera.target = ((GoUpTriger)note.data["RideCar"]).car.transform;
    }

    void UnRideCar(NotificationCenter.Notification note)
    {
        player.SetActive(true);

        // UnRideCar reads the same "RideCar" key and puts the player at the trigger's position.
        player.transform.position = ((GoUpTriger)note.data["RideCar"]).transform.position;
        followCamera.ChangeCameraByName("Camera1");
        followCamera.target = player.transform;

    }

    #region 统计
    /// <summary>
    /// Recomputed on every read by MissionLeftCount.
    /// </summary>
    public int missionCount
    {
        get
        {
            return MissionLeftCount();
        }
    }
    #endregion

    void ShowWinUI()
    {
        uiCtrl.OpenWin();
        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("winOverButton");
        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");

        // Each threshold that time exceeds adds a star and 0.3 s to the menu delay, e.g. 50 s
        // against g1st 20, g2st 40, g3st 60 gives 2 stars and a delay of 1.6 s.
        int goldStarCount = 0;
        float delayOpenDelta = 1f;

        //Time
        if (time > Main.Sington().GetNowLevelData(level).g1st)
        {
            delayOpenDelta += 0.3f;
            UITween.ShowTween("Star1");
            goldStarCount++;
        }

        if (time > Main.Sington().GetNowLevelData(level).g2st)
        {
            UITween.ShowTween("Star2");
            delayOpenDelta += 0.3f;
            goldStarCount++;
        }
        if (time > Main.Sington().GetNowLevelData(level).g3st)
        {
            UITween.ShowTween("Star3");
            delayOpenDelta += 0.3f;
            goldStarCount++;
        }

        int totalMoneyFromStar = 0;
        int newStarCount=0;
        // Only stars beyond the stored best are paid, e.g. a stored 1 and an earned 2 pay one
        // star's money and store 2; a run that earns fewer stars pays no star money.
        if (goldStarCount > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars)
        {
            newStarCount = goldStarCount - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars;
            totalMoneyFromStar = (goldStarCount - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars) * Main.Sington().GetNowLevelData(level).money;
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars = goldStarCount;
        }

        //Unlock
        var nextLevelData = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1);
        // Reaching the win unlocks the next level if its data exists.
        if (nextLevelData != null)
            nextLevelData.isunlcok = true;

        //Show BonusUI
        uiCtrl.SetWinInfo("x"+newStarCount, "x" + Main.Sington().GetNowLevelData(level).money, totalMoneyFromStar,
            "x" + (int)time + "s", "x" + timeRatio, (int)(time * timeRatio),
            "x" + GetCurrentInCarDancePeople().ToString(), "x" + goodRewardRation, GetCurrentInCarDancePeople()*goodRewardRation
            );

        //Add Money
        Main.Sington().GetUserData().money += (totalMoneyFromStar + (int)(time * timeRatio) + GetCurrentInCarDancePeople() * goodRewardRation);

        // The money added above is star money + (int)(time * timeRatio) + passengers on board *
        // goodRewardRation, e.g. 0 + 507 + 4 * 50 = 707.
        DOVirtual.DelayedCall(delayOpenDelta, () =>
        {

            ShowWinInfoMenu();
        });

        //FreashCarBouns
        var allCarByIDKey = Main.Sington().GetKeysBySchema("Car");
        // Stops at the first locked car the new balance can afford, so the buy prompt is scheduled
        // at most once.
        for (int i = 0; i < allCarByIDKey.Count; i++)
        {
            GDECarData carData;
            GDEDataManager.DataDictionary.TryGetCustom(allCarByIDKey[i], out carData);
            //全部解锁的情况不显示金钱不够
            if (!carData.isunlcok && Main.Sington().GetUserData().money >= carData.money)
            {
                DOVirtual.DelayedCall(delayOpenDelta, () =>
                {
                    UITween.ShowTween("ToBuyNewCar");
                });//显示金钱足够购买
                break;
            }
        }

    }

    void HitSomeThing(NotificationCenter.Notification note)
    {
    }

    #region 按键方法

    /// <summary>
    /// Ignored while the player has no control, so the parking camera is not replaced during
    /// boarding; the index wraps to 0 past the last name.
    /// </summary>
    public void CameraNextChange()
    {
        if (!userCar.canControl)
        {
            return;
        }
        nowCameraIndex++;

        if (nowCameraIndex == cameraList.Length)
        {
            nowCameraIndex = 0;
        }
        ChangeCameraByName(cameraList[nowCameraIndex]);

    }

    public void ShowPause()
    {
        if (!userCar.canControl)
        {
            return;
        }
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        TimeManager.scale = 0f;
        uiCtrl.OpenPause();

    }

    public void HidePause()
    {
        TimeManager.scale = 1f;
        uiCtrl.ClosePause();

    }

    public void ChangeMusic()
    {
        MasterAudio.ChangePlaylistByName("InGame");
    }


    public void OnMenu()
    {
        TimeManager.scale = 1f;
        Loading.LoadScene("Cover", "Loading");

    }

    public void OnLevelSelect()
    {
        TimeManager.scale = 1f;
        Loading.LoadScene("Garage", "Loading");

    }

    /// <summary>
    /// Reloads the current scene with the loading scene in between.
    /// </summary>
    public void OnReset()
    {
        TimeManager.scale = 1f;
        Loading.LoadScene(Application.loadedLevelName, "Loading");


    }

    public void OnNextLevel()
    {
        TimeManager.scale = 1f;
        // With no data for the next level, goes back to the cover instead of advancing nowlevel.
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
            Loading.LoadScene("Cover", "Loading");
        else
        {
            Main.Sington().GetUserData().nowlevel++;
            Loading.LoadScene("Garage", "Loading");
        }

    }
    #endregion

    #region 右上角箭头方法
    /// <summary>
    /// Counts non-null get-on areas other than currentParkingMission, e.g. three areas with one of
    /// them current gives 2.
    /// </summary>
    [ContextMenu("MissionLeftCount")]
    public int MissionLeftCount()
    {
        int left = 0;
        for (int i = 0; i < levelCreator.motorGetOnAreaList.Count; i++)
        {
            if (levelCreator.motorGetOnAreaList[i]!=null && levelCreator.motorGetOnAreaList[i] !=  currentParkingMission)
            {
                left++;
            }
        }

        return left;
    }

    #endregion
    #region 镜头

    /// <summary>
    /// 设置转换相机之后布告的方向
    /// FreashArrowChanger
    /// </summary>
    /// <param name="targetCameraName"></param>
    public void ChangeCameraByName(string targetCameraName, bool ignoreTimedeltaTime = false)
    {
        // Read as (not Camera4 and not isPing) or Camera2: the full body is shown then, and only
        // the front body for Camera4 or while isPing is set.
        if (targetCameraName !="Camera4" && isPing ==false || targetCameraName == "Camera2")
        {
            userCarbus.bodyfirst.SetActive(false);
           userCarbus.bodyall.SetActive(true);
        }
        else
        {
            userCarbus.bodyfirst.SetActive(true);
           userCarbus.bodyall.SetActive(false);
        }

        //切换相机目标
        if (targetCameraName == "Camera2")
        {
            // Camera2 follows the CameraTarget2 child of the bus; every other camera follows
            // CameraTarget.
            followCamera.target = userCar.transform.FindChild("CameraTarget2");
        }
        else
        {
            followCamera.target = userCar.transform.FindChild("CameraTarget");
        }
        //改变相机视角
        followCamera.ChangeCameraByName(targetCameraName);
        if (ignoreTimedeltaTime)
        {
            followCamera.UpdateCamera(true);
        }

        // The arrow's placement is refreshed from the new camera name, but only when a
        // ParkingLotArrow exists.
        if (parkingLotArrow != null)
            arrowPositionList.CheckArrowPosiitonList(parkingLotArrow,followCamera.cameraName);

        // The dashboard is hidden in first-person views.
        if (followCamera.isFirstPerson)
        {
            UITween.HideTween("UIDashboard");
        }
        else
        {
            UITween.ShowTween("UIDashboard"); 
        }
    }
    #endregion

    #region 统计

    /// <summary>
    /// 计算当前车内乘客
    /// </summary>
    /// <returns></returns>
    public int GetCurrentInCarDancePeople()
    {
        // Counts passengers from peopleList whose HasGetOn is true.
        int count= 0;
        for (int i = 0; i < peopleList.Count; i++)
        {
            if (peopleList[i].HasGetOn())
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 计算投入游戏的总乘客
    /// </summary>
    /// <returns></returns>
    public int GetTotalPeople()
    {
        return peopleList.Count;
    }
    #endregion

    public void FreshGoodCount(NotificationCenter.Notification note)
    {
        uiCtrl.SetGoodInfo(GetCurrentInCarDancePeople(), GetTotalPeople());
    }

    /// <summary>
    /// Picks the day or night level scene from the user's isDayTime setting.
    /// </summary>
    public static void LoadCurrentLevel()
    {
        if (Main.Sington().GetUserData().isDayTime)
        {
            Loading.LoadScene("ingameDay", "Loading");
        }
        else
        {
            Loading.LoadScene("ingameNight", "Loading");
        }
    }

    public void OnSkipButtonClick()
    {
        if (currentParkingMission != null)
        {
            FadeEffect.DoFade(0.5f);
            // The skip runs after the 0.5 s fade, so it happens behind the fade. The skip button
            // is hidden whether or not a mission is active.
            DOVirtual.DelayedCall(0.5f, () =>
            {
                currentParkingMission.SkipGetIn();
            });
        }
        uiCtrl.ToggleSkipButton(false);
    }

    /// <summary>
    /// The mission at the stop being served; MissionLeftCount leaves it out of the count, and the
    /// skip button acts on it.
    /// </summary>
    public BusParkMission currentParkingMission;

    #region 间隔的缩放时间
    /// <summary>
    /// Copied into each VehicleDetailControl in Start.
    /// </summary>
    public float speedScale = 1.5f;
    #endregion


    public VehicleDetailControl[] vehicleDetailControls;

    public float emptyBusDoorDuration = 2.5f;

    public float engineRmpSlotMaxDelataSpeed = 0.2f;

    public float vehicleSteeringWheelMoveSpeed = 30;

    /// <summary>
    /// Reverse speed threshold as a fraction of maxspeed, also used to size the capped velocity in
    /// Update.
    /// </summary>
    public float backwardSpeedMaxPercent = 0.5f;
    public float backwardEngineRpmPercent = 0.5f;
}
