using UnityEngine;

/// <summary>
/// A station lot: its area, the gate trigger that opens its door, and its entrance and exit.
/// </summary>
public class ParkingLotControl : MonoBehaviour
{
    public Vector3 areaSize = new Vector3(20, 10, 20);
    public Collider doorTrigger;
    public Transform entrance;
    public Transform exit;

    public bool IsParkAreaInParkingLot(Transform target)
    {
        Vector3 local = transform.InverseTransformPoint(target.position);
        return Mathf.Abs(local.x) <= areaSize.x / 2 && Mathf.Abs(local.y) <= areaSize.y / 2 && Mathf.Abs(local.z) <= areaSize.z / 2;
    }

    public void ToggleDoorTrigger(bool isOn)
    {
        doorTrigger.enabled = isOn;
    }
}
