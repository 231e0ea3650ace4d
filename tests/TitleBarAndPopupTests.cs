using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Jobs 13 and 14: the title bar and the popups.</summary>
public class TitleBarAndPopupTests : GameTest
{
    readonly MainScene main;
    readonly List<string> answers = new List<string>();

    public TitleBarAndPopupTests() { main = MainScene.Build(); }

    GameObject Add(string name, params string[] children)
    {
        GameObject popup = MainScene.AddPopup(main.Popup.gameObject, name, children);
        typeof(Popup).GetField(name).SetValue(main.Popup, popup);
        return popup;
    }

    static string Text(GameObject popup, string path) { return popup.transform.FindChild(path).GetComponent<UILabel>().text; }
    static string Sprite(GameObject popup, string path) { return popup.transform.FindChild(path).GetComponent<UISprite>().spriteName; }
    static bool Shown(GameObject popup, string path) { return popup.transform.FindChild(path).gameObject.activeSelf; }

    void Answer(bool ok, object caller) { answers.Add(ok + ":" + caller); }

    [Fact]
    public void TitleBarShowsGoldAndLaysOutItsButtons()
    {
        Prefs.setPrefsGold(1234);
        main.TitleView.viewGoldUI();
        Assert.Equal("1234", main.TitleView.goldTxt.text);

        main.TitleView.setViewObject(true, true, true, false, true);
        Assert.False(main.TitleView.gObjOption.activeSelf);
        Assert.Equal(230f, main.TitleView.gObjGold.transform.localPosition.x);
        Assert.True(main.TitleView.gObjFree.activeSelf);

        main.TitleView.setViewObject(false, false, true, true, true);
        Assert.True(main.TitleView.gObjOption.activeSelf);
        Assert.Equal(160f, main.TitleView.gObjGold.transform.localPosition.x);
        Assert.False(main.TitleView.gObjBack.activeSelf);
    }

    [Fact]
    public void EachTitleBarButtonOpensItsPopupAndBackRaisesTheFlags()
    {
        foreach (string name in new[] { "GoldEvent", "Coupon", "Option", "BuyGold" }) Add(name);
        GameObject holder = new GameObject("prefabs");
        holder.SetActive(false);
        GameObject prefab = MainScene.Child(holder, "PremiumGold", typeof(Popup_PremiumInApp_Gold));
        prefab.GetComponent<Popup_PremiumInApp_Gold>().m_NotShowCheckBox = MainScene.Child(prefab, "notShow");
        main.TitleView.m_PremiumGold = prefab.GetComponent<Popup_PremiumInApp_Gold>();
        EngineHost.Frame();

        main.TitleView.OnClick(new GameObject("event"));
        Assert.Same(main.Popup.GoldEvent, main.Popup.popupStack.Peek());
        main.TitleView.OnClick(new GameObject("cupon"));
        Assert.Same(main.Popup.Coupon, main.Popup.popupStack.Peek());
        main.TitleView.OnClick(new GameObject("option"));
        Assert.Same(main.Popup.Option, main.Popup.popupStack.Peek());
        main.TitleView.OnClick(new GameObject("Gold"));
        Assert.Same(main.Popup.BuyGold, main.Popup.popupStack.Peek());
        EngineHost.Frame();
        Assert.Empty(main.TitleView.m_PopupRoot.GetComponentsInChildren<Popup_PremiumInApp_Gold>(true));

        main.TitleView.OnClick(new GameObject("free3"));
        Assert.Contains("Adpopcorn.openOfferwall()", IgaworksUnityAOS.IgaworksUnityPluginAOS.Calls);
        StartMain.serverTime = "2026-12-14 10:00:00";
        main.TitleView.OnClick(new GameObject("free2"));
        Assert.Equal(200, Prefs.getPrefsGold());
        main.TitleView.OnClick(new GameObject("free1"));
        Assert.Equal(400, Prefs.getPrefsGold());

        Scenes.mIsLoading = true;
        main.TitleView.OnClick(new GameObject("back"));
        Assert.False(Scenes.mBackPressed);
        Scenes.mIsLoading = false;
        main.TitleView.OnClick(new GameObject("back"));
        Assert.True(Scenes.mBackPressed && Scenes.mAlbumBackPressed);
    }

