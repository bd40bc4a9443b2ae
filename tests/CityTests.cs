/*
 * Checks the city round through the TestGame helpers. Each test starts a round or loads a scene,
 * sets input axes or sends messages by name, advances game time with Wait and asserts on the
 * resulting state. The behaviours covered are traffic cars and their ghost state, back lights, the
 * hero, getting into and out of the bus, moving props and the batched city. Movement is checked as
 * a range, such as 5 to 7 units over 2 seconds, so the exact frame step does not decide the
 * result.
 */
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using static TestGame;

public class CityTests
{
    /// <summary>
    /// Reads the private triggerNumber counter by reflection. The field name is a plain string, so
    /// renaming the field makes GetField return null and the GetValue call throw at run time rather
    /// than fail to compile.
    /// </summary>
    static int TriggerNumber(AICar car)
    {
        return (int)typeof(AICar).GetField("triggerNumber", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(car);
    }

    [Fact]
    public void TrafficDrivesStopsOnACollisionComesBackAndGhostsFarFromThePlayer()
    {
        CarParkGameRule rule = Round(1);
        AICar near = Named("car1").GetComponent<AICar>(), far = Named("car2").GetComponent<AICar>();
        // After a short wait the near car is real and the far one is a ghost with its model
        // hidden; which car is which follows from their distance to the user car.
        Wait(0.1f);
        Assert.False(near.isGhost);
        Assert.True(far.isGhost);
        Assert.False(far.carModel.activeSelf);
        float z = near.transform.position.z, distance = far.nowDistance;
        Quaternion wheel = near.wheels[0].localRotation;
        // Over 2 seconds both cars advance about 6 units, so roughly 2.5 to 3.5 per second. The
        // near car moves in world z and its wheels turn; the ghost advances only along its path
        // distance, nowDistance.
        Wait(2);
        Assert.InRange(near.transform.position.z - z, 5, 7);
        Assert.NotEqual(wheel, near.wheels[0].localRotation);
        Assert.InRange(far.nowDistance - distance, 5, 7);

        // A collision with the user car stops the near car: it must hold its z for 1 second and be
        // running again 4.1 seconds after the hit.
        Send(near, "OnCollisionEnter", new Collision { gameObject = rule.userCar.gameObject });
        z = near.transform.position.z;
        Wait(1);
        Assert.False(near.isRun);
        Assert.Equal(z, near.transform.position.z);
        Wait(3.1f);
        Assert.True(near.isRun);

        // Moving the user car to (200, 0, 100) swaps which car is near, so the two ghost states
        // must swap as well.
        rule.userCar.transform.position = new Vector3(200, 0, 100);
        Wait(0.1f);
        Assert.False(far.isGhost);
        Assert.True(far.carModel.activeSelf);
        Assert.True(near.isGhost);
    }

    [Fact]
    public void AtTheEndOfItsSplineACarTakesTheNextOne()
    {
        Round(1);
        AICar car = Named("car1").GetComponent<AICar>();
        car.nowTF = 1;
        Send(car, "GetNextTarget");
        Assert.Same(Named("RoadB").GetComponent<CurvySpline>(), car.path);
        Assert.Equal(0, car.nowDistance);
    }

    /// <summary>
    /// Rows: a solid wall counts as one trigger; a trigger on the vehicle layer named car3 counts
    /// too; a vehicle-layer trigger named gate is not counted and leaves the car running.
    /// </summary>
    [Theory]
    [InlineData(false, "wall", 0, 1)]
    [InlineData(true, "car3", Scenes.VehicleLayer, 1)]
    [InlineData(true, "gate", Scenes.VehicleLayer, 0)]
    public void OnlySolidsAndVehicleCarTriggersStopACar(bool isTrigger, string name, int layer, int counted)
    {
        Round(1);
        AICar car = Named("car1").GetComponent<AICar>();
        BoxCollider other = new GameObject(name).AddComponent<BoxCollider>();
        other.isTrigger = isTrigger;
        other.gameObject.layer = layer;
        Send(car, "OnTriggerEnter", other);
        Assert.Equal(counted, TriggerNumber(car));
        Assert.Equal(counted == 0, car.isRun);
        // Exit is sent twice for a single enter, so the counter must stop at 0 and not go
        // negative.
        Send(car, "OnTriggerExit", other);
        Send(car, "OnTriggerExit", other);
        Assert.Equal(0, TriggerNumber(car));
    }

    [Fact]
    public void BackLightsLightOnTheSideOfTheTurnOrWithTheBrake()
    {
        Round(1);
        BackLight left = Named("BackLightLeft").GetComponent<BackLight>(), right = Named("BackLightRight").GetComponent<BackLight>();
        // Driving forward while steering right for 1 second must light only the right lamp,
        // meaning an alpha above 0.9.
        CrossPlatformInputManager.SetAxis("Vertical", 1);
        CrossPlatformInputManager.SetAxis("Horizontal", 1);
        Wait(1);
        Assert.True(right.currentColor.a > 0.9f);
        Assert.False(left.currentColor.a > 0.9f);
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        // With Jump held, which acts as the brake here, both lamps light. 1.5 seconds after
        // release the left lamp must have faded below 0.01.
        CrossPlatformInputManager.SetButtonDown("Jump");
        Wait(1);
        CrossPlatformInputManager.SetButtonUp("Jump");
        Assert.True(left.currentColor.a > 0.9f && right.currentColor.a > 0.9f);
        Wait(1.5f);
        Assert.True(left.currentColor.a < 0.01f);
    }

    [Fact]
    public void AtNightTheIdleBackLightKeepsTheUsersAlpha()
    {
        Load("Cover");
        // The day flag is cleared before the night scene opens. The idle lamp's alpha must then
        // match the user's nightTimeBrakeAlpha to 2 decimal places.
        Main.Sington().GetUserData().isDayTime = false;
        Open("ingameNight");
        Wait(2);
        Assert.Equal(Main.Sington().GetUserData().nightTimeBrakeAlpha, Named("BackLightLeft").GetComponent<BackLight>().currentColor.a, 2);
    }

    [Fact]
    public void HeroWalksTurnsJumpsPunchesAndIsPushedBack()
    {
        Round(1);
        HeroPlayer hero = Find<HeroPlayer>();
        Vector3 start = hero.transform.position;
        // Forward input moves the hero 5 to 7 units in z in 1 second. Adding right input turns him
        // to 45 to 55 degrees of yaw in half a second, and reversed vertical input brings the yaw
        // back to 0 to 5 degrees.
        CrossPlatformInputManager.SetAxis("Vertical", 1);
        Wait(1);
        Assert.InRange(hero.transform.position.z - start.z, 5, 7);
        CrossPlatformInputManager.SetAxis("Horizontal", 1);
        Wait(0.5f);
        Assert.InRange(hero.transform.eulerAngles.y, 45, 55);
        CrossPlatformInputManager.SetAxis("Vertical", -1);
        Wait(0.5f);
        Assert.InRange(hero.transform.eulerAngles.y, 0, 5);
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        // A 0.2 second jump must lift the hero above 0.3, and he must be back at y 0, to 3
        // decimals, one second later.
        CrossPlatformInputManager.SetButtonDown("Jump");
        Wait(0.2f);
        CrossPlatformInputManager.SetButtonUp("Jump");
        Assert.True(hero.transform.position.y > 0.3f);
        Wait(1);
        Assert.Equal(0, hero.transform.position.y, 3);

        // Q must bring the hero to about 0.8 units from Hero 1 within 0.6 seconds, checked to 1
        // decimal.
        Input.PressKey(KeyCode.Q);
        Wait(0.6f);
        Assert.Equal(0.8f, Vector3.Distance(hero.transform.position, GameObject.Find("Hero 1").transform.position), 1);
        Vector3 before = hero.transform.position;
        // A Small punch must push the hero backwards, so his move has a negative dot product with
        // his forward vector.
        Send(hero, "Punched", "Small");
        Wait(0.1f);
        Assert.True(Vector3.Dot(hero.transform.position - before, hero.transform.forward) < 0);
    }

    [Fact]
    public void RidingTheCarAndLeavingItSwitchThePlayerAndTheCamera()
    {
        CarParkGameRule rule = Round(1);
        GoUpTriger trigger = Find<GoUpTriger>();
        // Pressing V away from the car's trigger does nothing, so the player stays active.
        Input.PressKey(KeyCode.V);
        Wait(1.1f);
        Assert.True(rule.player.activeSelf);
        // Inside the trigger, V hides the player, aims the follow camera at the car and gives the
        // car control. C undoes all three and puts the player back within 0.1 of the trigger.
        Send(trigger, "OnTriggerEnter", rule.player.GetComponent<CharacterController>());
        Input.PressKey(KeyCode.V);
        Wait(1.1f);
        Assert.False(rule.player.activeSelf);
        Assert.Same(trigger.car.transform, rule.followCamera.target);
        Assert.True(trigger.car.GetComponent<RCCCarControllerV2>().canControl);
        Input.PressKey(KeyCode.C);
        Wait(1.1f);
        Assert.True(rule.player.activeSelf);
        Assert.True(Vector3.Distance(trigger.transform.position, rule.player.transform.position) < 0.1f);
        Assert.Same(rule.player.transform, rule.followCamera.target);
        Assert.False(trigger.car.GetComponent<RCCCarControllerV2>().canControl);
    }

    [Fact]
    public void CityMoversTurnMoveAndCycleColoursAndTheCityIsKept()
    {
        Round(1);
        Transform fan = Named("Fan").transform, sky = Named("SkyCamera").transform, platform = Named("Platform").transform;
        float fanAngle = fan.eulerAngles.z, skyAngle = sky.eulerAngles.y, platformZ = platform.position.z;
        Material door = Find<ColorDoor>().GetComponent<Renderer>().material;
        Light lamp = Find<LightChange>().GetComponent<Light>();
        // In 0.5 seconds the fan turns 75 degrees about z, the sky camera 5 degrees of yaw and the
        // platform 0.05 in z, that is 150, 10 and 0.1 per second. Adding 360 and taking the
        // remainder undoes a wrap of the fan angle past 0.
        Wait(0.5f);
        Assert.Equal(75, (fan.eulerAngles.z - fanAngle + 360) % 360, 1);
        Assert.Equal(5, sky.eulerAngles.y - skyAngle, 1);
        Assert.Equal(0.05f, platform.position.z - platformZ, 3);
        Assert.NotEqual(Color.white, door.color);
        Assert.NotEqual(Color.white, lamp.color);

        // In the Cover scene, ClearPre must remove every EvolvePrefab under the BatchScene.
        Open("Cover");
        BatchScene city = Find<BatchScene>();
        Assert.NotEmpty(city.GetComponentsInChildren<PrefabEvolution.EvolvePrefab>());
        Send(city, "ClearPre");
        Assert.Empty(city.GetComponentsInChildren<PrefabEvolution.EvolvePrefab>());
    }
}
