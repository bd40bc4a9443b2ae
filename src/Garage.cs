/*
 * Runs the bus garage screen. Start loads every "Car" schema entry from GameDataEditor into cars,
 * instantiates each one's display prefab under busSpace and opens on the user's current car.
 * FreashPage is the one refresh point: the arrows, name, visible model, lock overlay, paint and
 * wheel lists, prices and stat bars all follow nowCar. Buying and upgrading change the car data,
 * either with in-game money after a confirmation dialog or through SDKManager purchase and
 * reward-ad callbacks, and then call FreashPage again. Paint and wheel picks arrive as
 * notifications.
 */
using UnityEngine;

using GameDataEditor;
using System.Collections.Generic;
using UnityEngine.UI;

public class Garage : SDKComponent
{
    public int nowCar;

    public Transform busSpace;

    public Transform ccamera;
    public Button rightButton;
    public Button leftButton;

    public Image rightImage;
    public Image leftImage;

    public Color disableColor;
    public Color enableColor;

    public Text carNeedMoney;

    public Text CarNeedRealMoneyText;

    public float maxSpeedValue;
    public ImageSlot speedInfo;
    public float maxHandingValue;
    public ImageSlot handingInfo;

    public Text upgradeNeedMoney;

    public Text fullyUpgradeNeedRealMoneyText;

    public ItemListCtrl paints;
    public ItemListCtrl wheels;

    /// <summary>
    /// Whether the "CarLock" overlay is currently shown, so FreashPage tweens it only when the lock
    /// state flips.
    /// </summary>
    bool isnowPageLock;

    public GameObject daily;

    public List<GDECarData> cars = new List<GDECarData>();
    public List<GameObject> carShows = new List<GameObject>();
    public string[] carsName;
    public Text motorNameText;
    public Sprite[] carsNameSprite;
    public Image carsNameImage;
    public int ShowCount;

    void Start()
    {
        List<string> k = Main.Sington().GetKeysBySchema("Car");

        for (int a = 0; a < k.Count; a++)
        {
            GDECarData tempData;
            GDEDataManager.DataDictionary.TryGetCustom(k[a], out tempData);
            cars.Add(tempData);
        }

        for (int a = 0; a < cars.Count; a++)
        {
            GameObject tempbt = (GameObject)Instantiate(Resources.Load("ShowBus/" + cars[a].toshow));

            tempbt.transform.parent = busSpace;

            carShows.Add(tempbt);
            // nowCar stays 0 if no car key matches the user's saved car.
            if (cars[a].Key == Main.Sington().GetUserData().nowcar)
            {
                nowCar = a;
            }
            // The daily panel is shown when the bonus has not been collected; because the check
            // sits inside the loop, it only runs when there is at least one car.
            if (!DailyBonusCtrl.IsGot())
            {
                daily.SetActive(true);
            }

        }
        // Must follow the loops, since FreashPage indexes both cars and carShows with nowCar.
        FreashPage();
        PaintClick();
        // A locked first page keeps the lock state FreashPage gave it; on an unlocked one "CarLock"
        // is hidden directly without a tween.
        if (GetNowCar().isunlcok)
        {
            isnowPageLock = false;
            UITween.SetTweenHide("CarLock");
        }



        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
    }

