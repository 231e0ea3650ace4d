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

        // The camera is kept in a local because StartMain.mMainCamera is filled from its Camera
        // component further down.
        GameObject camera = Child(root, "Camera", typeof(Camera));
        scene.Black = Child(root, "black");
        // The black overlay and the click particle start hidden. StartMain receives both objects
        // and shows them itself.
        scene.Black.SetActive(false);
        GameObject clickParticle = Child(root, "clickParticle");
        clickParticle.SetActive(false);

        Child(root, "SceneManager", typeof(SceneManager));
        Child(root, "WWWNetwork", typeof(WWWNetwork));
        // The ad plugin's TestLabel and banner are children of the plugin object, so both are
        // created under adPlugin.gameObject, not under the root.
        BecomeAdPlugin adPlugin = Child(root, "BecomeAdPlugin", typeof(BecomeAdPlugin)).GetComponent<BecomeAdPlugin>();
        adPlugin.TestLabel = Child(adPlugin.gameObject, "TestLabel", typeof(UILabel)).GetComponent<UILabel>();
        adPlugin.banner = Child(adPlugin.gameObject, "banner", typeof(ZuckBanner)).GetComponent<ZuckBanner>();
        Child(root, "BecomeVideoAds", typeof(BecomeVideoAds));
        FenrivikBilling billing = Child(root, "FenrivikBilling", typeof(FenrivikBilling)).GetComponent<FenrivikBilling>();
        billing.AOS_PackageName = "com.example.app";
        Child(root, "FenrivikOfferwall", typeof(FenrivikOfferwall));
        Child(root, "LoadAssetBundle", typeof(LoadAssetBundle));

        GameObject popupRoot = Child(root, "Popup", typeof(Popup));
        scene.Popup = popupRoot.GetComponent<Popup>();
        BuildPopups(scene.Popup);

        GameObject titleBar = Child(root, "TitleView", typeof(TitleView));
        scene.TitleView = titleBar.GetComponent<TitleView>();
        scene.TitleView.goldTxt = Child(titleBar, "goldTxt", typeof(UILabel)).GetComponent<UILabel>();
        scene.TitleView.gObjBack = Child(titleBar, "back");
        scene.TitleView.gObjFree = Child(titleBar, "free");
        scene.TitleView.gObjGold = Child(titleBar, "Gold");
        scene.TitleView.gObjEvent = Child(titleBar, "event");
        // An empty child under the event button. Nothing holds a reference to it, so only a lookup
        // by name can reach it.
        Child(scene.TitleView.gObjEvent, "kakao");
        scene.TitleView.gObjOption = Child(titleBar, "option");
        scene.TitleView.m_PopupRoot = popupRoot;
        scene.TitleView.m_PremiumGold = Prefab("PremiumGold", typeof(Popup_PremiumInApp_Gold)).GetComponent<Popup_PremiumInApp_Gold>();
        // m_NotShowCheckBox is created as a child of the prefab object itself, so it comes along
        // with any copy made from it.
        scene.TitleView.m_PremiumGold.m_NotShowCheckBox = Child(scene.TitleView.m_PremiumGold.gameObject, "notShow");
        SetOneDayPopup(scene.TitleView.m_PremiumGold, "PremiumGold");
        // An empty array rather than null, so code that walks m_HideObject finds nothing to hide.
        scene.TitleView.m_HideObject = new GameObject[0];

        GameObject main = Child(root, "StartMain", typeof(StartMain));
        scene.StartMain = main.GetComponent<StartMain>();
        scene.StartMain.popup = scene.Popup;
        scene.StartMain.gObjBlack = scene.Black;
        scene.StartMain.titleView = scene.TitleView;
        scene.StartMain.mMainCamera = camera.GetComponent<Camera>();
        scene.StartMain.gObjClickParticle = clickParticle;
        scene.StartMain.mGoldEventEvent = scene.Popup.GoldEvent.GetComponent<GoldEvent_Event>();

        // Activation runs Awake and OnEnable on every active object in the tree, with all fields
        // already in place. Objects that were set inactive above stay inactive.
        root.SetActive(true);
        return scene;
    }

    /// <summary>Each popup that Popup names, with the children that OpenPopUP and the popup's own
    /// script read.</summary>
    static void BuildPopups(Popup popup)
    {
        GameObject root = popup.gameObject;
        // Each path string names a child under the popup. A ":Type" suffix adds that component to
        // the last object on the path. For example, "boxGroup/comment:UILabel" creates
        // boxGroup/comment with a UILabel, reusing the boxGroup that AddPopup already made.
        popup.Notice = AddPopup(root, "Notice", "boxGroup/comment:UILabel", "boxGroup/btnGroup/one", "boxGroup/btnGroup/two");
        popup.Tip = AddPopup(root, "Tip");
        popup.Attend = AddPopup(root, "Attend");
        popup.CouponReward = AddPopup(root, "CouponReward");
        popup.KakaoYellow = AddPopup(root, "KakaoYellow");
        popup.DateMarbleStart = AddPopup(root, "DateMarbleStart");
        popup.DateMarbleDice = AddPopup(root, "DateMarbleDice");
        popup.DateMarbleGold = AddPopup(root, "DateMarbleGold");
        popup.FestivalStart = AddPopup(root, "FestivalStart", "boxGroup/comment:UILabel");
        popup.FestivalReward = AddPopup(root, "FestivalReward", "boxGroup/comment:UILabel", "boxGroup/lookItemBox", "boxGroup/goldItemBox/name:UILabel");
        popup.EpisodeSelect = AddPopup(root, "EpisodeSelect", "boxGroup/profile:UISprite", "boxGroup/comment1:UILabel");
        popup.BuyLook = AddPopup(root, "BuyLook", "boxGroup/itemBox/set", "boxGroup/itemBox/item:UISprite", "boxGroup/itemBox/name:UILabel", "boxGroup/itemBox/charm:UILabel", "boxGroup/itemBox/price/txt:UILabel");
        popup.BuyManItemAnswer = AddPopup(root, "BuyManItemAnswer", "boxGroup/answerItemBox/item:UISprite", "boxGroup/answerItemBox/name:UILabel", "boxGroup/answerItemBox/price/txt:UILabel");
        popup.BuyManItemLook = AddPopup(root, "BuyManItemLook", "boxGroup/lookItemBox/item:UISprite", "boxGroup/lookItemBox/name:UILabel", "boxGroup/lookItemBox/price/txt:UILabel");
        popup.DateMarbleNextPrev = AddPopup(root, "DateMarbleNextPrev", "boxGroup/next", "boxGroup/prev", "boxGroup/comment:UILabel");
        // The event script is added after AddPopup has created the next, prev and comment children
        // it works with.
        popup.DateMarbleNextPrev.AddComponent<DateMarbleNextPrev_Event>();

        popup.Option = AddPopup(root, "Option", "boxGroup/bgm/icon:UISprite", "boxGroup/effect/icon:UISprite", "boxGroup/name:UIInput");
        Option_Event option = popup.Option.AddComponent<Option_Event>();
        option.gObjBgm = Child(popup.Option, "boxGroup/bgm", typeof(UISprite));
        option.gObjEffect = Child(popup.Option, "boxGroup/effect", typeof(UISprite));
        option.uiInputUserName = Child(popup.Option, "boxGroup/name").GetComponent<UIInput>();

        popup.Coupon = AddPopup(root, "Coupon", "boxGroup/input:UIInput");
        popup.Coupon.AddComponent<Coupon_Event>().uInput = Child(popup.Coupon, "boxGroup/input").GetComponent<UIInput>();

        popup.BuyGold = AddPopup(root, "BuyGold");
        BuyGold_Event buyGold = popup.BuyGold.AddComponent<BuyGold_Event>();
        buyGold.m_HideObject = new GameObject[0];
        // Six billing slots, named item_0 to item_5, match the array indexes 0 to 5. Each slot
        // gets a Label and a price/Label, both with a UILabel.
        buyGold.gObjBillingItems = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            buyGold.gObjBillingItems[i] = Child(popup.BuyGold, "boxGroup/item_" + i);
            Child(buyGold.gObjBillingItems[i], "Label", typeof(UILabel));
            Child(buyGold.gObjBillingItems[i], "price/Label", typeof(UILabel));
        }

        popup.GoldEvent = AddPopup(root, "GoldEvent");
        GoldEvent_Event gold = popup.GoldEvent.AddComponent<GoldEvent_Event>();
        // The gold event items are numbered from 1 in their names but stored from index 0. For
        // example, i = 3 creates boxGroup/item3 with a join_3 child and puts it in items[2].
        gold.items = new GameObject[5];
        for (int i = 1; i <= 5; i++)
        {
            gold.items[i - 1] = Child(popup.GoldEvent, "boxGroup/item" + i);
            Child(gold.items[i - 1], "join_" + i);
            // Each item's success mark starts hidden, for the event script to show.
            Child(gold.items[i - 1], "success").SetActive(false);
        }
        gold.m_AlreadyShareObj = Child(popup.GoldEvent, "boxGroup/alreadyShared");
    }

    /// <summary>A prefab: an object outside the scene, under an inactive holder, that a script
    /// instantiates.</summary>
    public static GameObject Prefab(string name, params Type[] components)
    {
        // Every call makes a new holder, so two prefabs never share one. The holder is inactive so
        // the prefab's own scripts do not wake until it is instantiated.
        GameObject holder = new GameObject("prefabs");
        holder.SetActive(false);
        return Child(holder, name, components);
    }

    /// <summary>A popup shown once a server day unless "not today" is ticked, as its serialized
    /// fields say.</summary>
    public static void SetOneDayPopup(ConditionPopup popup, string prefKey)
    {
        popup.m_PrefKey = prefKey;
        // isOneDayPop is non-public, so it can only be reached through reflection on the instance
        // field. If no such field exists, GetField returns null and SetValue throws.
        typeof(ConditionPopup).GetField("isOneDayPop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(popup, true);
    }

    /// <summary>A popup as Popup.OpenPopUP reads it: a background with its alpha tween, a box group
    /// with its scale tween, and the named children (paths under the popup, with ":Type" for a
    /// component of the game assembly); it starts hidden.</summary>
    public static GameObject AddPopup(GameObject popupRoot, string name, params string[] childPaths)
    {
        GameObject popup = Child(popupRoot, name);
        // Every popup gets a bg with a TweenAlpha and a boxGroup with a TweenScale. These are
        // created before the named paths, so paths under boxGroup reuse this object.
        Child(popup, "bg", typeof(TweenAlpha));
        Child(popup, "boxGroup", typeof(TweenScale));
        foreach (string path in childPaths)
        {
            string[] parts = path.Split(':');
            // Splitting on ':' leaves the path alone when there is no suffix. With a suffix, the
            // type is looked up by name in the assembly named Game. Type.GetType returns null for
            // a name it cannot resolve, and Child then adds no component.
            Child(popup, parts[0], parts.Length > 1 ? Type.GetType(parts[1] + ", Game") : null);
        }
        // Only the popup object is hidden. Its children stay active, so they appear as soon as the
        // popup is turned on.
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
            // Only direct children of current are searched at each step. A name that already
            // exists is reused rather than duplicated, so repeated calls with one path return the
            // same object.
            Transform next = current.FindChild(part);
            if (next == null)
            {
                next = new GameObject(part).transform;
                // Passing false keeps the new object's local position, rotation and scale as
                // created, instead of adjusting them to keep its world placement under the new
                // parent.
                next.SetParent(current, false);
            }
            current = next;
        }
        foreach (Type t in components)
            if (t != null && current.gameObject.GetComponent(t) == null) current.gameObject.AddComponent(t);
        return current.gameObject;
    }
}
