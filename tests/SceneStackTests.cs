/*
 * Drives the scene stack through push, push-for-add, replace, pop, pop-to-name and the back key,
 * using three scenes registered with counting loaders. A plain push or replace destroys the scene
 * underneath, so a return rebuilds it through its loader. A push-for-add only hides the scene, and
 * a return reactivates the same object. Do asserts that the action was accepted, then settles so
 * the load finishes before the next step.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The scene stack and the back key.</summary>
public class SceneStackTests : GameTest
{
    /// <summary>
    /// Loader calls per scene name; a count above one means the scene was rebuilt rather than shown
    /// again.
    /// </summary>
    readonly Dictionary<string, int> loads = new Dictionary<string, int>();

    /// <summary>Counts the Start calls of a scene's root object.</summary>
    class Started : MonoBehaviour
    {
        public int count;
        /// <summary>
        /// Start runs once per root object, so a count of 1 after a return shows the root was
        /// started once and not twice.
        /// </summary>
        void Start() { count++; }
    }

    public SceneStackTests()
    {
        foreach (string name in new[] { "scene_a", "scene_b", "scene_c" })
        {
            // Each loader closure captures its own copy of the name, so each count lands on the
            // right key.
            string sceneName = name;
            loads[sceneName] = 0;
            EngineHost.RegisterScene(sceneName, () =>
            {
                loads[sceneName]++;
                GameObject root = new GameObject(sceneName, typeof(Scene), typeof(Started));
                GameObject layer = new GameObject("layer");
                layer.transform.parent = root.transform;
                // The layer child starts inactive; activating it makes getLayerCount report 1,
                // which the back-key test relies on.
                layer.SetActive(false);
                layer.AddComponent<Layer>();
                return root;
            });
        }
    }

    void Do(SceneManager.ACTION action, string name = null, Dictionary<string, object> data = null)
    {
        Assert.True(Scenes.action(action, name, data));
        Settle(2f);
    }

    [Fact]
    public void PushDestroysAndReturnLoadsAgainReplaceDestroysAndDataIsHandedOn()
    {
        Do(SceneManager.ACTION.ACTION_PUSH, "scene_a");
        GameObject a = GameObject.Find("scene_a");
        Do(SceneManager.ACTION.ACTION_PUSH, "scene_b", new Dictionary<string, object> { { "episode", 3 } });

        Assert.Equal("scene_b", Scenes.lastSceneName());
        // Unity's overloaded == treats a destroyed object as null, so this shows the first scene_a
        // root was destroyed by the push.
        Assert.True(a == null);
        Assert.Null(GameObject.Find("scene_a"));
        Assert.Equal(3, Scenes.lastScene().getData("episode"));

        Do(SceneManager.ACTION.ACTION_REPLACE, "scene_c");
        Assert.Null(GameObject.Find("scene_b"));
        Assert.Equal("scene_c", Scenes.lastSceneName());

        Do(SceneManager.ACTION.ACTION_POP);
        Assert.Null(GameObject.Find("scene_c"));
        // Popping after the replace rebuilds scene_a: its loader has now run twice, and the new
        // root has started once.
        Assert.Equal(2, loads["scene_a"]);
        Assert.Equal(1, GameObject.Find("scene_a").GetComponent<Started>().count);
        Assert.False(Scenes.mIsLoading);
    }

    [Fact]
    public void PushForAddKeepsTheSceneHiddenAndAReturnShowsTheSameObject()
    {
        Do(SceneManager.ACTION.ACTION_PUSH, "scene_a");
        GameObject a = GameObject.Find("scene_a");
        Do(SceneManager.ACTION.ACTION_PUSHFORADD, "scene_b");
        Assert.False(a.activeSelf);

        Do(SceneManager.ACTION.ACTION_POP);
        Assert.Same(a, GameObject.Find("scene_a"));
        Assert.True(a.activeSelf);
        Assert.Null(GameObject.Find("scene_b"));

        Do(SceneManager.ACTION.ACTION_PUSHFORADD, "scene_b");
        Do(SceneManager.ACTION.ACTION_PUSH, "scene_c");
        // Stack is a, then b added over it, then c pushed; popping to a passes through the added
        // b, and a returns as the same object, loaded only once.
        Do(SceneManager.ACTION.ACTION_POPFORNAME, "scene_a");
        Assert.Same(a, GameObject.Find("scene_a"));
        Assert.Equal(1, loads["scene_a"]);
        Assert.Equal(1, a.GetComponent<Started>().count);
    }

    [Fact]
    public void PopForNameUnwindsToTheNamedScene()
    {
        Do(SceneManager.ACTION.ACTION_PUSH, "scene_a");
        Do(SceneManager.ACTION.ACTION_PUSH, "scene_b");
        Do(SceneManager.ACTION.ACTION_PUSH, "scene_c");

        Do(SceneManager.ACTION.ACTION_POPFORNAME, "scene_a");

        Assert.Equal("scene_a", Scenes.lastSceneName());
        Assert.Equal(1, GameObject.Find("scene_a").GetComponent<Started>().count);
        Assert.Null(GameObject.Find("scene_b"));
        Assert.Null(GameObject.Find("scene_c"));
        // Popping to a name after plain pushes rebuilds the target, so its loader has run twice.
        Assert.Equal(2, loads["scene_a"]);
    }

    [Fact]
    public void BackClosesTheOpenLayerBeforeItPopsAndExitsOnTheLastScene()
    {
        bool exited = false;
        Scenes.onExit = () => exited = true;
        Do(SceneManager.ACTION.ACTION_PUSH, "scene_a");
        Do(SceneManager.ACTION.ACTION_PUSH, "scene_b");
        GameObject layer = GameObject.Find("scene_b").transform.FindChild("layer").gameObject;
        layer.SetActive(true);
        Assert.Equal(1, Scenes.lastScene().getLayerCount());

        // The first back press only closes the open layer. The second pops to scene_a. The third,
        // on the last scene, calls onExit and leaves the stack as it is.
        Input.PressKey(KeyCode.Escape);
        Settle(1f);
        Assert.False(layer.activeSelf);
        Assert.Equal("scene_b", Scenes.lastSceneName());

        Input.PressKey(KeyCode.Escape);
        Settle(1f);
        Assert.Equal("scene_a", Scenes.lastSceneName());
        Assert.False(exited);

        Input.PressKey(KeyCode.Escape);
        Settle(1f);
        Assert.True(exited);
        Assert.Equal("scene_a", Scenes.lastSceneName());
    }

    [Fact]
    public void BackDuringAnEpisodeAsksBeforeLeavingTheStory()
    {
        MainScene main = MainScene.Build();
        EngineHost.RegisterScene("scene_home", () => new GameObject("scene_home", typeof(Scene)));
        EngineHost.RegisterScene("scene_episode", () => new GameObject("scene_episode", typeof(Scene)));
        RunToSplash();
        Do(SceneManager.ACTION.ACTION_PUSH, "scene_home");
        Do(SceneManager.ACTION.ACTION_PUSH, "scene_episode");
        // These two statics make the back key treat the top scene as a running story episode, so
        // it raises the leave-story notice instead of popping.
        Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.EPISODE;
        Scenes.mEpisodeFlag = false;

        Input.PressKey(KeyCode.Escape);
        Settle(1f);
        Assert.Equal(Localization.Get("STORY_END-ALERT"), main.Popup.Notice.transform.FindChild("boxGroup/comment").GetComponent<UILabel>().text);
        Assert.Equal("scene_episode", Scenes.lastSceneName());

        // Answering yes on the notice pops back to home and destroys the episode scene.
        main.Popup.OnClick(new GameObject("yes"));
        Settle(2f);
        Assert.Equal("scene_home", Scenes.lastSceneName());
        Assert.Null(GameObject.Find("scene_episode"));
    }

    [Fact]
    public void OneActionAtATime()
    {
        Do(SceneManager.ACTION.ACTION_PUSH, "scene_a");

        Assert.True(Scenes.action(SceneManager.ACTION.ACTION_PUSH, "scene_b"));
        // While scene_b's push is still pending, a further push is refused.
        Assert.False(Scenes.action(SceneManager.ACTION.ACTION_PUSH, "scene_c"));
        EngineHost.Frame();
        Assert.True(Scenes.mIsLoading);
        // Once a frame has run and loading has begun, a replace is accepted. scene_b is loaded
        // once, then replaced by scene_c, and scene_a stays destroyed from the earlier push.
        Assert.True(Scenes.action(SceneManager.ACTION.ACTION_REPLACE, "scene_c"));
        Settle(1f);

        Assert.Equal(1, loads["scene_b"]);
        Assert.Null(GameObject.Find("scene_b"));
        Assert.Equal("scene_c", Scenes.lastSceneName());
        Assert.False(GameObject.Find("scene_a") != null);
    }
}
