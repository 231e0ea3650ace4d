/*
 * Tests coupon redemption and gold and pack purchases through the billing plugin and the local
 * GameServer. The constructor starts the server before MainScene.Build, which also sets
 * GAME_SERVER_URL. It then runs half a second so the start-up requests can answer. Redeem and Buy
 * call the popups' click handlers the way their buttons would, and each is followed by a short run
 * for the server round trip.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Jobs 15 and 17: buying gold and packs through the billing stand-in and server, and coupons.</summary>
public class CouponBillingTests : GameTest
{
    readonly MainScene main;

    public CouponBillingTests()
    {
        StartServer();
        main = MainScene.Build();
        EngineHost.RunFor(0.5f);
    }

    string NoticeText { get { return main.Popup.Notice.transform.FindChild("boxGroup/comment").GetComponent<UILabel>().text; } }

    void Redeem(string code)
    {
        main.Popup.OpenPopUP("Coupon");
        EngineHost.RunFor(0.2f);
        Coupon_Event coupon = main.Popup.Coupon.GetComponent<Coupon_Event>();
        coupon.uInput.value = code;
        coupon.OnClick(new GameObject("yes"));
        EngineHost.RunFor(0.5f);
    }

    [Fact]
    public void AValidCodeIsRedeemedOnceAndAnEmptyOneRefused()
    {
        // The code is given in lower case yet matches the upper-case entry. The retry below with
        // the upper-case form is refused as already used, and the gold stays at 2000.
        Redeem("welcome2016");

        Assert.NotEqual(string.Empty, Prefs.getPrefsString(Prefs.COUPON_USER));
        Assert.Equal(2000, Prefs.getPrefsGold());
        Assert.True(Prefs.getPrefsBoolean(Prefs.MAN_ITEM + "_1_3"));
        Assert.False(main.Popup.Coupon.activeSelf);
        Assert.True(main.Popup.CouponReward.activeSelf);
        Assert.Equal("2000", main.TitleView.goldTxt.text);
        main.Popup.ClosePopUP(false);

        Redeem("WELCOME2016");
        Assert.True(main.Popup.Notice.activeSelf);
        Assert.Equal(Localization.Get("COUPON_USED"), NoticeText);
        Assert.Equal(2000, Prefs.getPrefsGold());
        main.Popup.ClosePopUP(false);

        Redeem(string.Empty);
        Assert.Contains("コードを入力してください", NoticeText);
        Assert.Empty(EngineHost.Exceptions);
    }

    void Buy(int product)
    {
        main.Popup.BuyGold.GetComponent<BuyGold_Event>().OnClick(new GameObject("buy_" + product));
        EngineHost.RunFor(0.5f);
    }

    [Fact]
    public void ProductsAreListedAndOnlyAPaidPurchaseAddsGoldOnce()
    {
        main.Popup.OpenPopUP("BuyGold");
        BuyGold_Event buyGold = main.Popup.BuyGold.GetComponent<BuyGold_Event>();
        // Item 3 shows the fourth product row: 110000 gold for a cost of 1200, written with a
        // group separator as 1,200.
        Assert.Equal("X 110000", buyGold.gObjBillingItems[3].transform.FindChild("Label").GetComponent<UILabel>().text);
        Assert.Equal("1,200", buyGold.gObjBillingItems[3].transform.FindChild("price/Label").GetComponent<UILabel>().text);

        // With no paid mark on the billing plugin, the purchase fails with the BILLING_FAIL notice
        // and adds no gold.
        Buy(1);
        Assert.Equal(Localization.Get("BILLING_FAIL"), NoticeText);
        Assert.Equal(0, Prefs.getPrefsGold());

        Prime31.GoogleIAB.MarkPaidForTest("gold_30000");
        // Button buy_1 is the second product, gold_30000. Its 30000 gold plus its 3000 bonus gives
        // 33000, and the purchase is consumed, so no owned purchase is left.
        Buy(1);
        Assert.Equal(33000, Prefs.getPrefsGold());
        Assert.Empty(Prime31.GoogleIAB.OwnedPurchases);

        // A new inventory query finds nothing left to grant, so the gold stays at 33000.
        Prime31.GoogleIAB.queryInventory(FenrivikBilling.InAppProducts);
        EngineHost.RunFor(0.5f);
        Assert.Equal(33000, Prefs.getPrefsGold());
        Assert.Equal("33000", main.TitleView.goldTxt.text);
    }

    [Fact]
    public void TheGoldPackBoughtStopsOfferingItself()
    {
        Popup_PremiumInApp_Gold offer = main.TitleView.OpenPremiumGoldPackPop(true);
        EngineHost.Frame();
        Assert.True(offer.OpenPopUp(true));

        Prime31.GoogleIAB.MarkPaidForTest("package_2");
        offer.OnPurchase();
        EngineHost.RunFor(0.5f);

        // The purchase removes the offer popup, so the reference compares equal to null.
        Assert.True(offer == null);
        Assert.True(Prefs.getPrefsBoolean("BuyGoldPack"));
        Assert.Equal(30000, Prefs.getPrefsGold());
        Assert.False(main.TitleView.OpenPremiumGoldPackPop(false).OpenPopUp(false));
    }

    [Fact]
    public void NotTodayHidesAPackUntilTheNextServerDay()
    {
        // At one minute before midnight on the server clock, not today hides the offer. One second
        // after midnight on the next day, it is offered again.
        ResumeAt(new DateTime(2026, 12, 14, 23, 59, 0));
        Popup_PremiumInApp_Gold offer = main.TitleView.OpenPremiumGoldPackPop(false);

        offer.OnNotShowToday(true);
        Assert.False(offer.CheckOneDay());

        ResumeAt(new DateTime(2026, 12, 15, 0, 0, 1));
        Assert.True(offer.CheckOneDay());
    }
}
