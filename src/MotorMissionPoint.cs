using UnityEngine;

/// <summary>
/// A point of the level map where a start, a stop, a final point or a parked car may go.
/// </summary>
public class MotorMissionPoint : MonoBehaviour
{
}
