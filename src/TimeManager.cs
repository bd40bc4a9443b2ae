using UnityEngine;

/// <summary>
/// The game's time scale: pause, fail and win set it to 0, and the menus set it back to 1.
/// </summary>
public class TimeManager
{
    public static float scale
    {
        get
        {
            return Time.timeScale;
        }
        set
        {
            Time.timeScale = value;
        }
    }
}
