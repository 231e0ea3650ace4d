/*
 * Boots the main scene against a local GameServer, once live and once with its port already
 * closed. It checks the ad start-up, the server clock, the step from splash to title, the back key
 * and a video reward without a server time. Boot sets GAME_SERVER_URL and registers the splash and
 * intro scene factories before MainScene.Build, because the boot pushes those scenes by name.
 * RunToSplash then waits until the splash push has finished.
 */
using System;
using System.Globalization;
using StandInServer;
using UnityEngine;
using Xunit;

/// <summary>The boot, from the main scene to the title screen, against the stand-in server.</summary>
public class BootTests : GameTest
{
    MainScene Boot(string serverUrl)
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", serverUrl);
        EngineHost.RegisterScene("scene_splash", () => new GameObject("scene_splash", typeof(SplashScript)));
        EngineHost.RegisterScene("scene_intro_main", () => new GameObject("scene_intro_main", typeof(Intro_Main)));
        MainScene main = MainScene.Build();
        RunToSplash();
        return main;
    }

    /// <summary>
    /// Parses StartMain.serverTime in its fixed format with the invariant culture. An empty time,
    /// as when the server is down, would make ParseExact throw, so only the live-server test calls
    /// this.
    /// </summary>
    static DateTime ServerTime() { return DateTime.ParseExact(StartMain.serverTime, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }

    [Fact]
    public void BootsToTheTitleScreenWithTheServerTimeTicking()
    {
        using GameServer server = new GameServer();
        MainScene main = Boot(server.Url);

        Assert.True(BecomeAdPlugin.Instance.isInitSuccess);
        Assert.Equal("scene_splash", Scenes.lastSceneName());
        Assert.True(Math.Abs((ServerTime() - DateTime.Now).TotalSeconds) < 30);

        string before = StartMain.serverTime;
        // Waits for the next change of the shown time, so the 3.5 seconds below start right at a
        // tick. The clock moves in whole seconds, so 3.5 s of frames shows exactly 3 s.
        Assert.True(EngineHost.RunUntil(() => StartMain.serverTime != before, 2f));
        DateTime tick = ServerTime();
        EngineHost.RunFor(3.5f);
        Assert.Equal(3, (ServerTime() - tick).TotalSeconds);

        GameObject.Find("scene_splash").GetComponent<SplashScript>().goNextScene();
        Settle();

        Assert.Null(GameObject.Find("scene_splash"));
        Assert.Equal("scene_intro_main", Scenes.lastSceneName());
        Assert.Equal(-1, Prefs.getPrefsInt(Prefs.DATE_MARBLE_MARKER_POSITION));
        Assert.Equal(-1, Prefs.getPrefsInt(Prefs.ENDING_EPISODE_START));
        Assert.True(main.TitleView.gameObject.activeSelf);
        Assert.False(main.TitleView.gObjBack.activeSelf);
        Assert.True(main.TitleView.gObjEvent.activeSelf);
        Assert.True(main.TitleView.gObjOption.activeSelf);
        Assert.True(BC21ADLib.IsClosedADFront);
        Assert.True(BecomeAdPlugin.Instance.banner.IsShown);

        // The title screen is the only scene on the stack: back there exits the game.
        int ends = BC21ADLib.EndRequests;
        Input.PressKey(KeyCode.Escape);
        Settle(1f);
        Assert.Equal(ends + 1, BC21ADLib.EndRequests);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void WithTheServerDownTheBootStillReachesTheSplash()
    {
        string url;
        // Disposing the server at once leaves a URL whose port no longer answers.
        using (GameServer server = new GameServer()) url = server.Url;

        Boot(url);

        Assert.Equal(string.Empty, StartMain.serverTime);
        Assert.Equal("scene_splash", Scenes.lastSceneName());

        // A video ad finished without a server time still pays, and keeps no next check time.
        BecomeVideoAds.Instance.showGmoAd();
        Assert.Equal(200, Prefs.getPrefsGold());
        Assert.Equal(string.Empty, Prefs.getPrefsString(Prefs.VIDEO_AD_KEY));
    }
}
