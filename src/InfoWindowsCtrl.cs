using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A yes/no window: Yes closes it and calls the given method on the target by name (which may open
/// the next message); No closes it.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public GameObject window;
    public Text messageText;

    GameObject target;
    string yesMethod;

    public static void AddInfo(GameObject target, string message, string yesMethod, bool flag)
    {
        InfoWindowsCtrl ctrl = FindObjectOfType<InfoWindowsCtrl>();
        ctrl.target = target;
        ctrl.yesMethod = yesMethod;
        ctrl.messageText.text = message;
        ctrl.window.SetActive(true);
    }

    public void Yes()
    {
        window.SetActive(false);
        target.SendMessage(yesMethod);
    }

    public void No()
    {
        window.SetActive(false);
    }
}
