/*
 * Lets the player pick one of three control schemes, stored as the PlayerPrefs int "CtrlType" (0,
 * 1 or 2). On start it registers for three notifications. With no stored value it shows the
 * first-time panel and selects scheme 0; otherwise it shows the returning panel and the stored
 * choice. Each choice writes the pref, marks its "yes" object and posts FreshCtrlType, which this
 * object also receives to activate the matching entry of controlTypes. Show/HideControlButtons
 * scale the whole object to one or to zero.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour
{
    public GameObject[] yess;
    public GameObject firstSetControlType; // 第一次用來設置的object
    public GameObject hasSetControlType; // 有設置過的object
    public int nowChoose;
    public GameObject[] controlTypes;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshCtrlType");
        NotificationCenter.DefaultCenter.AddObserver(this, "ShowControlButtons");
        NotificationCenter.DefaultCenter.AddObserver(this, "HideControlButtons");


        // A default of -1 marks "never chosen", because any saved choice is 0, 1 or 2.
        nowChoose = GetButtonType(-1);

        if (nowChoose == -1)
        {
            // 第一次
            ToggleChooseControlType(true);
            Choose1();
        }
        else
        {
            // 非第一次
            ToggleChooseControlType(false);
            Freash();
        }

    }

    void ToggleChooseControlType(bool isFirstStartGame)
    {
        Debug.Log("Toggle Choose Control : " + isFirstStartGame);
        if (firstSetControlType != null)
        {
            firstSetControlType.gameObject.SetActive(isFirstStartGame);
        }
        if (hasSetControlType != null)
        {
            hasSetControlType.gameObject.SetActive(!isFirstStartGame);
        }
    }

    public static int GetButtonType(int defaultValue)
    {
        return PlayerPrefs.GetInt("CtrlType", defaultValue);
    }
    void Freash()
    {
        if (yess.Length > 0)
        {
            for (int a = 0; a < yess.Length; a++)
            {
                yess[a].SetActive(false);
            }
            // nowChoose indexes yess directly, so yess needs at least nowChoose+1 entries whenever
            // it is non-empty.
            yess[nowChoose].SetActive(true);
        }
        // This object was registered in Start before any call here, so the post comes back into
        // its own FreshCtrlType and the visible control set follows the choice.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshCtrlType");
    }

    public void Choose1()
    {
        nowChoose = 0;
        
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }

    public void Choose2()
    {
        nowChoose = 1;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }

    public void Choose3()
    {
        nowChoose = 2;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }

    public void FreshCtrlType(NotificationCenter.Notification note)
    {
        // Re-reads the pref instead of using the sender's value; the default 0 keeps an unset pref
        // on the first scheme, and nowChoose must also be a valid index into controlTypes.
        nowChoose = GetButtonType(0);

        if (controlTypes.Length > 0)
        {
            for (int a = 0; a < controlTypes.Length; a++)
            {
                controlTypes[a].SetActive(false);
            }
            controlTypes[nowChoose].SetActive(true);
        }
    }

    public void ShowControlButtons(NotificationCenter.Notification note)
    {
        ToggleControlButtons(true);
    }

    public void HideControlButtons(NotificationCenter.Notification note)
    {
        ToggleControlButtons(false);
    }

    public void ToggleControlButtons(bool targetFlag)
    {
        // Visibility is changed by scale rather than SetActive, so the object stays active; with
        // an empty controlTypes nothing changes.
        if (controlTypes.Length > 0)
        {
            if (targetFlag)
            {
                gameObject.transform.localScale = Vector3.one;
            }
            else
            {
                gameObject.transform.localScale = Vector3.zero;
            }
        }
    }
}
