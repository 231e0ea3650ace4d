using System;
using UnityEngine;
using Xunit;

/// <summary>The main scene booted with the stand-in server (its clock at a fixed time) and its bundles
/// downloaded, and plain roots for the scenes the screens go to.</summary>
public abstract class ScreenTest : GameTest
{
    protected readonly MainScene Main;

    protected ScreenTest()
    {
        StartServer().SetClock(new DateTime(2026, 12, 14, 15, 42, 7));
        Main = MainScene.Build();
        foreach (string name in new[] { "scene_splash", "scene_home", "scene_episode", "scene_episode_select", "scene_ending_select", "scene_date_marble", "scene_intro_main", "scene_prologue" })
        {
            string sceneName = name;
            EngineHost.RegisterScene(sceneName, () => new GameObject(sceneName, typeof(Scene)));
        }
        RunToSplash();
        DownloadBundles();
    }

    /// <summary>Pushes a scene built by its loader and lets it start.</summary>
    protected T Open<T>(string sceneName, Func<GameObject> loader) where T : Component
    {
        EngineHost.RegisterScene(sceneName, loader);
        Assert.True(Scenes.action(SceneManager.ACTION.ACTION_PUSH, sceneName));
        Settle(2f);
        return GameObject.Find(sceneName)?.GetComponent<T>();
    }

    /// <summary>Pops the top scene and gives the scene under it, loaded again by its loader.</summary>
    protected static T Pop<T>(string sceneName) where T : Component
    {
        Assert.True(Scenes.action(SceneManager.ACTION.ACTION_POP));
        Settle(2f);
        return GameObject.Find(sceneName)?.GetComponent<T>();
    }

    protected static GameObject Button(string name) { return new GameObject(name); }

    protected string NoticeText { get { return Main.Popup.Notice.transform.FindChild("boxGroup/comment").GetComponent<UILabel>().text; } }

    protected void Yes() { Main.Popup.OnClick(Button("yes")); }

    protected static bool Shown(Component root, string path) { return root.transform.FindChild(path).gameObject.activeSelf; }
}
