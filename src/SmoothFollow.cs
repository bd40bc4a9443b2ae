/*
 * Each LateUpdate eases the camera toward a point distance behind the target and height above it,
 * at a rate of damping times the frame time. It then copies the target's rotation or looks at the
 * target. ChangeCameraByName loads distance, height and first-person mode from the setting with a
 * matching name.
 */
using UnityEngine;

/// <summary>
/// The round's camera: follows its target at the distance and height of the named setting.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public string cameraName;
    public bool isFirstPerson;
    public float distance = 10;
    public float height = 5;
    public float damping = 3;
    public SmoothFollowSetting[] settings;

    public void ChangeCameraByName(string targetCameraName)
    {
        // A name that no setting has leaves the camera unchanged; where names repeat, the last
        // match wins.
        for (int i = 0; i < settings.Length; i++)
        {
            if (settings[i].name == targetCameraName)
            {
                cameraName = targetCameraName;
                distance = settings[i].distance;
                height = settings[i].height;
                isFirstPerson = settings[i].isFirstPerson;
            }
        }
    }

    public void UpdateCamera(bool immediate)
    {
        if (target == null)
            return;
        Vector3 wantedPosition = target.position - target.forward * distance + Vector3.up * height;
        transform.position = immediate ? wantedPosition : Vector3.Lerp(transform.position, wantedPosition, damping * Time.deltaTime);
        if (isFirstPerson)
        {
            transform.rotation = target.rotation;
        }
        else
        {
            transform.LookAt(target.position);
        }
    }

    void LateUpdate()
    {
        UpdateCamera(false);
    }
}
