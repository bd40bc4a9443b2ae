using UnityEngine;

/// <summary>
/// The spots of a stop: where waiting people stand, and where riders go when they get off.
/// </summary>
public class PeoplePositions : MonoBehaviour
{
    public Transform[] waitPositions;
    public Transform[] getOffPositions;

    public Transform RandomGetOffPosition()
    {
        return getOffPositions[Random.Range(0, getOffPositions.Length)];
    }
}