    public void Play()
    {
        Main.Sington().GetUserData().nowcar = GetNowCar().Key;

        ChangeScene.StartChange("LevelSelect", 2f);
    }

    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2f);
    }


    void ChangeColor(NotificationCenter.Notification note)
    {
        // The sender must be an ItemBuyButton; its data becomes the current car's paint, and
        // FreashPartyBusSurface tells listeners to redraw the bus.
        GetNowCar().nowpaint= ((ItemBuyButton)(note.sender)).data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        MasterAudio.PlaySound("Paint", 1);

    }

    void ChangeWheel(NotificationCenter.Notification note)
    {
        GetNowCar().nowwheel = ((ItemBuyButton)(note.sender)).data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        MasterAudio.PlaySound("WheelUpdate",1);
    }

    public GDECarData GetNowCar()
    {
        return cars[nowCar];
    }

    void FreashPage()
    {
        // The arrows are dimmed and disabled at either end of the list; with a single car both are
        // off.
        if (nowCar == 0)
        {
            leftButton.enabled = false;
            leftImage.color = disableColor;
        }
        else
        {
            leftButton.enabled = true;
            leftImage.color = enableColor;
        }

        if (nowCar == cars.Count - 1)
        {
            rightButton.enabled = false;
            rightImage.color = disableColor;

        }
        else
        {
            rightButton.enabled = true;
            rightImage.color = enableColor;
        }

        // carsName and carsNameSprite are indexed by nowCar, so they must match cars in order and
        // length.
        if (motorNameText != null)
        {
            motorNameText.text = carsName[nowCar];
        }

        if (carsNameImage != null)
        {
            carsNameImage.sprite = carsNameSprite[nowCar];
            carsNameImage.SetNativeSize();
        }

        for (int a = 0; a < carShows.Count; a++)
        {
            carShows[a].SetActive(false);
        }
        carShows[nowCar].SetActive(true);

        // CarLock is tweened only on a state change. A locked page also turns off camera touch and
        // posts ResetCamera on every refresh.
        if (cars[nowCar].isunlcok)
        {
            if (isnowPageLock)
            {
                UITween.HideTween("CarLock");
                isnowPageLock = false;
                GameObject.FindObjectOfType<CameraTouchCtrl>().isunlock = true;

            }
        }
        else
        {
            if (!isnowPageLock)
            {
                carShows[nowCar].GetComponent<ShowCarCameraInfo>().ResetCameraHigh();
                GameObject.FindObjectOfType<CameraTouchCtrl>().isunlock = false;
                UITween.ShowTween("CarLock");
                isnowPageLock = true;

            }

            NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
        }

        paints.CreatList(cars[nowCar].paint_list);
        wheels.CreatList(cars[nowCar].wheel_list);
        carNeedMoney.text = "" + cars[nowCar].money;
        CarNeedRealMoneyText.text = "$" + GetNowCar().realmoney;
        upgradeNeedMoney.text = "" + GetNowCar().upgradeMoney;

        // The bars show the stat at currentLevel against its value at maxLevel. Example: base
        // maxSpeed 100, speedAdd 5, maxLevel 4, currentLevel 2 gives 110 out of 120, passed to
        // ImageSlot along with maxSpeedValue.
        float maxSpeedtemp = GetNowCar().maxSpeed + GetNowCar().speedAdd * GetNowCar().maxLevel;
        float nowSpeedtemp = GetNowCar().maxSpeed + GetNowCar().speedAdd * GetNowCar().currentLevel;

        speedInfo.Init(maxSpeedValue, maxSpeedtemp);
        speedInfo.FreshInfo(nowSpeedtemp);

        float maxHandtemp = GetNowCar().maxHanding + GetNowCar().handingAdd * GetNowCar().maxLevel;
        float nowHandtemp = GetNowCar().maxHanding + GetNowCar().handingAdd * GetNowCar().currentLevel;

        handingInfo.Init(maxHandingValue, maxHandtemp);
        handingInfo.FreshInfo(nowHandtemp);


        // The upgrade option disappears once the car is fully upgraded.
        if (GetNowCar().currentLevel >= GetNowCar().maxLevel)
        {
            UITween.HideTween("Upgrade");
        }
        else
        {
            UITween.ShowTween("Upgrade");
        }
    }

    #region SDK Logic

    public void OnRealMoneyBuy()
    {
        SDKManager.Instance().BillItem(this, GetNowCar().payKey);
    }


    public void UPgradeCar()
    {
        if (GetNowCar().currentLevel < GetNowCar().maxLevel)
        {
            // The confirmation method is passed by name as a string, so renaming UPgradeCarYes
            // would break the dialog.
            InfoWindowsCtrl.AddInfo(this.gameObject, "Do you wanna upgrade this BUS?", "UPgradeCarYes", false);

        }
    }

    void UPgradeCarYes()
    {
        // Money is checked and deducted only after confirmation; if funds are short, a second
        // dialog offers the shop.
        if (Main.Sington().GetUserData().money >= cars[nowCar].upgradeMoney)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].upgradeMoney;
            GetNowCar().currentLevel++;
            FreashPage();
            MasterAudio.PlaySound("upgrade", 1);
        }
        else
        {
            InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop", false);

        }
    }

    public void OnFullUpdate()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        // A completed reward ad grants one level at no cost.
        GetNowCar().currentLevel++;
        FreashPage();

        MasterAudio.PlaySound("upgrade", 1);
    }

    public void OnFullyUpgrade()
    {
        if (GetNowCar().isunlcok)
        {
            SDKManager.Instance().BillItem(this, GetNowCar().fullyUpgradePurchaseID);
        }
    }

    public override void BuySucceeded()
    {
        // One purchase callback serves two products: for a locked car it is the unlock, and for an
        // unlocked car it is the full upgrade, which sets currentLevel to maxLevel. OnFullyUpgrade
        // bills only unlocked cars, which keeps the two cases apart.
        if (!GetNowCar().isunlcok)
        {
            GetNowCar().isunlcok = true;

            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
            MasterAudio.PlaySound("Buy", 1);
        }
        else
        {
            GetNowCar().currentLevel = GetNowCar().maxLevel;
            MasterAudio.PlaySound("upgrade", 1);
        }

        FreashPage();
    }

    #endregion


    public void BuyCar()
    {
        InfoWindowsCtrl.AddInfo(this.gameObject, "Do you wanna buy this BUS?", "BuyCarYes", false);

    }

    void BuyCarYes()
    {
        // Same pattern as upgrading: the price is checked after confirmation, and a shortfall
        // leads to the shop dialog.
        if (Main.Sington().GetUserData().money >= cars[nowCar].money)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].money;
            cars[nowCar].isunlcok = true;
            FreashPage();
            MasterAudio.PlaySound("Buy", 1);
        }
        else
        {
            InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop", false);

        }
    }

    void GoShop()
    {
        ChangeScene.StartChange("Shop", 2f);
    }

    public void OnLeft()
    {
        // Clamped at 0, so pressing left on the first car only refreshes the page.
        nowCar--;
        if (nowCar < 0)
        {
            nowCar = 0;
        }
        FreashPage();
    }

    public void OnRight()
    {
        nowCar++;
        // At the last car the index steps back, so it stays within cars.
        if (nowCar == cars.Count)
        {
            nowCar--;
        }

        FreashPage();
    }

    /// <summary>
    /// Each tab method shows its own banner, hides the other two, and brightens its button while
    /// greying the others to half intensity; GameObject.Find requires buttons with those exact
    /// names in the scene.
    /// </summary>
    public void UpgradeClick()
    {
        UITween.ShowTween("UpgradeBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("PaintBanner");

        GameObject.Find("UpgradeButton").GetComponent<Image>().color = Color.white;
        GameObject.Find("WheelButton").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
        GameObject.Find("PaintButton").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
    }



    public void PaintClick()
    {
        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("UpgradeBanner");
        GameObject.Find("PaintButton").GetComponent<Image>().color = Color.white;
        GameObject.Find("WheelButton").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
        GameObject.Find("UpgradeButton").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
    }

    public void WheelClick()
    {
        UITween.HideTween("UpgradeBanner");
        UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        GameObject.Find("WheelButton").GetComponent<Image>().color = Color.white;
        GameObject.Find("PaintButton").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
        GameObject.Find("UpgradeButton").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
    }



    void Update()
    {
    }


}
