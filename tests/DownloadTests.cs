/*
 * Tests the first-start download of the five asset bundles, the cached start of a returning
 * player, the find* lookups and BGM playback from the bundles, and a download with the server
 * down. BootToTitle registers a factory for each scene the flow can push, boots to the splash and
 * leaves it for the title. GoToSchool then presses the intro's gotoSchool button, which for a new
 * player opens the load scene with its download question.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandInServer;
using UnityEngine;
using Xunit;

/// <summary>The resource download from the stand-in server, the find* lookups and the cache.</summary>
public class DownloadTests : GameTest
{
    MainScene main;

    /// <summary>
    /// Builds the scene inactive so the progress bar and the two background textures are set on
    /// LoadAsset_Event before the object becomes active.
    /// </summary>
    static GameObject LoadAssetScene()
    {
        GameObject root = new GameObject("scene_load_asset");
        root.SetActive(false);
        LoadAsset_Event load = root.AddComponent<LoadAsset_Event>();
        load.uSliderProgressBar = MainScene.Child(root, "progress", typeof(UISlider)).GetComponent<UISlider>();
        load.m_BGtexture = new[] { MainScene.Child(root, "bg1", typeof(UITexture)).GetComponent<UITexture>(), MainScene.Child(root, "bg2", typeof(UITexture)).GetComponent<UITexture>() };
        root.SetActive(true);
        return root;
    }

    void BootToTitle(string serverUrl)
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", serverUrl);
        EngineHost.RegisterScene("scene_splash", () => new GameObject("scene_splash", typeof(SplashScript)));
        EngineHost.RegisterScene("scene_intro_main", () => new GameObject("scene_intro_main", typeof(Intro_Main)));
        EngineHost.RegisterScene("scene_load_asset", LoadAssetScene);
        EngineHost.RegisterScene("scene_prologue", () => new GameObject("scene_prologue", typeof(Scene)));
        EngineHost.RegisterScene("scene_home", () => new GameObject("scene_home", typeof(Scene)));
        main = MainScene.Build();
        RunToSplash();
        GameObject.Find("scene_splash").GetComponent<SplashScript>().goNextScene();
        Settle();
    }

    void GoToSchool()
    {
        GameObject.Find("scene_intro_main").GetComponent<Intro_Main>().OnClick(new GameObject("gotoSchool"));
        Settle();
    }

    /// <summary>Answers the download question on the load scene and runs until the bar stops; returns the bar's values.</summary>
    List<float> AcceptDownload()
    {
        Assert.Equal("scene_load_asset", Scenes.lastSceneName());
        Assert.True(main.Popup.Notice.activeSelf);
        Assert.Equal(Localization.Get("RESOURCE-DOWN"), main.Popup.Notice.transform.FindChild("boxGroup/comment").GetComponent<UILabel>().text);
        UISlider bar = GameObject.Find("scene_load_asset").GetComponent<LoadAsset_Event>().uSliderProgressBar;
        main.Popup.OnClick(new GameObject("yes"));
        // Records the starting value and then each change over 200 frames, so a steady bar adds no
        // repeats. The null check covers the bar going away with its scene once the prologue
        // replaces it.
        List<float> values = new List<float> { bar.value };
        for (int i = 0; i < 200; i++)
        {
            EngineHost.Frame();
            if (bar != null && bar.value != values.Last()) values.Add(bar.value);
        }
        Settle();
        return values;
    }

    [Fact]
    public void NewPlayerDownloadsTheBundlesThenAReturningPlayerUsesTheCache()
    {
        using GameServer server = new GameServer();
        BootToTitle(server.Url);
        Assert.True(Intro_Main.mCheckAssetBundle);

        GoToSchool();
        List<float> bar = AcceptDownload();

        // At least five distinct values and a last value of 1 show the bar moved in steps up to
        // full.
        Assert.True(bar.Count >= 5);
        Assert.Equal(1f, bar.Last());
        Assert.Equal("scene_prologue", Scenes.lastSceneName());
        Assert.Null(GameObject.Find("scene_load_asset"));
        Assert.Equal(5, main.StartMain.mAssetBundleTable.Count);
        Assert.Equal(new[] { "background", "everyday", "illust", "minicut", "sound" }, main.StartMain.mAssetBundleNameTable.Keys.Cast<string>().OrderBy(k => k));

        // A returning player on a new start: the bundles are cached at their versions.
        Prefs.setPrefsInt(Prefs.EPISODE_NO, 2);
        // Resets the engine on the same data folder, so what was saved there stays.
        // ForgetDownloadedBundles and the cleared serverTimeFlag make this a new start.
        EngineHost.Reset(DataPath);
        ForgetDownloadedBundles();
        StartMain.serverTimeFlag = false;
        BootToTitle(server.Url);
        // With the bundles cached at their versions, no download check is needed, and the intro
        // goes straight to the home scene with all five bundles loaded.
        Assert.False(Intro_Main.mCheckAssetBundle);
        GoToSchool();

        Assert.Equal("scene_home", Scenes.lastSceneName());
        Assert.Equal(5, main.StartMain.mAssetBundleTable.Count);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FindLooksUpAssetsByNameAndPlayAddsTheClipToItsCategory()
    {
        using GameServer server = new GameServer();
        BootToTitle(server.Url);
        GoToSchool();
        AcceptDownload();
        StartMain game = main.StartMain;

        // Each name is a bundle path's file name without folder or extension. bg_moon is in no
        // bundle, so its lookup finds nothing.
        Assert.Equal("bg_school", game.findBackground("bg_school").name);
        Assert.Equal("cut_3_2", game.findEveryDay("cut_3_2").name);
        Assert.Equal("illust_b2_end_1", game.findIllustSprite("illust_b2_end_1").name);
        Assert.Equal("minicut_n_1", game.findMinicut("minicut_n_1").name);
        Assert.Equal("02_date", game.findAudioClip("02_date").name);
        Assert.Null(game.findBackground("bg_moon"));

        // Playing the same BGM twice still leaves a single looping item for it in the Bgm
        // category.
        game.playBgm("01_myroom");
        game.playBgm("01_myroom");
        AudioItem[] bgm = AudioController.GetCategory("Bgm").AudioItems;
        Assert.Single(bgm, item => item.Name == "01_myroom" && item.Loop == AudioItem.LoopMode.LoopSubitem);
        Assert.Equal("01_myroom", AudioController.PlayingMusic);
    }

    [Fact]
    public void WithTheServerDownTheDownloadEndsWithoutABundle()
    {
        string url;
        using (GameServer server = new GameServer()) url = server.Url;
        BootToTitle(url);

        GoToSchool();
        AcceptDownload();

        Assert.Equal("scene_load_asset", Scenes.lastSceneName());
        // With no answer from the server, the player stays on the load scene, no bundle is held or
        // named, and checkAssetVersion still returns true.
        Assert.Null(AssetBundleManager.getAssetBundle(main.StartMain.ASSET_DOWN_URL + "background.unity3d", 1));
        Assert.Empty(main.StartMain.mAssetBundleNameTable);
        Assert.True(AssetBundleManager.checkAssetVersion());
    }
}
