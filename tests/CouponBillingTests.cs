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
        GameObject popups = main.Popup.gameObject;
        main.Popup.Coupon = MainScene.AddPopup(popups, "Coupon", "boxGroup/input:UIInput");
        main.Popup.Coupon.AddComponent<Coupon_Event>().uInput = main.Popup.Coupon.transform.FindChild("boxGroup/input").GetComponent<UIInput>();
        main.Popup.CouponReward = MainScene.AddPopup(popups, "CouponReward");
        main.Popup.BuyGold = MainScene.AddPopup(popups, "BuyGold");
        BuyGold_Event buyGold = main.Popup.BuyGold.AddComponent<BuyGold_Event>();
        buyGold.m_HideObject = new GameObject[0];
        buyGold.gObjBillingItems = new GameObject[6];
        for (int i = 0; i < 6; i++)
            buyGold.gObjBillingItems[i] = MainScene.Child(main.Popup.BuyGold, "boxGroup/item_" + i + "/Label", typeof(UILabel)).transform.parent.gameObject;
        foreach (GameObject item in buyGold.gObjBillingItems) MainScene.Child(item, "price/Label", typeof(UILabel));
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
        Assert.Equal("X 110000", buyGold.gObjBillingItems[3].transform.FindChild("Label").GetComponent<UILabel>().text);
        Assert.Equal("1,200", buyGold.gObjBillingItems[3].transform.FindChild("price/Label").GetComponent<UILabel>().text);

        Buy(1);
        Assert.Equal(Localization.Get("BILLING_FAIL"), NoticeText);
        Assert.Equal(0, Prefs.getPrefsGold());

        Prime31.GoogleIAB.MarkPaidForTest("gold_30000");
        Buy(1);
        Assert.Equal(33000, Prefs.getPrefsGold());
        Assert.Empty(Prime31.GoogleIAB.OwnedPurchases);

        Prime31.GoogleIAB.queryInventory(FenrivikBilling.InAppProducts);
        EngineHost.RunFor(0.5f);
        Assert.Equal(33000, Prefs.getPrefsGold());
        Assert.Equal("33000", main.TitleView.goldTxt.text);
    }

    Popup_PremiumInApp_Gold GoldPackPrefab()
    {
        GameObject holder = new GameObject("prefabs");
        holder.SetActive(false);
        GameObject prefab = MainScene.Child(holder, "PremiumGold", typeof(Popup_PremiumInApp_Gold));
        MainScene.Child(prefab, "notShow");
        Popup_PremiumInApp_Gold pack = prefab.GetComponent<Popup_PremiumInApp_Gold>();
        pack.m_NotShowCheckBox = prefab.transform.FindChild("notShow").gameObject;
        pack.m_PrefKey = "PremiumGold";
        typeof(ConditionPopup).GetField("isOneDayPop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(pack, true);
        return pack;
    }

    [Fact]
    public void TheGoldPackBoughtStopsOfferingItself()
    {
        main.TitleView.m_PremiumGold = GoldPackPrefab();
        StartMain.serverTime = "2026-12-14 10:00:00";
        Popup_PremiumInApp_Gold offer = main.TitleView.OpenPremiumGoldPackPop(true);
        EngineHost.Frame();
        Assert.True(offer.OpenPopUp(true));

        Prime31.GoogleIAB.MarkPaidForTest("package_2");
        offer.OnPurchase();
        EngineHost.RunFor(0.5f);

        Assert.True(offer == null);
        Assert.True(Prefs.getPrefsBoolean("BuyGoldPack"));
        Assert.Equal(30000, Prefs.getPrefsGold());
        Assert.False(main.TitleView.OpenPremiumGoldPackPop(false).OpenPopUp(false));
    }

    [Fact]
    public void NotTodayHidesAPackUntilTheNextServerDay()
    {
        main.TitleView.m_PremiumGold = GoldPackPrefab();
        StartMain.serverTime = "2026-12-14 23:59:00";
        Popup_PremiumInApp_Gold offer = main.TitleView.OpenPremiumGoldPackPop(false);

        offer.OnNotShowToday(true);
        Assert.False(offer.CheckOneDay());

        StartMain.serverTime = "2026-12-15 00:00:01";
        Assert.True(offer.CheckOneDay());
    }
}
