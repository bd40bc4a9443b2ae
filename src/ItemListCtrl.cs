using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A list of items shown as buttons, one ItemBuyButton an item; a click posts notificationName.
/// </summary>
public class ItemListCtrl : MonoBehaviour
{
    public ItemBuyButton buttonPrefab;
    public Transform content;
    public string notificationName;
    public List<ItemBuyButton> buttons = new List<ItemBuyButton>();

    public void CreatList(List<string> list)
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            Destroy(buttons[i].gameObject);
        }
        buttons.Clear();

        for (int i = 0; i < list.Count; i++)
        {
            ItemBuyButton button = Instantiate(buttonPrefab);
            button.transform.parent = content;
            button.list = this;
            button.data = list[i];
            button.label.text = list[i];
            buttons.Add(button);
        }
    }
}
