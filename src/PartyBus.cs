using UnityEngine;
using GameDataEditor;

/// <summary>
/// On a bus: its bodies for the cameras, and the paint and wheels of its car data, shown again on
/// "FreashPartyBusSurface". The children of paints and wheels are named after the items.
/// </summary>
public class PartyBus : MonoBehaviour
{
    public GameObject bodyfirst;
    public GameObject bodyall;
    public string carKey;
    public Transform paints;
    public Transform wheels;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface");
        FreashPartyBusSurface(null);
    }

    void FreashPartyBusSurface(NotificationCenter.Notification note)
    {
        GDECarData car;
        Main.Sington().GetGameDate().TryGetCustom(carKey, out car);
        ShowItem(paints, car.nowpaint);
        ShowItem(wheels, car.nowwheel);
    }

    static void ShowItem(Transform root, string item)
    {
        for (int i = 0; i < root.childCount; i++)
        {
            root.GetChild(i).gameObject.SetActive(root.GetChild(i).name == item);
        }
    }
}
