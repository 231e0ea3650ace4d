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
        // Plug-ins whose handlers the game never removes: a new start has none.
        ClearStaticEvents(typeof(SmaAdVideoPlugin));
        ClearStaticEvents(typeof(IOSSocialManager));
    }

    static void ClearStaticEvents(Type type)
    {
        foreach (var field in type.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static))
            if (typeof(Delegate).IsAssignableFrom(field.FieldType)) field.SetValue(null, null);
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

    /// <summary>Runs frames until the scene manager has no action left.</summary>
    protected static void Settle(float seconds = 3f)
    {
        EngineHost.RunFor(seconds);
    }

    public virtual void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
    }
}
