/*
 * Tests gold event rewards and video ad rewards, and, in a second class, analytics calls and the
 * offerwall user id. RewardTests starts the server and boots to the splash so that a server time
 * is known. GoldEventPopup opens the event popup and runs a frame before its items are read. Done
 * counts an item as finished when its success mark is shown and its join button is hidden.
 * AnalyticsTests builds the main scene without a server and reads the calls the analytics plugin
 * records.
 */
using System;
using StandInServer;
using UnityEngine;
using Xunit;

/// <summary>Jobs 16 and 19: gold events and video ad rewards.</summary>
public class RewardTests : GameTest
{
    readonly MainScene main;

    public RewardTests()
    {
        StartServer();
        main = MainScene.Build();
        RunToSplash();
    }

    GoldEvent_Event GoldEventPopup()
    {
        main.Popup.OpenPopUP("GoldEvent");
        EngineHost.Frame();
        return main.Popup.GoldEvent.GetComponent<GoldEvent_Event>();
    }

    static bool Done(GoldEvent_Event gold, int n)
    {
        return gold.items[n - 1].transform.FindChild("success").gameObject.activeSelf && !gold.items[n - 1].transform.FindChild("join_" + n).gameObject.activeSelf;
    }

    [Fact]
    public void PageVisitsPayOnceEachOnTheNextResume()
    {
        GoldEvent_Event gold = GoldEventPopup();
        int toasts = com.become.library.BecomeAdLibrary.Toasts.Count;
        foreach (int n in new[] { 3, 4, 5 }) gold.OnClick(new GameObject("join_" + n));
        Assert.Equal(3, Application.OpenedUrls.Count);

        // The first resume pays for the three visits, 3 × 300 = 900 gold, with one toast each. The
        // extra resume without a pause must pay nothing more.
        EngineHost.Pause(true);
        EngineHost.Pause(false);
        EngineHost.RunFor(0.5f);
        EngineHost.Pause(false);
        EngineHost.RunFor(0.5f);

        Assert.Equal(900, Prefs.getPrefsGold());
        Assert.Equal("ゴールド 300を受け取りました.", com.become.library.BecomeAdLibrary.Toasts[^1]);
        Assert.Equal(toasts + 3, com.become.library.BecomeAdLibrary.Toasts.Count);
        foreach (int n in new[] { 3, 4, 5 })
        {
            Assert.True(Prefs.getPrefsBoolean(Prefs.GOLD_EVENT + "_" + n));
            Assert.True(Done(gold, n));
        }
        // Item 2 was never joined, so it stays unfinished.
        Assert.False(Done(gold, 2));
    }

