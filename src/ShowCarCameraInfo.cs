using UnityEngine;

/// <summary>
/// On each bus of the garage: the height of the garage camera rig for this bus.
/// </summary>
public class ShowCarCameraInfo : MonoBehaviour
{
    public float cameraHigh = 2;

    public void ResetCameraHigh()
    {
        Transform rig = FindObjectOfType<CameraTouchCtrl>().transform;
        rig.position = new Vector3(rig.position.x, cameraHigh, rig.position.z);
    }
}
