// What the engine does when it opens the main scene: the main objects with the game's real classes,
// and the few objects their fields must hold. The scene files themselves are not part of this project.
using System;
using UnityEngine;

public class MainScene
{
    public GameObject Root;
    public StartMain StartMain;
    public TitleView TitleView;
    public Popup Popup;
    public GameObject Black;

    /// <summary>Builds the main scene inactive, fills the fields, then turns it on (Awake, OnEnable),
    /// as a scene load does; Start runs on the first frame.</summary>
    public static MainScene Build()
    {
        MainScene scene = new MainScene();
        GameObject root = new GameObject("MainScene");
        root.SetActive(false);
        scene.Root = root;

        GameObject camera = Child(root, "Camera", typeof(Camera));
        scene.Black = Child(root, "black");
        scene.Black.SetActive(false);
        GameObject clickParticle = Child(root, "clickParticle");
        clickParticle.SetActive(false);

        Child(root, "SceneManager", typeof(SceneManager));
        Child(root, "WWWNetwork", typeof(WWWNetwork));
        BecomeAdPlugin adPlugin = Child(root, "BecomeAdPlugin", typeof(BecomeAdPlugin)).GetComponent<BecomeAdPlugin>();
        adPlugin.TestLabel = Child(adPlugin.gameObject, "TestLabel", typeof(UILabel)).GetComponent<UILabel>();
        Child(root, "BecomeVideoAds", typeof(BecomeVideoAds));
        FenrivikBilling billing = Child(root, "FenrivikBilling", typeof(FenrivikBilling)).GetComponent<FenrivikBilling>();
        billing.AOS_PackageName = "com.example.app";
        Child(root, "FenrivikOfferwall", typeof(FenrivikOfferwall));
        Child(root, "LoadAssetBundle", typeof(LoadAssetBundle));

        GameObject popupRoot = Child(root, "Popup", typeof(Popup));
        scene.Popup = popupRoot.GetComponent<Popup>();
        scene.Popup.Notice = AddPopup(popupRoot, "Notice", "boxGroup/comment:UILabel", "boxGroup/btnGroup/one", "boxGroup/btnGroup/two");

        GameObject titleBar = Child(root, "TitleView", typeof(TitleView));
        scene.TitleView = titleBar.GetComponent<TitleView>();
        scene.TitleView.goldTxt = Child(titleBar, "goldTxt", typeof(UILabel)).GetComponent<UILabel>();
        scene.TitleView.gObjBack = Child(titleBar, "back");
        scene.TitleView.gObjFree = Child(titleBar, "free");
        scene.TitleView.gObjGold = Child(titleBar, "Gold");
        scene.TitleView.gObjEvent = Child(titleBar, "event");
        Child(scene.TitleView.gObjEvent, "kakao");
        scene.TitleView.gObjOption = Child(titleBar, "option");
        scene.TitleView.m_PopupRoot = popupRoot;
        scene.TitleView.m_HideObject = new GameObject[0];

        GameObject main = Child(root, "StartMain", typeof(StartMain));
        scene.StartMain = main.GetComponent<StartMain>();
        scene.StartMain.popup = scene.Popup;
        scene.StartMain.gObjBlack = scene.Black;
        scene.StartMain.titleView = scene.TitleView;
        scene.StartMain.mMainCamera = camera.GetComponent<Camera>();
        scene.StartMain.gObjClickParticle = clickParticle;

        root.SetActive(true);
        return scene;
    }

    /// <summary>A popup as Popup.OpenPopUP reads it: a background with its alpha tween, a box group
    /// with its scale tween, and the named children (paths under the popup, with ":Type" for a
    /// component of the game assembly); it starts hidden.</summary>
    public static GameObject AddPopup(GameObject popupRoot, string name, params string[] childPaths)
    {
        GameObject popup = Child(popupRoot, name);
        Child(popup, "bg", typeof(TweenAlpha));
        Child(popup, "boxGroup", typeof(TweenScale));
        foreach (string path in childPaths)
        {
            string[] parts = path.Split(':');
            Child(popup, parts[0], parts.Length > 1 ? Type.GetType(parts[1] + ", Game") : null);
        }
        popup.SetActive(false);
        return popup;
    }

    /// <summary>The object at a path of names under parent, created where missing, with the given
    /// components on the last one.</summary>
    public static GameObject Child(GameObject parent, string path, params Type[] components)
    {
        Transform current = parent.transform;
        foreach (string part in path.Split('/'))
        {
            Transform next = current.FindChild(part);
            if (next == null)
            {
                next = new GameObject(part).transform;
                next.SetParent(current, false);
            }
            current = next;
        }
        foreach (Type t in components)
            if (t != null && current.gameObject.GetComponent(t) == null) current.gameObject.AddComponent(t);
        return current.gameObject;
    }
}