    [Fact]
    public void TweetAuthenticatesFirstAndPaysOnce()
    {
        // Clears the private static auth flag, which outlives a single test, so the first tweet
        // must authenticate.
        SetStatic(typeof(GoldEvent_Event), "IsTwitterAuntifivated", false);
        GoldEvent_Event gold = GoldEventPopup();
        SPTwitter twitter = SA_Singleton<SPTwitter>.Instance;

        // The second click is refused, leaving one post and 300 gold in all.
        gold.OnClick(new GameObject("join_2"));
        gold.OnClick(new GameObject("join_2"));

        Assert.True(twitter.IsAuthed);
        Assert.Single(twitter.Posts);
        Assert.Equal(300, Prefs.getPrefsGold());
        Assert.True(gold.m_AlreadyShareObj.activeSelf);
        Assert.Equal(string.Format(Localization.Get("COMMON_GET-GOLD"), 300), main.Popup.Notice.transform.FindChild("boxGroup/comment").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheFacebookSharePaysOnceAndACancelledSharePaysNothing()
    {
        GoldEvent_Event gold = GoldEventPopup();
        Facebook.Unity.FB.AnswerCancelled = true;
        // A cancelled share pays nothing. The flag is reset in finally so the later clicks are
        // answered normally.
        try { gold.OnClick(new GameObject("join_1")); }
        finally { Facebook.Unity.FB.AnswerCancelled = false; }
        Assert.Equal(0, Prefs.getPrefsGold());
        Assert.False(Done(gold, 1));

        // Two completed shares still pay 300 only once.
        gold.OnClick(new GameObject("join_1"));
        gold.OnClick(new GameObject("join_1"));

        Assert.Equal(300, Prefs.getPrefsGold());
        Assert.True(Done(gold, 1));
        Assert.Equal(new System.Uri("https://www.facebook.com/examplestudio"), Facebook.Unity.FB.SharedLinks[^1]);
        Assert.Equal("300", main.TitleView.goldTxt.text);
    }

    [Fact]
    public void ASingleVideoAdPays200AndSetsTheNextCheckTime()
    {
        int played = SmaAdVideoPlugin.Instance.PlayedCount;
        BecomeVideoAds.Instance.showGmoAd();

        Assert.Equal(200, Prefs.getPrefsGold());
        Assert.True(main.Popup.Notice.activeSelf);
        // The next check time is the midnight after the server time. For example, a server time of
        // 15:20 on one day gives 00:00:00 on the next.
        Assert.Equal(DateTime.Parse(StartMain.serverTime).AddDays(1).ToString("yyyy-MM-dd 00:00:00"), Prefs.getPrefsString(Prefs.VIDEO_AD_KEY));
        Assert.Equal(played + 1, SmaAdVideoPlugin.Instance.PlayedCount);
    }

    [Fact]
    public void AMultiVideoAdCountsUpAndAllowsOneStep()
    {
        DateMarble_Event.mNextPrevFlag = false;
        // Two multi-form ads count up to 2 and allow one marble step, with no gold and no notice.
        BecomeVideoAds.Instance.showUnityAd(true);
        BecomeVideoAds.Instance.showUnityAd(true);

        Assert.Equal(2, Prefs.getPrefsInt(Prefs.VIDEO_AD_COUNT));
        Assert.True(DateMarble_Event.mNextPrevFlag);
        Assert.Equal(0, Prefs.getPrefsGold());
        Assert.False(main.Popup.Notice.activeSelf);
    }

    [Fact]
    public void AVideoThatCannotPlayShowsTheNoticeForASingleAdOnly()
    {
        SmaAdVideoPlugin.Instance.CanPlay = false;
        try
        {
            // When the video cannot play, the multi form fails silently and the single form shows
            // the MAIN_COUPON_FAIL_3 notice. CanPlay is restored in finally.
            BecomeVideoAds.Instance.showGmoAd(true);
            Assert.False(main.Popup.Notice.activeSelf);
            BecomeVideoAds.Instance.showGmoAd();
            Assert.True(main.Popup.Notice.activeSelf);
            Assert.Equal(Localization.Get("MAIN_COUPON_FAIL_3"), main.Popup.Notice.transform.FindChild("boxGroup/comment").GetComponent<UILabel>().text);
            Assert.Equal(0, Prefs.getPrefsGold());
        }
        finally { SmaAdVideoPlugin.Instance.CanPlay = true; }
    }
}

/// <summary>Analytics and the offerwall.</summary>
public class AnalyticsTests : GameTest
{
    [Fact]
    public void StatsReachAdbrixAndTheUserIdIsKept()
    {
        MainScene main = MainScene.Build();
        var calls = IgaworksUnityAOS.IgaworksUnityPluginAOS.Calls;
        calls.Clear();
        EngineHost.Frame();
        // The first frame sets the user id. It is stored under SYSTEM_GUID, and the same id comes
        // back on a later call.
        string userId = FenrivikOfferwall.Instance.getUserId();
        Assert.Contains("Common.setUserId(" + userId + ")", calls);
        Assert.Equal(userId, PlayerPrefs.GetString("SYSTEM_GUID"));
        Assert.Equal(userId, FenrivikOfferwall.Instance.getUserId());

        main.StartMain.SendIgworkStats(StartMain.IGWORK_STATS_TYPE.RETENTION, "day 2");
        main.StartMain.SendIgworkStats(StartMain.IGWORK_STATS_TYPE.FIRST_TIME_EXPERIENCE, "prologue");
        FenrivikOfferwall.Instance.showOfferwall_AdPopcorn();
        Assert.Contains("Adbrix.retention(day 2)", calls);
        Assert.Contains("Adbrix.firstTimeExperience(prologue)", calls);
        Assert.Contains("Adpopcorn.openOfferwall()", calls);

        calls.Clear();
        // Pausing records only the session end. Resuming records a session start and the LiveOps
        // resume.
        EngineHost.Pause(true);
        Assert.Equal(new[] { "Common.endSession()" }, calls);
        EngineHost.Pause(false);
        Assert.Contains("Common.startSession()", calls);
        Assert.Contains("LiveOps.resume()", calls);
    }
}
