/*
 * Tests check the title bar and popup manager of the main scene, which is built after StartServer
 * in the constructor. Title bar clicks are simulated by passing named GameObjects to
 * TitleView.OnClick, and the popup each click opens is read from the top of popupStack. Popup
 * contents are checked through labels, sprites and active states at fixed child paths. Answer
 * records each callback as "ok:caller", so the order in which popups close can be asserted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Jobs 13 and 14: the title bar and the popups.</summary>
public class TitleBarAndPopupTests : GameTest
{
    readonly MainScene main;
    /// <summary>
    /// Filled by Answer in callback order and compared as a whole in the close-order test.
    /// </summary>
    readonly List<string> answers = new List<string>();

    public TitleBarAndPopupTests()
    {
        StartServer();
        main = MainScene.Build();
    }

    /// <summary>
    /// Each helper finds a child by slash-separated path under the popup; a wrong path makes
    /// FindChild return null and the access throw.
    /// </summary>
    static string Text(GameObject popup, string path) { return popup.transform.FindChild(path).GetComponent<UILabel>().text; }
    static string Sprite(GameObject popup, string path) { return popup.transform.FindChild(path).GetComponent<UISprite>().spriteName; }
    static bool Shown(GameObject popup, string path) { return popup.transform.FindChild(path).gameObject.activeSelf; }

    /// <summary>
    /// A bool formats as True or False, so a callback with false from "caller2" is recorded as
    /// "False:caller2".
    /// </summary>
    void Answer(bool ok, object caller) { answers.Add(ok + ":" + caller); }

    [Fact]
    public void TitleBarShowsGoldAndLaysOutItsButtons()
    {
        // The gold label updates only when viewGoldUI is called.
        Prefs.setPrefsGold(1234);
        main.TitleView.viewGoldUI();
        Assert.Equal("1234", main.TitleView.goldTxt.text);

        // Changing the first, second and fourth flags between the two calls shows the option
        // button, hides back and moves gold from x 230 to 160.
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
    public void EachTitleBarButtonOpensItsPopupOrAdAndBackRaisesTheFlags()
    {
        // Runs to the splash before clicking, unlike the other tests in this class.
        RunToSplash();

        // Each button name opens its own popup, which is checked as the top of the stack.
        main.TitleView.OnClick(new GameObject("event"));
        Assert.Same(main.Popup.GoldEvent, main.Popup.popupStack.Peek());
        main.TitleView.OnClick(new GameObject("cupon"));
        Assert.Same(main.Popup.Coupon, main.Popup.popupStack.Peek());
        main.TitleView.OnClick(new GameObject("kakao"));
        Assert.Same(main.Popup.KakaoYellow, main.Popup.popupStack.Peek());
        main.TitleView.OnClick(new GameObject("option"));
        Assert.Same(main.Popup.Option, main.Popup.popupStack.Peek());
        main.TitleView.OnClick(new GameObject("Gold"));
        Assert.Same(main.Popup.BuyGold, main.Popup.popupStack.Peek());
        Assert.Equal("X 10000", main.Popup.BuyGold.transform.FindChild("boxGroup/item_0/Label").GetComponent<UILabel>().text);
        // After one frame, exactly one gold in-app component exists under the popup root.
        EngineHost.Frame();
        Assert.Single(main.TitleView.m_PopupRoot.GetComponentsInChildren<Popup_PremiumInApp_Gold>(true));

        // free3 opens the offerwall through the plugin, which is recorded in its Calls list, and
        // free1 adds 200 gold (200 to 400).
        main.TitleView.OnClick(new GameObject("free3"));
        Assert.Contains("Adpopcorn.openOfferwall()", IgaworksUnityAOS.IgaworksUnityPluginAOS.Calls);
        main.TitleView.OnClick(new GameObject("free2"));
        Assert.Equal(200, Prefs.getPrefsGold());
        main.TitleView.OnClick(new GameObject("free1"));
        Assert.Equal(400, Prefs.getPrefsGold());

        // back sets both back-pressed flags on the scene manager.
        main.TitleView.OnClick(new GameObject("back"));
        Assert.True(Scenes.mBackPressed && Scenes.mAlbumBackPressed);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ChannelRewardIsPaidOnceOnTheResumeAfterTheLink()
    {
        EngineHost.Frame();
        main.TitleView.OnClick(new GameObject("kakao"));
        // Answering yes on the channel popup opens the channel link.
        main.Popup.OnClick(new GameObject("yes"));
        Assert.Contains("https://channel.example/@gamestudio", Application.OpenedUrls);

        // The app resumes twice, half a second apart, yet the reward is paid once as 300 gold, the
        // flag is saved and the channel button is hidden.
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
        // A true fifth argument gives the two-button layout, and leaving it out gives the
        // one-button layout.
        main.Popup.OpenPopUP("Notice", "two buttons", null, null, true);
        Assert.Equal("two buttons", Text(notice, "boxGroup/comment"));
        Assert.True(Shown(notice, "boxGroup/btnGroup/two") && !Shown(notice, "boxGroup/btnGroup/one"));
        main.Popup.OpenPopUP("Notice", "one button");
        Assert.True(Shown(notice, "boxGroup/btnGroup/one") && !Shown(notice, "boxGroup/btnGroup/two"));

        GameObject buyLook = main.Popup.BuyLook;
        // setNo 2 with itemNo 3 reads GIRL_ITEM_SPRITE_NAME[1][2], so both arguments are
        // one-based, and the set marker stays hidden.
        main.Popup.OpenPopUP("BuyLook", null, null, new Hashtable { { "setNo", 2 }, { "itemNo", 3 } });
        Assert.False(Shown(buyLook, "boxGroup/itemBox/set"));
        Assert.Equal(MonoSingleton<ImgDatas>.Instance.GIRL_ITEM_SPRITE_NAME[1][2], Sprite(buyLook, "boxGroup/itemBox/item"));
        Assert.Equal("(魅力度 +30)", Text(buyLook, "boxGroup/itemBox/charm"));
        Assert.Equal("6000", Text(buyLook, "boxGroup/itemBox/price/txt"));
        // setNo 4 with itemNo 6 is shown as a whole set: set marker, popup_set_4 sprite, set name
        // and a price of 24000.
        main.Popup.OpenPopUP("BuyLook", null, null, new Hashtable { { "setNo", 4 }, { "itemNo", 6 } });
        Assert.True(Shown(buyLook, "boxGroup/itemBox/set"));
        Assert.Equal("popup_set_4", Sprite(buyLook, "boxGroup/itemBox/item"));
        Assert.Equal(Localization.Get("GIRL_SET_ITEM_NAME_4"), Text(buyLook, "boxGroup/itemBox/name"));
        Assert.Equal("24000", Text(buyLook, "boxGroup/itemBox/price/txt"));

        GameObject answer = main.Popup.BuyManItemAnswer;
        main.Popup.OpenPopUP("BuyManItemAnswer", null, null, new Hashtable { { "manNo", 2 } });
        Assert.Equal("profile_2", Sprite(answer, "boxGroup/answerItemBox/item"));
        Assert.Equal("九条　奏 解答用紙", Text(answer, "boxGroup/answerItemBox/name"));
        Assert.Equal("3000", Text(answer, "boxGroup/answerItemBox/price/txt"));

        GameObject look = main.Popup.BuyManItemLook;
        // manNo 5 with itemNo 1 shows sprite b5_item_2 and format 1 with look name 2 and item 2,
        // one above itemNo. itemNo 2 for man 1 switches to format 2 with look name 3.
        main.Popup.OpenPopUP("BuyManItemLook", null, null, new Hashtable { { "manNo", 5 }, { "itemNo", 1 } });
        Assert.Equal("b5_item_2", Sprite(look, "boxGroup/lookItemBox/item"));
        Assert.Equal(string.Format(Localization.Get("MAN_ITEM_POPUP_1"), "宮島　遼", Localization.Get("MAN_LOOK_NAME_2"), Localization.Get("MAN_ITEM_2")), Text(look, "boxGroup/lookItemBox/name"));
        main.Popup.OpenPopUP("BuyManItemLook", null, null, new Hashtable { { "manNo", 1 }, { "itemNo", 2 } });
        Assert.Equal(string.Format(Localization.Get("MAN_ITEM_POPUP_2"), "倉持　瑛太", Localization.Get("MAN_LOOK_NAME_3")), Text(look, "boxGroup/lookItemBox/name"));
        Assert.Equal("4000", Text(look, "boxGroup/lookItemBox/price/txt"));

        GameObject select = main.Popup.EpisodeSelect;
        // Here a bare int argument is the man number.
        main.Popup.OpenPopUP("EpisodeSelect", null, null, 6);
        Assert.Equal("profile_6", Sprite(select, "boxGroup/profile"));
        Assert.Equal(string.Format(Localization.Get("DATE_SELECT-BOY"), "桜井　光太郎"), Text(select, "boxGroup/comment1"));

        GameObject nextPrev = main.Popup.DateMarbleNextPrev;
        // For DateMarbleNextPrev the int picks the button: 1 shows prev and 2 shows next.
        main.Popup.OpenPopUP("DateMarbleNextPrev", "move back?", null, 1);
        Assert.True(Shown(nextPrev, "boxGroup/prev") && !Shown(nextPrev, "boxGroup/next"));
        Assert.Equal("move back?", Text(nextPrev, "boxGroup/comment"));
        main.Popup.OpenPopUP("DateMarbleNextPrev", "move on?", null, 2);
        Assert.True(Shown(nextPrev, "boxGroup/next") && !Shown(nextPrev, "boxGroup/prev"));

        GameObject start = main.Popup.FestivalStart;
        main.Popup.OpenPopUP("FestivalStart", "the festival begins");
        Assert.Equal("the festival begins", Text(start, "boxGroup/comment"));

        GameObject reward = main.Popup.FestivalReward;
        // For FestivalReward the int is the rank: 1 shows the look item box, while 2 and 3 show
        // gold of 300 and 200.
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
        // The starting depth is counted because the stack may already hold popups from setup.
        int depth = main.Popup.popupStack.Count;
        main.Popup.OpenPopUP("Notice", "first", Answer, "caller1");
        main.Popup.OpenPopUP("Attend", null, Answer, "caller2");
        // An unknown name pushes nothing, so the depth rises by two, not three, and caller3 never
        // appears in the answers.
        main.Popup.OpenPopUP("Unknown", "nothing", Answer, "caller3");
        Assert.Equal(depth + 2, main.Popup.popupStack.Count);

        // close on the top popup calls back false with caller2, then yes on Notice calls back true
        // with caller1, which returns the stack to its starting depth.
        main.Popup.OnClick(new GameObject("close"));
        Assert.False(main.Popup.Attend.activeSelf);
        Assert.True(main.Popup.Notice.activeSelf);
        main.Popup.OnClick(new GameObject("yes"));
        Assert.False(main.Popup.Notice.activeSelf);

        Assert.Equal(new[] { "False:caller2", "True:caller1" }, answers);
        Assert.Equal(depth, main.Popup.popupStack.Count);
    }
}
