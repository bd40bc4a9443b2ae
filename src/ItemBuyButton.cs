using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One item of an ItemListCtrl: a click posts the list's notification with this button as sender.
/// </summary>
public class ItemBuyButton : MonoBehaviour
{
    public string data;
    public Text label;
    public ItemListCtrl list;

    public void OnClick()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, list.notificationName);
    }
}
