/// <summary>
/// What the user has: money, the chosen level and bus, day or night.
/// </summary>
public class UserData
{
    public int money;
    public int nowlevel = 1;
    public string nowcar;
    public bool isDayTime = true;
    public float nightTimeBrakeAlpha = 0.3f;
}
