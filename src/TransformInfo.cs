using UnityEngine;

/// <summary>
/// A saved position and rotation (as euler angles) of a level's point.
/// </summary>
[System.Serializable]
public class TransformInfo
{
    public Vector3 position;
    public Vector3 rotation;

    public void SaveInfo(Transform target)
    {
        position = target.position;
        rotation = target.rotation.eulerAngles;
    }

    public void LoadInfo(Transform target)
    {
        target.position = position;
        target.rotation = Quaternion.Euler(rotation);
    }
}
