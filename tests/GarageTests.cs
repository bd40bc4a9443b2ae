/*
 * Checks the garage, its shop paths and the coin display. Each test opens the garage with a set
 * sum of money through the Garage helper, then calls the same handlers the buttons would. It then
 * checks texts, bar fills, unlock and level flags, and the money in Main's user data. Purchases
 * ask through InfoWindowsCtrl, so a handler call is followed by info.Yes or info.No to answer the
 * dialog. Each read of Scene after a change comes after a wait of about 2 seconds.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class GarageTests
{
    static Garage Garage(int money = 0)
    {
        // Money is set after the scene loads, so it replaces whatever the load left; the default
        // is 0.
        Load("Garage");
        Main.Sington().GetUserData().money = money;
        return Find<Garage>();
    }

    [Fact]
    public void BrowsingStaysInRangeShowsTheDataAndLocksTheCameraOnALockedBus()
    {
        Garage garage = Garage();
        CameraTouchCtrl camera = Find<CameraTouchCtrl>();
        // OnLeft on the first bus keeps nowCar at 0, so browsing does not wrap below the start.
        garage.OnLeft();
        Assert.Equal(0, garage.nowCar);
        Assert.Equal("City Bus", garage.motorNameText.text);
        Assert.Equal("200", garage.upgradeNeedMoney.text);
        Assert.Equal(0.6f, garage.speedInfo.targetFill, 3);
        Assert.Equal(0.4f, garage.handingInfo.targetFill, 3);
        // A TX axis of 100 held for half a second must turn the camera more than 5 degrees while
        // the shown bus is unlocked.
        ETCInput.SetAxis("TX", 100);
        Wait(0.5f);
        Assert.True(camera.transform.eulerAngles.y > 5);
        ETCInput.SetAxis("TX", 0);

        // Two OnRight calls end at index 1, so browsing also stops at the last bus. That bus is
        // locked, so the lock sign shows and the camera returns to 0 degrees of yaw and stays
        // locked.
        garage.OnRight();
        garage.OnRight();
        Wait(1);
        Assert.Equal(1, garage.nowCar);
        Assert.Equal("Party Bus", garage.motorNameText.text);
        Assert.Equal("400", garage.carNeedMoney.text);
        Assert.Equal("$1.99", garage.CarNeedRealMoneyText.text);
        Assert.True(Shown("CarLock"));
        Assert.False(camera.isunlock);
        Assert.Equal(0, camera.transform.eulerAngles.y, 1);
        garage.OnLeft();
        Wait(1);
        Assert.True(camera.isunlock);
        Assert.False(Shown("CarLock"));
    }

    [Fact]
    public void BuyingPaysThePriceOrOffersTheShop()
    {
        Garage garage = Garage(500);
        InfoWindowsCtrl info = Find<InfoWindowsCtrl>();
        // With 500 in hand and the second bus costing 400, Yes unlocks it and leaves 100.
        garage.OnRight();
        garage.BuyCar();
        Assert.Equal("Do you wanna buy this BUS?", info.messageText.text);
        info.Yes();
        Assert.True(garage.GetNowCar().isunlcok);
        Assert.Equal(100, Main.Sington().GetUserData().money);

        // Relocking the bus and buying again with only 100 must fail. The dialog then offers the
        // shop, and a second Yes leads to the Shop scene.
        garage.GetNowCar().isunlcok = false;
        garage.BuyCar();
        info.Yes();
        Assert.False(garage.GetNowCar().isunlcok);
        Assert.StartsWith("Not enough cash!", info.messageText.text);
        Assert.True(info.window.activeSelf);
        info.Yes();
        Wait(2.1f);
        Assert.Equal("Shop", Scene);
    }

    [Fact]
    public void UpgradingPaysMovesTheBarsAndStopsAtTheTop()
    {
        Garage garage = Garage(250);
        InfoWindowsCtrl info = Find<InfoWindowsCtrl>();
        // Upgrading from 250 costs 200: the bus reaches level 1 with 50 left, and the speed bar
        // goes from 0.6 to 0.65. A second try with 50 fails and keeps level 1.
        garage.UPgradeCar();
        info.Yes();
        Assert.Equal(1, garage.GetNowCar().currentLevel);
        Assert.Equal(50, Main.Sington().GetUserData().money);
        Assert.Equal(0.65f, garage.speedInfo.targetFill, 3);
        garage.UPgradeCar();
        info.Yes();
        Assert.Equal(1, garage.GetNowCar().currentLevel);
        Assert.StartsWith("Not enough cash!", info.messageText.text);
        info.No();

        Main.Sington().GetUserData().money = 1000;
        // From level 2 one more upgrade reaches 3, the top. The upgrade panel then hides, and a
        // further UPgradeCar opens no dialog.
        garage.GetNowCar().currentLevel = 2;
        garage.UPgradeCar();
        info.Yes();
        Wait(1);
        Assert.Equal(3, garage.GetNowCar().currentLevel);
        Assert.False(Shown("Upgrade"));
        garage.UPgradeCar();
        Assert.False(info.window.activeSelf);
    }

    [Fact]
    public void PaintAndWheelButtonsChangeTheShownBusAndTabsAreColoured()
    {
        Garage garage = Garage();
        Wait(0.1f);
        ItemBuyButton[] buttons = Object.FindObjectsOfType<ItemBuyButton>();
        // The test relies on the buttons coming back in this order, two paints then two wheels, so
        // index 1 is Red and index 3 is Chrome.
        Assert.Equal(new[] { "Yellow", "Red", "Steel", "Chrome" }, System.Array.ConvertAll(buttons, b => b.data));
        buttons[1].OnClick();
        buttons[3].OnClick();
        Assert.Equal("Red", garage.GetNowCar().nowpaint);
        Assert.Equal("Chrome", garage.GetNowCar().nowwheel);
        Transform shown = garage.carShows[0].transform;
        // The shown bus keeps one child per paint under Paints and one per wheel under Wheels, and
        // only the chosen ones are active.
        Assert.True(shown.FindChild("Paints").FindChild("Red").gameObject.activeSelf);
        Assert.False(shown.FindChild("Paints").FindChild("Yellow").gameObject.activeSelf);
        Assert.True(shown.FindChild("Wheels").FindChild("Chrome").gameObject.activeSelf);

        // The selected tab turns white and the other tabs are dimmed to a red of 0.5.
        garage.WheelClick();
        Assert.Equal(Color.white, GameObject.Find("WheelButton").GetComponent<Image>().color);
        Assert.Equal(0.5f, GameObject.Find("PaintButton").GetComponent<Image>().color.r);
        garage.UpgradeClick();
        Assert.Equal(Color.white, GameObject.Find("UpgradeButton").GetComponent<Image>().color);
        garage.PaintClick();
        Assert.Equal(Color.white, GameObject.Find("PaintButton").GetComponent<Image>().color);
        Assert.Equal(0.5f, GameObject.Find("UpgradeButton").GetComponent<Image>().color.r);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PaidAndAdPathsGrantOnlyWhatIsPaidOrWatched(bool paid)
    {
        Garage garage = Garage();
        // paid sets both SDK switches together, billing success and reward ad readiness. With
        // false nothing may be granted: no level, the video deal button stays at scale 0, no
        // unlock and no money.
        SDKManager.Instance().billingPaysForTest = paid;
        SDKManager.Instance().rewardAdReadyForTest = paid;
        garage.OnFullUpdate();
        Wait(0.1f);
        Assert.Equal(paid ? 1 : 0, garage.GetNowCar().currentLevel);
        Assert.Equal(paid ? Vector3.one : Vector3.zero, Find<ButtonVideoLoadDeal>().transform.localScale);
        // OnFullyUpgrade takes the bus from level 1 to the top level, 3.
        garage.OnFullyUpgrade();
        Assert.Equal(paid ? 3 : 0, garage.GetNowCar().currentLevel);
        garage.OnRight();
        // The next bus is bought with real money, and its level starts at 0.
        garage.OnRealMoneyBuy();
        Assert.Equal(paid, garage.GetNowCar().isunlcok);
        Assert.Equal(0, garage.GetNowCar().currentLevel);
        Open("Shop");
        Find<BuyCashButton>().ClickBuy();
        Assert.Equal(paid ? 1000 : 0, Main.Sington().GetUserData().money);
    }

    [Fact]
    public void GarageExitsDailyBonusAndShake()
    {
        Garage garage = Garage();
        Assert.True(garage.daily.activeSelf);
        // The daily bonus adds 500 to the starting 0 and hides itself; opening the garage again
        // must not show it.
        garage.daily.GetComponent<DailyBonusCtrl>().OnGetBonus();
        Assert.Equal(500, Main.Sington().GetUserData().money);
        Assert.False(garage.daily.activeSelf);
        // Shake toggles: the first call shows Shake after 1 second, and the second hides it at
        // once.
        Find<BuYcarShakeButton>().Shake();
        Wait(1);
        Assert.True(Shown("Shake"));
        Find<BuYcarShakeButton>().Shake();
        Assert.False(Shown("Shake"));
        garage.OnBack();
        Wait(2.1f);
        Assert.Equal("Cover", Scene);

        Open("Garage");
        Assert.False(Find<Garage>().daily.activeSelf);
        // Playing after OnRight stores the second bus, Bus2, as the current car and leads to
        // LevelSelect.
        Find<Garage>().OnRight();
        Find<Garage>().Play();
        Wait(2.1f);
        Assert.Equal("LevelSelect", Scene);
        Assert.Equal("Bus2", Main.Sington().GetUserData().nowcar);
    }

    [Fact]
    public void CoinsShowTheMoneyAndTheShopDisablesItsAddButton()
    {
        Garage(1234567);
        Coins coins = Find<Coins>();
        Wait(0.1f);
        // The money is shown with commas between groups of three digits.
        Assert.Equal("1,234,567", coins.text.text);
        Assert.True(coins.addButton.enabled);
        coins.OnShop();
        Wait(2.1f);
        Assert.Equal("Shop", Scene);
        // In the Shop scene the coins' add button is disabled and shows the coins_disabled sprite,
        // while the buy button shows $0.99 for 1000.
        Assert.False(Find<Coins>().addButton.enabled);
        Assert.Equal("coins_disabled", Find<Coins>().bg.sprite.name);
        BuyCashButton button = Find<BuyCashButton>();
        Assert.Equal("$0.99", button.priceText.text);
        Assert.Equal("1000", button.addText.text);
    }

    [Theory]
    [InlineData("1234.56", "1,234.56")]
    [InlineData("999", "999")]
    public void SeparatedNumbers(string number, string expected)
    {
        // The integer part is grouped by threes and any fraction is kept as it is; numbers of
        // three digits or fewer are unchanged.
        Assert.Equal(expected, Coins.ToSeparatedNumber(number));
    }
}
