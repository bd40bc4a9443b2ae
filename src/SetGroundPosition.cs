using UnityEngine;

public class SetGroundPosition
{
    /// <summary>
    /// Casts down from offset above the position; the hit point, else the position as given.
    /// </summary>
    public static Vector3 GetGroundPosition(Vector3 sourcePosition, float offset, LayerMask mask)
    {
        RaycastHit hit;
        if (Physics.Raycast(sourcePosition + Vector3.up * offset, Vector3.down, out hit, Mathf.Infinity, mask))
        {
            return hit.point;
        }
        return sourcePosition;
    }
}
