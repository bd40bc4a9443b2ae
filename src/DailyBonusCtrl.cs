using UnityEngine;

/// <summary>
/// The daily bonus panel: its button takes the day's coins, once a day, and closes the panel.
/// </summary>
public class DailyBonusCtrl : MonoBehaviour
{
    public int bonusMoney = 500;

    public static bool IsGot()
    {
        return PlayerPrefs.GetString("DailyBonusDay") == Today();
    }

    static string Today()
    {
        return System.DateTime.Now.ToString("yyyy-MM-dd");
    }

    public void OnGetBonus()
    {
        Main.Sington().GetUserData().money += bonusMoney;
        PlayerPrefs.SetString("DailyBonusDay", Today());
        gameObject.SetActive(false);
    }
}
