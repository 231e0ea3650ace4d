using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty engine with its own data folder and the game's statics reset.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Debug.Output = TextWriter.Null;
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        EngineHost.Reset(DataPath);
        AudioController.Reset();
        Prime31.GoogleIAB.ResetForTest();
        StartMain.serverTime = string.Empty;
        StartMain.serverTimeFlag = false;
        Episode_Event.mNowSceneData = default(Episode_Event.SCENE_DATA);
        ForgetDownloadedBundles();
        FenrivikBilling.productList.Clear();
    }

    /// <summary>Sets a private static flag of a game class (state that lives as long as the app).</summary>
    protected static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, value);
    }

    /// <summary>The bundles AssetBundleManager keeps for the app's lifetime, forgotten as at a new start.</summary>
    protected static void ForgetDownloadedBundles()
    {
        var held = (System.Collections.IDictionary)typeof(AssetBundleManager)
            .GetField("dictAssetBundles", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        held.Clear();
    }

    protected static PlayerPrefsManager Prefs { get { return MonoSingleton<PlayerPrefsManager>.Instance; } }

    protected static SceneManager Scenes { get { return MonoSingleton<SceneManager>.Instance; } }

    /// <summary>Runs the boot until the ad start-up has pushed the splash and the push is done.</summary>
    protected static void RunToSplash()
    {
        Assert.True(EngineHost.RunUntil(() => GameObject.Find("scene_splash") != null && !Scenes.mIsLoading, 30f));
    }

    /// <summary>The load scene's "yes": the bundles download, then a new player's prologue replaces
    /// the top scene.</summary>
    protected static void DownloadBundles()
    {
        MonoSingleton<LoadAssetBundle>.Instance.assetDownLoad(true, null);
        Assert.True(EngineHost.RunUntil(() => Scenes.lastSceneName() == "scene_prologue" && !Scenes.mIsLoading, 10f));
    }

    /// <summary>Runs frames for a span of game time, long enough for a scene action to finish.</summary>
    protected static void Settle(float seconds = 3f)
    {
        EngineHost.RunFor(seconds);
    }

    StandInServer.GameServer server;

    /// <summary>Starts the stand-in game server on a free port and points the game's server hosts at it.</summary>
    protected StandInServer.GameServer StartServer()
    {
        server = new StandInServer.GameServer();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
        return server;
    }

    /// <summary>Sets the stand-in server's clock, then sends the app to the background and back, so
    /// that the game fetches the server time again, and runs until it has.</summary>
    protected void ResumeAt(DateTime serverClock)
    {
        server.SetClock(serverClock);
        EngineHost.Pause(true);
        EngineHost.Pause(false);
        Assert.True(EngineHost.RunUntil(() => StartMain.serverTime.StartsWith(serverClock.ToString("yyyy-MM-dd HH")), 2f));
    }

    public virtual void Dispose()
    {
        server?.Dispose();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
    }
}
