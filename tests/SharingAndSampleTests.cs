/*
 * Drives the story scene through its own share and click handlers and checks what they leave
 * behind in prefs, on disk and in the main scene's notice popup. A second class runs several
 * sample components for one second of engine time and checks their log output and the exception
 * list. Each SharingTests test gets a fresh constructor run, which starts the server, builds the
 * main scene, registers the story rig as "scene_episode", runs to the splash and downloads
 * bundles, so OpenDate can push the episode scene directly.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Sharing on the story scene, saved images, and the label and iOS message helpers.</summary>
public class SharingTests : GameTest
{
    readonly MainScene main;
    /// <summary>
    /// Assigned only by OpenDate, so every test that reads it must call OpenDate first.
    /// </summary>
    Episode_Event episode;

    public SharingTests()
    {
        StartServer();
        main = MainScene.Build();
        // The scene has to be registered before OpenDate pushes "scene_episode"; the rig builder
        // is passed in rather than a built object.
        EngineHost.RegisterScene("scene_episode", StoryRig.Episode);
        RunToSplash();
        DownloadBundles();
    }

    void OpenDate()
    {
        // These statics pick man 1, date 1 in date mode and are set before the push, so the scene
        // sees them when it is pushed and settled.
        Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.DATE;
        Episode_Event.mDataManNo = 1;
        Episode_Event.mSelectDateNo = 1;
        Scenes.action(SceneManager.ACTION.ACTION_PUSH, "scene_episode");
        Settle(2f);
        // Finding by name works because StoryRig.Episode names its root "scene_episode".
        episode = GameObject.Find("scene_episode").GetComponent<Episode_Event>();
    }

    [Fact]
    public void AShareAuthenticatesOncePostsAndPaysItsRewardOnce()
    {
        // Clearing this static makes the share go through authentication first, so IsAuthed
        // afterwards shows that path ran.
        SetStatic(typeof(Episode_Event), "IsTwitterAuntifivated", false);
        OpenDate();
        SPTwitter twitter = SA_Singleton<SPTwitter>.Instance;
        Assert.True(episode.mTwitterGroup.activeSelf);

        episode.OnPostTwitters();

        Assert.True(twitter.IsAuthed);
        // Posts must hold exactly one entry, the localized DATE_1 text.
        Assert.Equal(new[] { Localization.Get("DATE_1") }, twitter.Posts);
        // The reward is 200 gold plus the DATE_1 pref, and that pref is what keeps the share group
        // hidden when the same date is reopened below.
        Assert.Equal(200, Prefs.getPrefsGold());
        Assert.True(Prefs.getPrefsBoolean("DATE_1"));
        Assert.False(episode.mTwitterGroup.activeSelf);

        Scenes.action(SceneManager.ACTION.ACTION_POP);
        Settle(2f);
        OpenDate();
        Assert.False(episode.mTwitterGroup.activeSelf);
    }

    [Fact]
    public void AFailedShareShowsTheNotice()
    {
        OpenDate();
        // The failed answer is set after the scene opens; gold then stays at 0 and the share group
        // stays visible, so the share can be tried again.
        SA_Singleton<SPTwitter>.Instance.AnswerSucceeded = false;

        episode.OnPostTwitters();

        Assert.Equal(Localization.Get("SHARE_TWITTER_FAIL"), main.Popup.Notice.transform.FindChild("boxGroup/comment").GetComponent<UILabel>().text);
        Assert.Equal(0, Prefs.getPrefsGold());
        Assert.True(episode.mTwitterGroup.activeSelf);
    }

    [Fact]
    public void TheEpisodeSaveWritesTheIllustrationAsAPng()
    {
        OpenDate();
        // Clicks are simulated with bare objects named like the buttons; advancing once from the
        // date start shows the illustration after a one-second settle.
        episode.OnClick(new GameObject("next"));
        Settle(1f);
        Assert.True(episode.mStoryManager.gObjIllust.activeSelf);

        episode.OnClick(new GameObject("save"));

        // The save lands in a Screenshots folder under persistentDataPath, and only the first four
        // bytes are compared to check the image header.
        byte[] png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Screenshots", "illust_b1_date_2.png"));
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[..4]);
        Assert.Equal(Localization.Get("ALBUM_SAVE"), main.Popup.Notice.transform.FindChild("boxGroup/comment").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ScreenShotReadsTheScreenAndFontAndMessageHelpersWork()
    {
        // The texture must match the current screen size in both dimensions.
        Texture2D shot = new GameObject("shot").AddComponent<screenShot>().takeScreenShotTexture();
        Assert.Equal(Screen.width, shot.width);
        Assert.Equal(Screen.height, shot.height);

        // One label is made inactive and GetComponentsInChildren(true) includes inactive children,
        // so the assertion proves the font reaches hidden labels as well as shown ones.
        GameObject root = new GameObject("labels", typeof(ChangeFontType));
        GameObject hidden = MainScene.Child(root, "hidden", typeof(UILabel));
        hidden.SetActive(false);
        MainScene.Child(root, "shown", typeof(UILabel), typeof(UILocalize));
        UIFont font = new GameObject("font").AddComponent<UIFont>();
        root.GetComponent<ChangeFontType>().OnRevertFontType(font);
        Assert.All(root.GetComponentsInChildren<UILabel>(true), label => Assert.Same(font, label.bitmapFont));

        IOSMessage message = IOSMessage.Create("Title", "Body");
        bool completed = false;
        message.OnComplete += () => completed = true;
        Assert.Equal("IOSMessage", message.name);
        Assert.Equal("OK", message.ok);
        // The "0" answer plays the part of the native button reply; after one engine frame the
        // completion event has fired and the object is destroyed, which Unity's overloaded ==
        // reports as null.
        message.onPopUpCallBack("0");
        EngineHost.Frame();
        Assert.True(completed);
        Assert.True(message == null);
    }
}

/// <summary>The SDK sample panels run under the stand-ins.</summary>
public class SampleTests : GameTest
{
    [Fact]
    public void SamplePanelsRunWithoutError()
    {
        MainScene.Build();
        GameObject gui = new GameObject("GUI Text", typeof(GUIText));
        gui.GetComponent<GUIText>().text = "log";
        GameObject samples = new GameObject("samples");
        // The components are added while the object is inactive so MyComponent's fields are set
        // before its start-up code runs on activation.
        samples.SetActive(false);
        samples.AddComponent<FenrivikOfferwallSample>();
        samples.AddComponent<PelraRaSample>();
        samples.AddComponent<StandAloneDemo>();
        MyComponent component = samples.AddComponent<MyComponent>();
        component.MyName = "sample";
        component.JustSomething = 7;
        samples.SetActive(true);

        EngineHost.RunFor(1f);

        // The text is the initial "log" plus one appended line built from the component's name and
        // number.
        Assert.Equal("log\nComponent started! sample [7]", gui.GetComponent<GUIText>().text);
        // The list is changed after it is handed over, and the assertion expects data.puzzles to
        // keep only 1 and 2.
        var puzzles = new System.Collections.Generic.List<int> { 1, 2 };
        MyObject data = new MyObject { puzzles = puzzles };
        puzzles.Add(3);
        Assert.Equal(new[] { 1, 2 }, data.puzzles);
        Assert.Empty(EngineHost.Exceptions);
    }
}
