using UnityEngine;

/// <summary>
/// On the bus: where its arrow sits for each camera, by the camera's name; under a camera with no
/// place the arrow is off.
/// </summary>
public class ArrowPositionList : MonoBehaviour
{
    public Transform[] arrowPositions;

    public void CheckArrowPosiitonList(ParkingLotArrow arrow, string cameraName)
    {
        for (int i = 0; i < arrowPositions.Length; i++)
        {
            if (arrowPositions[i].name == cameraName)
            {
                arrow.transform.parent = arrowPositions[i];
                arrow.transform.localPosition = Vector3.zero;
                arrow.gameObject.SetActive(true);
                return;
            }
        }
        arrow.gameObject.SetActive(false);
    }
}
