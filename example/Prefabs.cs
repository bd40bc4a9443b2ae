// The host's prefabs, loaded by path (Level/LevelN, Bus/<car>, ShowBus/<car>, Tip1, Tip1-2, Tip2,
// CityScene) or held by the scripts; they stay out of the scene until instantiated.
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Kept after Prefabs runs so that Items can give every item list in the Garage scene the same
    /// button prefab. This means Prefabs must have run before the Garage scene is built.
    /// </summary>
    static ItemBuyButton itemButton;
    /// <summary>
    /// These prefabs are held by the scripts rather than loaded by path. LevelPrefab wires them
    /// into every level map, and LevelSelect uses levelIcon.
    /// </summary>
    static GameObject levelIcon, stop, startPoint, finalPoint, peopleLoader, barrierCar;

    /// <summary>
    /// The order of the steps matters: stop, startPoint, finalPoint, peopleLoader and barrierCar
    /// are all set before the level loop, because LevelPrefab reads them. A null path registers an
    /// object that is reached only through the fields above.
    /// </summary>
    static void Prefabs()
    {
        itemButton = Add<ItemBuyButton>("ItemButton");
        // The label is stored on the button before the button is registered as a prefab.
        itemButton.label = Label("ItemText", itemButton.transform);
        Host.Prefab(null, itemButton.gameObject);
        levelIcon = Host.Prefab(null, LevelIconPrefab());
        // Each tip is an empty object registered under its own name as its load path.
        foreach (string tip in new[] { "Tip1", "Tip1-2", "Tip2" }) Host.Prefab(tip, Go(tip));
        // For each car key of the Car schema, the loop builds two separate object trees: a display
        // bus under ShowBus/ and a drivable bus under Bus/.
        foreach (string key in Main.Sington().GetKeysBySchema("Car"))
        {
            ShowCarCameraInfo show = Add<ShowCarCameraInfo>(key);
            show.cameraHigh = 2.5f;
            Host.Prefab("ShowBus/" + key, PartyBusParts(show.gameObject, key));
            Host.Prefab("Bus/" + key, BusPrefab(key));
        }
        stop = StopPrefab();
        startPoint = Host.Prefab(null, Go("CarStartPoint"));
        finalPoint = Host.Prefab(null, Add<FinalPointTrigger>("FinalPoint").gameObject);
        peopleLoader = PeopleLoaderPrefab();
        barrierCar = BarrierCarPrefab();
        // Registers Level/Level1 to Level/Level3. LevelPrefab indexes its stop table with n - 1,
        // so n has to stay within 1 to 3.
        for (int n = 1; n <= 3; n++) Host.Prefab("Level/Level" + n, LevelPrefab(n));
        Host.Prefab("CityScene", CityPrefab());
    }

    /// <summary>
    /// Builds the icon as ten digit sprites, two digit images and three star images under the Stars
    /// image. The sprites are blank and carry only their names.
    /// </summary>
    static GameObject LevelIconPrefab()
    {
        LevelIcon icon = Add<LevelIcon>("LevelIcon");
        icon.levelText = Add<ImageNumberFont>("Number", icon.transform);
        icon.levelText.numberSprites = new Sprite[10];
        // Sprite i is named "digit" + i, so a digit's value is also its index; digitSprites[7] is
        // digit7.
        for (int i = 0; i < 10; i++) icon.levelText.numberSprites[i] = new Sprite { name = "digit" + i };
        icon.levelText.digitImages = new[] { Add<Image>("Digit1", icon.levelText.transform), Add<Image>("Digit2", icon.levelText.transform) };
        icon.lockimage = Add<Image>("Lock", icon.transform);
        icon.star = Add<Image>("Stars", icon.transform);
        icon.stars = new Image[3];
        // Builds Star1 to Star3 as children of the Stars image, stored in order in stars[0] to
        // stars[2].
        for (int i = 0; i < 3; i++) icon.stars[i] = Add<Image>("Star" + (i + 1), icon.star.transform);
        icon.lightStar = new Sprite { name = "star_light" };
        icon.darkStar = new Sprite { name = "star_dark" };
        return icon.gameObject;
    }

    // The bodies, paints and wheels of a bus; the paint and wheel objects are named after the items.
    static GameObject PartyBusParts(GameObject bus, string key)
    {
        PartyBus party = bus.AddComponent<PartyBus>();
        party.carKey = key;
        party.bodyfirst = Go("BodyFirst", bus.transform);
        party.bodyall = Go("BodyAll", bus.transform);
        party.paints = Go("Paints", bus.transform).transform;
        party.wheels = Go("Wheels", bus.transform).transform;
        GDECarData car;
        // The key comes from the Car schema's key list in Prefabs, and the record found for it
        // supplies the paint and wheel names.
        Main.Sington().GetGameDate().TryGetCustom(key, out car);
        // The children are created in list order, so the order of the Paints and Wheels children
        // follows the order of the record's lists.
        foreach (string paint in car.paint_list) Go(paint, party.paints);
        foreach (string wheel in car.wheel_list) Go(wheel, party.wheels);
        return bus;
    }

    /// <summary>
    /// Reads the values as x, z pairs and places each point at local (x, 0, z), named name1, name2
    /// and so on. For example, "Wait", -3, 1, -3, -1, -4, 0 gives Wait1 at (-3, 0, 1), Wait2 at
    /// (-3, 0, -1) and Wait3 at (-4, 0, 0). With an odd count, the last value is dropped by the
    /// integer halving.
    /// </summary>
    static Transform[] Points(Transform parent, string name, params float[] xz)
    {
        Transform[] points = new Transform[xz.Length / 2];
        for (int i = 0; i < points.Length; i++) points[i] = Go(name + (i + 1), parent, xz[2 * i], 0, xz[2 * i + 1]).transform;
        return points;
    }

    /// <summary>
    /// Adds to the display parts the vehicle layer, physics, the driving controller and a 2.5 by 3
    /// by 10 collider centred on the bus.
    /// </summary>
    static GameObject BusPrefab(string key)
    {
        GameObject bus = PartyBusParts(Go(key), key);
        bus.layer = VehicleLayer;
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<RCCCarControllerV2>();
        bus.AddComponent<BoxCollider>().size = new Vector3(2.5f, 3, 10);
        BusRoadInfo road = Add<BusRoadInfo>("RoadInfo", bus.transform);
        // The get-in path runs from (-1.6, 0, 2) to (0, 0, 0). The get-off path lists the same
        // four spots in reverse, so riders leaving retrace the path that passengers use to enter.
        road.list = Points(road.transform, "GetIn", -1.6f, 2, -1, 2, 0, 2, 0, 0);
        road.getOffStartPath = Points(road.transform, "GetOff", 0, 0, 0, 2, -1, 2, -1.6f, 2);
        ArrowPositionList arrows = Add<ArrowPositionList>("ArrowPositions", bus.transform);
        // ArrowPositionList matches these spots by camera name. Round cycles Camera1, Camera3 and
        // Camera4, which all have a spot here. Camera2 has a follow setting in Round but no spot
        // here, so the arrow would be switched off under it.
        arrows.arrowPositions = new[] { Go("Camera1", arrows.transform, 0, 4, 0).transform, Go("Camera3", arrows.transform, 0, 5, 0).transform, Go("Camera4", arrows.transform, 0, 2, 4).transform };
        Go("CameraTarget", bus.transform, 0, 1.5f, 0);
        Go("CameraTarget2", bus.transform, 0, 1.5f, 2);
        // At z = -5 the back lights sit on the rear face of the 10-long collider, one unit to each
        // side of the centre line.
        Add<SpriteRenderer>("BackLightLeft", bus.transform, -1, 1, -5).gameObject.AddComponent<BackLight>();
        Add<SpriteRenderer>("BackLightRight", bus.transform, 1, 1, -5).gameObject.AddComponent<BackLight>().isRight = true;
        return bus;
    }

    /// <summary>
    /// The root holds three wait spots and two leave spots, and the mission child points back to
    /// that root. CreatePeople cycles the wait spots with i % 3, so a fourth passenger reuses
    /// Wait1.
    /// </summary>
    static GameObject StopPrefab()
    {
        PeoplePositions spots = Add<PeoplePositions>("GetOnArea");
        spots.waitPositions = Points(spots.transform, "Wait", -3, 1, -3, -1, -4, 0);
        spots.getOffPositions = Points(spots.transform, "Leave", -4, 2, -4, -2);
        BusParkMission mission = Add<BusParkMission>("Mission", spots.transform);
        mission.peoplePositions = spots;
        // The stop marker sits 2.5 units to the side of the area's centre.
        mission.busStopObject = Go("BusStop", mission.transform, -2.5f, 0, 0);
        // The value returned by Host.Prefab is what the stop field keeps and what the level maps
        // receive.
        return Host.Prefab(null, spots.gameObject);
    }

    static GameObject PeopleLoaderPrefab()
    {
        // The passenger is registered before the loader, and the loader's list holds only this
        // passenger. CreatePeople's random pick therefore always lands on it.
        DancePeople passenger = Add<DancePeople>("Passenger");
        passenger.gameObject.AddComponent<Animator>();
        passenger.groundLayer = GroundMask;
        Host.Prefab(null, passenger.gameObject);
        PeoplePrefabLoader loader = Add<PeoplePrefabLoader>("PeopleLoader");
        loader.peoplePrefabs = new[] { passenger.gameObject };
        return Host.Prefab(null, loader.gameObject);
    }

    static GameObject BarrierCarPrefab()
    {
        RandomBarrierCar car = Add<RandomBarrierCar>("BarrierCar");
        // RandomBarrierCar gets its two models as children of its own object.
        car.carModels = new[] { Go("Sedan", car.transform), Go("Van", car.transform) };
        return Host.Prefab(null, car.gameObject);
    }

    /// <summary>
    /// Wraps Points and adds a MotorMissionPoint to each point, keeping the order given.
    /// </summary>
    static List<MotorMissionPoint> MapPoints(Transform map, string name, params float[] xz)
    {
        List<MotorMissionPoint> points = new List<MotorMissionPoint>();
        foreach (Transform t in Points(map, name, xz)) points.Add(t.gameObject.AddComponent<MotorMissionPoint>());
        return points;
    }

    // The map: the start lot lies around (0, 0, 0) and the final lot around (0, 0, 200), both 40 wide.
    static GameObject LevelPrefab(int n)
    {
        LevelCreator level = Add<LevelCreator>("Level" + n);
        LevelMap map = Add<LevelMap>("LevelMap", level.transform);
        level.currentLevelMap = map;
        // Six mission points. Every stop in the per-level table below reuses one of these
        // coordinates; for example, (40, 60) appears in levels 1 and 3.
        map.motorMissionPointList = MapPoints(map.transform, "MissionPoint", -10, 5, 0, 60, 40, 60, 40, 120, 0, 140, -10, 195);
        map.motorStartPointList = MapPoints(map.transform, "StartPoint", 0, -10, 10, -10);
        // Seven final points: three just past the final lot at z = 205 to 210, and four elsewhere
        // on the map.
        map.motorMissionFinalPointList = MapPoints(map.transform, "FinalPoint", 0, 205, 10, 205, -12, 210, 12, 10, -12, -12, 60, 60, 60, 100);
        map.motorGetOnAreaPrefab = stop;
        map.carStartPointPrefab = startPoint;
        map.finalPointPrefab = finalPoint;
        map.peoplePrefabLoader = peopleLoader.GetComponent<PeoplePrefabLoader>();
        map.barrierCarPrefabs = new[] { barrierCar };
        level.groundLayer = GroundMask;
        level.maxDistanceFarFromStartPoint = 150;
        level.missionCount = 2;
        level.startPointInfo.position = new Vector3(0, 0, -10);
        // Only Level1 and Level2 set the final position; Level3 keeps whatever finalPointInfo
        // already holds.
        if (n < 3) level.finalPointInfo.position = new Vector3(0, 0, 205);
        // Row n - 1 lists the stops of level n as x, z pairs. For n = 2, the loop steps through i
        // = 0, 2 and 4 and adds (0, 0, 60), (40, 0, 120) and (-10, 0, 195).
        float[][] stops = { new float[] { 0, 60, 40, 60 }, new float[] { 0, 60, 40, 120, -10, 195 }, new float[] { -10, 5, 40, 60, 0, 140 } };
        for (int i = 0; i < stops[n - 1].Length; i += 2)
        {
            level.missionPointInfo.Add(new TransformInfo { position = new Vector3(stops[n - 1][i], 0, stops[n - 1][i + 1]) });
        }
        return level.gameObject;
    }

    /// <summary>
    /// Builds a lot 40 by 10 by 40. The gate trigger and the entrance sit at local z = -20 and the
    /// exit at +20, so they lie on the lot's near and far edges.
    /// </summary>
    static ParkingLotControl Lot(string name, Transform parent, float z)
    {
        ParkingLotControl lot = Add<ParkingLotControl>(name, parent, 0, 0, z);
        lot.areaSize = new Vector3(40, 10, 40);
        lot.doorTrigger = Add<BoxCollider>("Gate", lot.transform, 0, 0, -20);
        lot.doorTrigger.isTrigger = true;
        lot.entrance = Go("Entrance", lot.transform, 0, 0, -20).transform;
        lot.exit = Go("Exit", lot.transform, 0, 0, 20).transform;
        return lot;
    }

    /// <summary>
    /// Builds a spline whose control points are named ControlPoint1 onwards, each carrying a
    /// CurvySplineSegment, at the x, z pairs given.
    /// </summary>
    static CurvySpline Road(Transform parent, string name, params float[] xz)
    {
        CurvySpline road = Add<CurvySpline>(name, parent);
        foreach (Transform point in Points(road.transform, "ControlPoint", xz)) point.gameObject.AddComponent<CurvySplineSegment>();
        return road;
    }

    static GameObject CityPrefab()
    {
        CityScene city = Add<CityScene>("City");
        city.gameObject.AddComponent<BatchScene>().dontDestoy = true;
        BoxCollider ground = Add<BoxCollider>("Ground", city.transform);
        ground.gameObject.layer = GroundLayer;
        ground.center = new Vector3(0, -0.5f, 0);
        // The centre offset of -0.5 on a box 1 unit high puts the ground's top face at y = 0, the
        // height at which the map points lie.
        ground.size = new Vector3(1000, 1, 1000);
        Lot("StartStation", city.transform, 0);
        Lot("FinalStation", city.transform, 200);
        city.trafficCtrlCenter = Add<TrafficCtrlCenter>("Traffic", city.transform);
        city.trafficCtrlCenter.ghostDistance = 120;
        // RoadA runs (100, 0) to (100, 100) to (200, 100). RoadB runs from there to (200, 0) and
        // back to (100, 0). Together they form a closed loop.
        CurvySpline[] roads = { Road(city.trafficCtrlCenter.transform, "RoadA", 100, 0, 100, 100, 200, 100), Road(city.trafficCtrlCenter.transform, "RoadB", 200, 100, 200, 0, 100, 0) };
        for (int i = 0; i < 2; i++)
        {
            // When i is 0, RoadA's last visible point leads on to RoadB; when i is 1, RoadB's
            // leads back to RoadA. Each AI car starts on its own road.
            roads[i].LastVisibleControlPoint.gameObject.AddComponent<TrafficPointInfo>().nextPaths = new[] { roads[1 - i] };
            AICar car = Add<AICar>("car" + (i + 1), city.trafficCtrlCenter.transform);
            car.gameObject.layer = VehicleLayer;
            car.gameObject.AddComponent<Rigidbody>();
            car.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
            car.path = roads[i];
            car.groundLayer = GroundMask;
            car.carModel = Go("CarModel", car.transform);
            car.wheels = new[] { Go("WheelFront", car.transform).transform, Go("WheelBack", car.transform).transform };
        }
        HeroPlayer hero = Add<HeroPlayer>("Hero", city.transform, 30, 0, -30);
        hero.gameObject.AddComponent<Animator>();
        hero.gameObject.AddComponent<CharacterController>();
        city.player = hero.gameObject;
        Go("Hero 1", city.transform, 32, 0, -30);
        GameObject rideCar = Go("RideCar", city.transform, 35, 0, -30);
        rideCar.AddComponent<Rigidbody>();
        // The ride car has a controller but cannot be driven; the trigger beneath it refers back
        // to it.
        rideCar.AddComponent<RCCCarControllerV2>().canControl = false;
        Add<GoUpTriger>("RideTrigger", rideCar.transform).car = rideCar;
        Add<AutoRotation>("Fan", city.transform, 20, 5, 20).gameObject.AddComponent<PrefabEvolution.EvolvePrefab>();
        Add<CameraRotate>("SkyCamera", city.transform, 0, 50, 100);
        Add<MoveCube>("Platform", city.transform, -30, 0, 30);
        Add<Renderer>("Door", city.transform, 0, 0, 180).gameObject.AddComponent<ColorDoor>();
        Add<Light>("Lamp", city.transform, 5, 4, 0).gameObject.AddComponent<LightChange>();
        Add<PrefabEvolution.EvolvePrefab>("Sign", city.transform, 10, 0, 0);
        return city.gameObject;
    }
}
