/*
 * Each frame it reads the player's bus, fills the rpm slot with speed over max speed, and turns
 * the steering wheel toward the steering input at a capped rate.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The bus's dashboard: the engine speed on its slot, and the steering wheel turned with the
/// steering input.
/// </summary>
public class VehicleDetailControl : MonoBehaviour
{
    public float speedScale = 1;
    public ImageSlot engineRmpSlot;
    public float vehicleSteeringWheelMoveSpeed = 30;
    public Transform steeringWheel;
    public float maxSteeringWheelAngle = 90;

    public void Init(HeadlightState headlight, WarningFlag warning)
    {
        engineRmpSlot.Init(1, 1);
    }

    void Update()
    {
        RCCCarControllerV2 car = CarParkGameRule.instanse.userCar;
        if (car == null)
            return;
        engineRmpSlot.FreshInfo(car.speed * speedScale / car.maxspeed);
        Vector3 angles = steeringWheel.localEulerAngles;
        // Local z comes back in 0 to 360, so 350 becomes -10 and the wheel moves the short way
        // toward targets in -90 to 90.
        float now = angles.z > 180 ? angles.z - 360 : angles.z;
        angles.z = Mathf.MoveTowards(now, -CrossPlatformInputManager.GetAxis("Horizontal") * maxSteeringWheelAngle, vehicleSteeringWheelMoveSpeed * Time.deltaTime);
        steeringWheel.localEulerAngles = angles;
    }
}
