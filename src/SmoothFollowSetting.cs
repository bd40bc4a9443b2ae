/// <summary>
/// A named setting of SmoothFollow.
/// </summary>
[System.Serializable]
public class SmoothFollowSetting
{
    public string name;
    public float distance;
    public float height;
    public bool isFirstPerson;
}