    [Fact]
    public void ChannelRewardIsPaidOnceOnTheResumeAfterTheLink()
    {
        Add("KakaoYellow");
        EngineHost.Frame();
        main.TitleView.OnClick(new GameObject("kakao"));
        main.Popup.OnClick(new GameObject("yes"));
        Assert.Contains("https://channel.example/@gamestudio", Application.OpenedUrls);

        EngineHost.Pause(true);
        EngineHost.Pause(false);
        EngineHost.RunFor(0.5f);
        EngineHost.Pause(true);
        EngineHost.Pause(false);
        EngineHost.RunFor(0.5f);

        Assert.Equal(300, Prefs.getPrefsGold());
        Assert.True(Prefs.getPrefsBoolean(Prefs.KAKAO_YELLOW_KEY));
        Assert.False(main.TitleView.gObjEvent.transform.FindChild("kakao").gameObject.activeSelf);
    }

    [Fact]
    public void EachNamedPopupIsFilledFromItsArguments()
    {
        GameObject notice = main.Popup.Notice;
        main.Popup.OpenPopUP("Notice", "two buttons", null, null, true);
        Assert.Equal("two buttons", Text(notice, "boxGroup/comment"));
        Assert.True(Shown(notice, "boxGroup/btnGroup/two") && !Shown(notice, "boxGroup/btnGroup/one"));
        main.Popup.OpenPopUP("Notice", "one button");
        Assert.True(Shown(notice, "boxGroup/btnGroup/one") && !Shown(notice, "boxGroup/btnGroup/two"));

        GameObject buyLook = Add("BuyLook", "boxGroup/itemBox/set", "boxGroup/itemBox/item:UISprite", "boxGroup/itemBox/name:UILabel", "boxGroup/itemBox/charm:UILabel", "boxGroup/itemBox/price/txt:UILabel");
        main.Popup.OpenPopUP("BuyLook", null, null, new Hashtable { { "setNo", 2 }, { "itemNo", 3 } });
        Assert.False(Shown(buyLook, "boxGroup/itemBox/set"));
        Assert.Equal(MonoSingleton<ImgDatas>.Instance.GIRL_ITEM_SPRITE_NAME[1][2], Sprite(buyLook, "boxGroup/itemBox/item"));
        Assert.Equal("(魅力度 +30)", Text(buyLook, "boxGroup/itemBox/charm"));
        Assert.Equal("6000", Text(buyLook, "boxGroup/itemBox/price/txt"));
        main.Popup.OpenPopUP("BuyLook", null, null, new Hashtable { { "setNo", 4 }, { "itemNo", 6 } });
        Assert.True(Shown(buyLook, "boxGroup/itemBox/set"));
        Assert.Equal("popup_set_4", Sprite(buyLook, "boxGroup/itemBox/item"));
        Assert.Equal(Localization.Get("GIRL_SET_ITEM_NAME_4"), Text(buyLook, "boxGroup/itemBox/name"));
        Assert.Equal("24000", Text(buyLook, "boxGroup/itemBox/price/txt"));

        GameObject answer = Add("BuyManItemAnswer", "boxGroup/answerItemBox/item:UISprite", "boxGroup/answerItemBox/name:UILabel", "boxGroup/answerItemBox/price/txt:UILabel");
        main.Popup.OpenPopUP("BuyManItemAnswer", null, null, new Hashtable { { "manNo", 2 } });
        Assert.Equal("profile_2", Sprite(answer, "boxGroup/answerItemBox/item"));
        Assert.Equal("九条　奏 解答用紙", Text(answer, "boxGroup/answerItemBox/name"));
        Assert.Equal("3000", Text(answer, "boxGroup/answerItemBox/price/txt"));

        GameObject look = Add("BuyManItemLook", "boxGroup/lookItemBox/item:UISprite", "boxGroup/lookItemBox/name:UILabel", "boxGroup/lookItemBox/price/txt:UILabel");
        main.Popup.OpenPopUP("BuyManItemLook", null, null, new Hashtable { { "manNo", 5 }, { "itemNo", 1 } });
        Assert.Equal("b5_item_2", Sprite(look, "boxGroup/lookItemBox/item"));
        Assert.Equal(string.Format(Localization.Get("MAN_ITEM_POPUP_1"), "宮島　遼", Localization.Get("MAN_LOOK_NAME_2"), Localization.Get("MAN_ITEM_2")), Text(look, "boxGroup/lookItemBox/name"));
        main.Popup.OpenPopUP("BuyManItemLook", null, null, new Hashtable { { "manNo", 1 }, { "itemNo", 2 } });
        Assert.Equal(string.Format(Localization.Get("MAN_ITEM_POPUP_2"), "倉持　瑛太", Localization.Get("MAN_LOOK_NAME_3")), Text(look, "boxGroup/lookItemBox/name"));
        Assert.Equal("4000", Text(look, "boxGroup/lookItemBox/price/txt"));

        GameObject select = Add("EpisodeSelect", "boxGroup/profile:UISprite", "boxGroup/comment1:UILabel");
        main.Popup.OpenPopUP("EpisodeSelect", null, null, 6);
        Assert.Equal("profile_6", Sprite(select, "boxGroup/profile"));
        Assert.Equal(string.Format(Localization.Get("DATE_SELECT-BOY"), "桜井　光太郎"), Text(select, "boxGroup/comment1"));

        GameObject nextPrev = Add("DateMarbleNextPrev", "boxGroup/next", "boxGroup/prev", "boxGroup/comment:UILabel");
        main.Popup.OpenPopUP("DateMarbleNextPrev", "move back?", null, 1);
        Assert.True(Shown(nextPrev, "boxGroup/prev") && !Shown(nextPrev, "boxGroup/next"));
        Assert.Equal("move back?", Text(nextPrev, "boxGroup/comment"));
        main.Popup.OpenPopUP("DateMarbleNextPrev", "move on?", null, 2);
        Assert.True(Shown(nextPrev, "boxGroup/next") && !Shown(nextPrev, "boxGroup/prev"));

        GameObject start = Add("FestivalStart", "boxGroup/comment:UILabel");
        main.Popup.OpenPopUP("FestivalStart", "the festival begins");
        Assert.Equal("the festival begins", Text(start, "boxGroup/comment"));

        GameObject reward = Add("FestivalReward", "boxGroup/lookItemBox", "boxGroup/goldItemBox/name:UILabel", "boxGroup/comment:UILabel");
        main.Popup.OpenPopUP("FestivalReward", "grand prix", null, 1);
        Assert.True(Shown(reward, "boxGroup/lookItemBox") && !Shown(reward, "boxGroup/goldItemBox"));
        main.Popup.OpenPopUP("FestivalReward", "third", null, 3);
        Assert.True(Shown(reward, "boxGroup/goldItemBox") && !Shown(reward, "boxGroup/lookItemBox"));
        Assert.Equal("200 ゴールド", Text(reward, "boxGroup/goldItemBox/name"));
        main.Popup.OpenPopUP("FestivalReward", "second", null, 2);
        Assert.Equal("300 ゴールド", Text(reward, "boxGroup/goldItemBox/name"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PopupsCloseLastFirstWithTheirCallbackAndCaller()
    {
        Add("Attend");
        int depth = main.Popup.popupStack.Count;
        main.Popup.OpenPopUP("Notice", "first", Answer, "caller1");
        main.Popup.OpenPopUP("Attend", null, Answer, "caller2");
        main.Popup.OpenPopUP("Unknown", "nothing", Answer, "caller3");
        Assert.Equal(depth + 2, main.Popup.popupStack.Count);

        main.Popup.OnClick(new GameObject("close"));
        Assert.False(main.Popup.Attend.activeSelf);
        Assert.True(main.Popup.Notice.activeSelf);
        main.Popup.OnClick(new GameObject("yes"));
        Assert.False(main.Popup.Notice.activeSelf);

        Assert.Equal(new[] { "False:caller2", "True:caller1" }, answers);
        Assert.Equal(depth, main.Popup.popupStack.Count);
    }
}
