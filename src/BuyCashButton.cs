/*
 * In-app purchase button: ClickBuy hands this component and its key to SDKManager. The
 * BuySucceeded override adds AddCoin to the user's money and, for removeAd items, switches
 * interstitial ads off. FillInfo, run from the context menu, writes the amounts and the price into
 * the linked Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCashButton : SDKComponent
{

    public string key;
    public int AddCoin;
    public bool removeAd = false;

    public Text addText;


    public int tempAddCoin = 0;
    public Text tempAddCoinText;


    public float price = 0;
    public Text priceText;
    public Image icon;

    public Image hotImage;
    // Use this for initialization
    void Start()
    {

    }

    public void ClickBuy()
    {
        SDKManager.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;

        Debug.Log("BuyOK");

        if (removeAd)
        {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }
    }

    [ContextMenu("FillInfo")]
    public void FillInfo()
    {
        addText.text = AddCoin.ToString();
        if (tempAddCoinText != null)
        {
            tempAddCoinText.text = tempAddCoin.ToString();
        }
        // Formats the price with two decimals, e.g. 0.99 becomes "$0.99".
        priceText.text = "$" + price.ToString("f2");

    }
}
