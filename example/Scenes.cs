// The host's scenes: each builder makes only the objects that the scripts reference or look up,
// with their fields set as the Inspector would; art is a blank placeholder.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// GroundMask is 1 &lt;&lt; 9, which is 512: a mask with only the ground layer's bit set. This
    /// is the value the scripts' groundLayer fields receive.
    /// </summary>
    public const int VehicleLayer = 8, GroundLayer = 9, GroundMask = 1 << GroundLayer;

    /// <summary>
    /// The day and night scenes share one builder. Prefabs is handed to Host.Build once, here,
    /// after the scenes are named.
    /// </summary>
    public static void Register()
    {
        Host.scenes["Cover"] = Cover;
        Host.scenes["Help"] = Help;
        Host.scenes["Loading"] = LoadingScene;
        Host.scenes["Garage"] = Garage;
        Host.scenes["Shop"] = Shop;
        Host.scenes["LevelSelect"] = LevelSelect;
        Host.scenes["ingameDay"] = Round;
        Host.scenes["ingameNight"] = Round;
        Host.Build(Prefabs);
    }

    /// <summary>
    /// The parent is set before the local position, so x, y and z are relative to the parent; a
    /// null parent puts the object at the root.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component
    {
        return Go(name, parent, x, y, z).AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The tween's name matches its object's name.
    /// </summary>
    static Transform Tween(string name, Transform parent)
    {
        UITween tween = Add<UITween>(name, parent);
        tween.tweenName = name;
        return tween.transform;
    }

    /// <summary>
    /// Returns the same object so that it can be deactivated and assigned in one expression.
    /// </summary>
    static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The fill and cap images are children of the slot's own object.
    /// </summary>
    static ImageSlot Slot(string name, Transform parent)
    {
        ImageSlot slot = Add<ImageSlot>(name, parent);
        slot.fillImage = Add<Image>("Fill", slot.transform);
        slot.capImage = Add<Image>("Cap", slot.transform);
        return slot;
    }

    static void Cover()
    {
        Transform canvas = Go("Canvas").transform;
        Add<BGMStayCtrl>("BGM").MusicName = "Cover";
        // The title sits under a tween object named Cover, and the Cover component gets a second
        // object of the same name.
        Label("Title", Tween("Cover", canvas), "Bus Parking");
        Cover cover = Add<Cover>("Cover", canvas);
        Transform setting = Tween("Setting", canvas);
        cover.music = Add<Toggle>("Music", setting);
        cover.sound = Add<Toggle>("Sound", setting);
        CtrlChoose choose = Add<CtrlChoose>("CtrlChoose", setting);
        choose.firstSetControlType = Label("FirstTimeControl", setting, "Choose how to drive").gameObject;
        choose.hasSetControlType = Label("ControlChosen", setting, "Driving controls").gameObject;
        string[] modes = { "Steering wheel", "Buttons", "Tilt" };
        choose.yess = new GameObject[3];
        choose.controlTypes = new GameObject[3];
        // Index i of yess and controlTypes both stand for the same driving mode, in the order of
        // the modes array.
        for (int i = 0; i < 3; i++)
        {
            choose.yess[i] = Go("Yes" + (i + 1), choose.transform);
            choose.controlTypes[i] = Label("ControlType" + (i + 1), choose.transform, modes[i]).gameObject;
        }
        Label("ExitText", Add<ExitGame>("ExitGameDialog", canvas).transform, "Quit the game?");
    }

    static void Help()
    {
        Transform help = Tween("Help", Go("Canvas").transform);
        help.gameObject.AddComponent<HelpUI>();
        Label("HelpText", help, "Drive the bus to each stop, stand still to let the passengers on, then reach the end in time.");
    }

    static void LoadingScene()
    {
        Transform canvas = Go("Canvas").transform;
        Add<LoadingAnimate>("LoadingAnimate", canvas).loading = Add<Loading>("Loading", canvas);
        // Only LevelSelect is listed as a scene name here.
        Add<LoadAD>("LoadAD", canvas).loadAdSceneNames = new[] { "LevelSelect" };
        Label("LoadingText", canvas, "Loading...");
    }

    /// <summary>
    /// Shared by Garage and Shop: the coin label, the add button with its image, the background and
    /// two named sprites.
    /// </summary>
    static void Coins(Transform canvas)
    {
        Coins coins = Add<Coins>("Coins", canvas);
        coins.text = Label("CoinsText", coins.transform);
        coins.addButton = Add<Button>("AddCoins", coins.transform);
        coins.addButtonImage = coins.addButton.gameObject.AddComponent<Image>();
        coins.bg = Add<Image>("CoinsBg", coins.transform);
        coins.normalSprite = new Sprite { name = "coins" };
        coins.disableAddButtonSprite = new Sprite { name = "coins_disabled" };
    }

    static void Garage()
    {
        Transform canvas = Go("Canvas").transform;
        Add<BGMStayCtrl>("BGM").MusicName = "Cover";
        Garage garage = Add<Garage>("Garage", canvas);
        // The bus space and the camera rig sit at the root of the scene, not under the canvas.
        garage.busSpace = Go("BusSpace").transform;
        garage.ccamera = Add<CameraTouchCtrl>("CameraRig", null, 0, 2, 0).transform;
        garage.leftButton = Add<Button>("LeftButton", canvas);
        garage.leftImage = garage.leftButton.gameObject.AddComponent<Image>();
        garage.rightButton = Add<Button>("RightButton", canvas);
        garage.rightImage = garage.rightButton.gameObject.AddComponent<Image>();
        garage.disableColor = new Color(0.5f, 0.5f, 0.5f);
        garage.enableColor = Color.white;
        garage.carsName = new[] { "City Bus", "Party Bus" };
        garage.motorNameText = Label("BusName", canvas);
        Transform carLock = Tween("CarLock", canvas);
        Label("LockText", carLock, "Locked");
        garage.carNeedMoney = Label("Price", carLock);
        garage.CarNeedRealMoneyText = Label("RealPrice", carLock);
        Transform shake = Tween("Shake", carLock);
        // The buy tween starts at progress 1 rather than at the default.
        shake.GetComponent<UITween>().progress = 1;
        Add<BuYcarShakeButton>("BuyButton", shake);
        Transform upgrade = Tween("Upgrade", canvas);
        garage.upgradeNeedMoney = Label("UpgradePrice", upgrade);
        garage.fullyUpgradeNeedRealMoneyText = Label("FullUpgradePrice", upgrade);
        Add<ButtonVideoLoadDeal>("FullUpdateVideoButton", upgrade);
        garage.maxSpeedValue = 100;
        garage.speedInfo = Slot("SpeedBar", upgrade);
        garage.maxHandingValue = 100;
        garage.handingInfo = Slot("HandlingBar", upgrade);
        // Both banners get the item button from Prefabs. They differ in their banner name and in
        // the notification they are given.
        garage.paints = Items("PaintBanner", canvas, "ChangeColor");
        garage.wheels = Items("WheelBanner", canvas, "ChangeWheel");
        Tween("UpgradeBanner", canvas);
        foreach (string tab in new[] { "UpgradeButton", "WheelButton", "PaintButton" }) Add<Image>(tab, canvas);
        DailyBonusCtrl daily = Add<DailyBonusCtrl>("DailyBonus", canvas);
        // bonusMoney is read just after the component is added, so the label shows its starting
        // value.
        Label("DailyText", daily.transform, "Daily bonus: $" + daily.bonusMoney);
        garage.daily = Off(daily.gameObject);
        InfoWindowsCtrl info = Add<InfoWindowsCtrl>("InfoWindows", canvas);
        // The info window starts inactive, and its message label is created under it.
        info.window = Off(Go("InfoWindow", info.transform));
        info.messageText = Label("InfoMessage", info.window.transform);
        Coins(canvas);
    }

    static ItemListCtrl Items(string banner, Transform parent, string notificationName)
    {
        ItemListCtrl list = Add<ItemListCtrl>(banner + "List", Tween(banner, parent));
        list.content = list.transform;
        list.notificationName = notificationName;
        list.buttonPrefab = itemButton;
        return list;
    }

    static void Shop()
    {
        Transform canvas = Go("Canvas").transform;
        Add<BGMStayCtrl>("BGM").MusicName = "Cover";
        Coins(canvas);
        string[] keys = { "coins_1000", "coins_5000" };
        float[] prices = { 0.99f, 3.99f };
        // For i = 0 the loop builds coins_1000: 1000 coins at 0.99, keeping ads. For i = 1 it
        // builds coins_5000: 5000 coins at 3.99, with removeAd set.
        for (int i = 0; i < 2; i++)
        {
            BuyCashButton button = Add<BuyCashButton>("BuyCash" + (i + 1), canvas);
            button.key = keys[i];
            button.AddCoin = i == 0 ? 1000 : 5000;
            button.removeAd = i == 1;
            button.price = prices[i];
            button.addText = Label("AddText" + (i + 1), button.transform);
            button.priceText = Label("PriceText" + (i + 1), button.transform);
            // FillInfo runs only once the key, amount, price and both labels are set.
            button.FillInfo();
        }
    }

    static void LevelSelect()
    {
        Transform canvas = Go("Canvas").transform;
        Add<BGMStayCtrl>("BGM").MusicName = "Cover";
        LevelSelect select = Add<LevelSelect>("LevelSelect", canvas);
        select.maker = Add<LevelListMaker>("LevelList", canvas);
        select.maker.content = select.maker.transform;
        // levelIcon comes from Prefabs, so Prefabs must have run before this scene is built.
        select.maker.iconPrefab = levelIcon;
        select.pageSelect = Add<SelectType1>("Pages", canvas);
        Label("DayText", Tween("DayTime", canvas), "Day");
    }

    static void Round()
    {
        Transform canvas = Go("Canvas").transform;
        CarParkGameRule rule = Add<CarParkGameRule>("GameRule");
        // The camera object is named "Main Camera". Of its four settings, cameraList below selects
        // three.
        rule.followCamera = Add<SmoothFollow>("Main Camera");
        rule.followCamera.settings = new[]
        {
            new SmoothFollowSetting { name = "Camera1", distance = 10, height = 5 },
            new SmoothFollowSetting { name = "Camera2", distance = 14, height = 8 },
            new SmoothFollowSetting { name = "Camera3", distance = 18, height = 12 },
            new SmoothFollowSetting { name = "Camera4", distance = 0, height = 0.5f, isFirstPerson = true }
        };
        // These three names are the ones given arrow spots on the bus in BusPrefab.
        rule.cameraList = new[] { "Camera1", "Camera3", "Camera4" };
        CarParkUICtrl ui = Add<CarParkUICtrl>("UI", canvas);
        rule.uiCtrl = ui;
        // The rule and the UI hold references to each other.
        ui.gameRule = rule;
        ui.gameTimeText = Label("Time", canvas);
        ui.bestTime = Label("BestTime", canvas);
        ui.speedText = Label("Speed", canvas);
        ui.goodText = Label("Passengers", canvas);
        ui.infoText = Label("Info", Tween("ShowInfo", canvas));
        ui.pause = Off(Tween("Pause", canvas).gameObject);
        Label("PauseText", ui.pause.transform, "Paused");
        ui.fail = Off(Tween("Fail", canvas).gameObject);
        Label("FailText", ui.fail.transform, "Failed");
        ui.win = Off(Tween("win", canvas).gameObject);
        Transform winOver = Tween("winOver", ui.win.transform);
        // Each name has to be a public field of CarParkUICtrl that takes a Text. Otherwise
        // GetField returns null and SetValue throws.
        foreach (string field in new[] { "starCountText", "starRatioText", "starBonusText", "timeCountText", "timeRatioText", "timeBonusText", "goodCountText", "goodRatioText", "goodBonusText", "totalBonus" })
        {
            typeof(CarParkUICtrl).GetField(field).SetValue(ui, Label(field, winOver));
        }
        Label("NextText", Tween("winOverButton", ui.win.transform), "Next level");
        Label("BuyNewCarText", Tween("ToBuyNewCar", ui.win.transform), "A new bus is yours to buy!");
        for (int i = 1; i <= 3; i++)
        {
            Label("StarText", Tween("Star" + i, ui.win.transform), "Star " + i);
            Label("BestStarText", Tween("BestStar" + i, canvas), "Best star " + i);
        }
        ui.skipButton = Add<Button>("SkipButton", canvas);
        Label("SkipText", ui.skipButton.transform, "Skip");
        // The skip button is turned off only after its label has been added.
        Off(ui.skipButton.gameObject);
        ui.controlButtonsRoot = Go("Controls", canvas).transform;
        ui.ctrls = new GameObject[3];
        // ControlLayout1 to ControlLayout3 line up with the three driving modes in Cover.
        for (int i = 0; i < 3; i++) ui.ctrls[i] = Go("ControlLayout" + (i + 1), ui.controlButtonsRoot);
        ui.blackmask = Go("BlackMask", canvas);
        Tween("OpenBusDoor", canvas);
        Tween("OpenBackDoor", canvas);
        VehicleDetailControl dashboard = Add<VehicleDetailControl>("Dashboard", Tween("UIDashboard", canvas));
        dashboard.engineRmpSlot = Slot("EngineRpm", dashboard.transform);
        dashboard.steeringWheel = Go("SteeringWheel", dashboard.transform).transform;
        // The arrow starts at the root; ArrowPositionList reparents it under the bus's spot for
        // the current camera.
        Add<ParkingLotArrow>("Arrow");
        SoundsStmosphere sounds = Add<SoundsStmosphere>("Sounds");
        sounds.getOnSounds = new[] { "GetOn1", "GetOn2" };
        sounds.getOffSounds = new[] { "GetOff1", "GetOff2" };
        sounds.getOnDistanceOffset = 0.4f;
        sounds.getOffDistanceOffset = 1.9f;
        // The radio is given three music names to pick from.
        Add<BroadcastScript>("Radio", canvas).bgmName = new[] { "InGame", "Rock", "Jazz" };
    }
}
