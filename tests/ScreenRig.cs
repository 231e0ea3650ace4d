/*
 * Builds in code the object trees each screen's component expects: fields are assigned directly,
 * and the children it finds by path are created under the names it looks for. Each screen builder
 * makes its root inactive, adds the screen component, wires fields and children, and activates the
 * root only at the end. Unity defers Awake and OnEnable on an inactive object, so the component
 * sees complete wiring. Small helpers build the repeated parts: item button groups, girl and man
 * figures, and popup panels. The builders are used as scene loaders, so each load makes a fresh
 * tree.
 */
using System;
using UnityEngine;

/// <summary>Builds the screens' root objects with what their fields and FindChild paths read.</summary>
public static class ScreenRig
{
    /// <summary>
    /// All creation goes through MainScene.Child, given a slash-separated path under the parent and
    /// the components to add.
    /// </summary>
    static GameObject Child(GameObject parent, string path, params Type[] components) { return MainScene.Child(parent, path, components); }

    /// <summary>A buy / put-on / strip button group under an item.</summary>
    static GameObject Item(GameObject parent, string path)
    {
        // The item itself carries no component; the screen toggles btn/price, btn/put_on and
        // btn/strip to show whether it is for sale, wearable or removable, which the tests read
        // with Shown.
        GameObject item = Child(parent, path);
        Child(item, "btn/price");
        Child(item, "btn/put_on");
        Child(item, "btn/strip");
        return item;
    }

    public static GameObject Girl(GameObject parent, string path)
    {
        GameObject go = Child(parent, path, typeof(Girl));
        Girl girl = go.GetComponent<Girl>();
        // The girl's sprite slots; the tests read spriteName on clothes_top and clothes_pants to
        // see what is worn.
        girl.hair = Child(go, "hair", typeof(UISprite));
        girl.faces = new[] { Child(go, "face1", typeof(UISprite)), Child(go, "face2", typeof(UISprite)) };
        girl.clothes_top = Child(go, "top", typeof(UISprite));
        girl.clothes_pants = Child(go, "pants", typeof(UISprite));
        girl.accessory = Child(go, "accessory", typeof(UISprite));
        return go;
    }

    static GameObject Man(GameObject parent, string path)
    {
        GameObject go = Child(parent, path, typeof(Man));
        Man man = go.GetComponent<Man>();
        man.face = Child(go, "face", typeof(UISprite));
        man.faceAni = Child(go, "faceAni");
        man.clothes = Child(go, "clothes", typeof(UI2DSprite));
        man.black = Child(go, "black", typeof(UI2DSprite));
        return go;
    }

    static GameObject Panel(GameObject parent, string path)
    {
        GameObject panel = Child(parent, path);
        // A panel has a fading background and a scaling box and starts hidden; its labels and
        // buttons go under boxGroup.
        Child(panel, "bg", typeof(TweenAlpha));
        Child(panel, "boxGroup", typeof(TweenScale));
        panel.SetActive(false);
        return panel;
    }

    /// <summary>A prefab: active itself, kept under an inactive holder so it does not run.</summary>
    public static GameObject Home()
    {
        GameObject root = new GameObject("scene_home");
        root.SetActive(false);
        Home_Event home = root.AddComponent<Home_Event>();
        home.gObjGirl = Girl(root, "girl");
        // Six men; every per-man array is indexed by man number minus one.
        home.gObjMans = new GameObject[6];
        home.gObjSetPopupMans = new GameObject[6];
        home.gObjManItems = new GameObject[6];
        home.gObjSetPopupGirl = Child(root, "setPopupGirl");
        Girl(home.gObjSetPopupGirl, "Girl");
        // Both wardrobe preview popups start hidden; the tests expect one to be shown after a buy.
        home.gObjSetPopupGirl.SetActive(false);
        home.gObjSetPopupManPanel = Child(root, "setPopupMan");
        for (int m = 1; m <= 6; m++)
        {
            home.gObjMans[m - 1] = Man(root, "men/man" + m);
            home.gObjSetPopupMans[m - 1] = Man(home.gObjSetPopupManPanel, "man" + m);
            home.gObjManItems[m - 1] = Child(root, "manItems/man" + m);
            // Each man has four items, itemman_m_0 to itemman_m_3; the tests use _1 as a look and
            // _3 as the answer sheet.
            for (int j = 0; j < 4; j++) Item(home.gObjManItems[m - 1], "itemman_" + m + "_" + j);
        }
        home.gObjSetPopupManPanel.SetActive(false);
        home.gObjGirlItems = new GameObject[6];
        for (int set = 1; set <= 6; set++)
        {
            home.gObjGirlItems[set - 1] = Child(root, "girlItems/set" + set);
            // Parts 1 to 5 of a set sit under items/, while the whole-set item 6 sits directly
            // under the set. GirlItem in the tests rebuilds these same two paths.
            for (int j = 1; j <= 5; j++) Item(home.gObjGirlItems[set - 1], "items/item_" + set + "_" + j);
            Item(home.gObjGirlItems[set - 1], "item_" + set + "_6");
        }
        home.uSliderCharm = Child(root, "charmSlider", typeof(UISlider)).GetComponent<UISlider>();
        home.gObjCharmPanel = Panel(root, "charmPanel");
        CharmPopupUI charm = Child(home.gObjCharmPanel, "boxGroup/charms", typeof(CharmPopupUI)).GetComponent<CharmPopupUI>();
        charm.uSliderCharm = new UISlider[6];
        charm.gObjHappy = new GameObject[6];
        for (int m = 1; m <= 6; m++)
        {
            charm.uSliderCharm[m - 1] = Child(charm.gameObject, "slider" + m, typeof(UISlider)).GetComponent<UISlider>();
            charm.gObjHappy[m - 1] = Child(charm.gameObject, "happy" + m);
            // The happy markers start hidden, so the test can see which ones the charm popup turns
            // on.
            charm.gObjHappy[m - 1].SetActive(false);
        }
        home.gObjAnswerPanel = Panel(root, "answerPanel");
        home.mAnswerPopupUI = Child(root, "answerPanel/boxGroup/answers", typeof(AnswerPopupUI)).GetComponent<AnswerPopupUI>();
        home.mAnswerPopupUI.gObjPirce = new GameObject[6];
        home.mAnswerPopupUI.gObjLock = new GameObject[6];
        for (int m = 1; m <= 6; m++)
        {
            home.mAnswerPopupUI.gObjPirce[m - 1] = Child(home.mAnswerPopupUI.gameObject, "price" + m);
            home.mAnswerPopupUI.gObjLock[m - 1] = Child(home.mAnswerPopupUI.gameObject, "lock" + m);
            // Locks start hidden and prices shown; after an answer sheet is bought, the tests
            // expect the lock shown and the price hidden.
            home.mAnswerPopupUI.gObjLock[m - 1].SetActive(false);
        }
        home.gObjStory = Child(root, "Story");
        home.gObjVacation = Child(root, "Vacation");
        // The vacation and festival entries start hidden; the tests expect the screen to swap one
        // of them in for the story entry, depending on the episode.
        home.gObjVacation.SetActive(false);
        home.gObjFestival = Child(root, "Festival");
        home.gObjFestival.SetActive(false);
        home.gObjTabGroup = Child(root, "tabGroup", typeof(Animation));
        home.mTabs = new[] { Child(root, "tabGroup/tab1", typeof(UIToggle)).GetComponent<UIToggle>(), Child(root, "tabGroup/tab2", typeof(UIToggle)).GetComponent<UIToggle>() };

        GameObject uniform = MainScene.Prefab("PremiumSetUniform", typeof(Popup_PremiumSet_Uniform));
        Popup_PremiumSet_Uniform set6 = uniform.GetComponent<Popup_PremiumSet_Uniform>();
        set6.m_ShowTodayCheck = Child(uniform, "showToday");
        set6.m_SaleLabel = Child(uniform, "sale", typeof(UILabel)).GetComponent<UILabel>();
        // The uniform offer is a separate prefab registered as a one-day popup. The home screen
        // holds it in m_PremiumSet, and the tests later find it under m_PopupRoot.
        MainScene.SetOneDayPopup(set6, "PremiumSetUniform");
        home.m_PremiumSet = set6;
        home.m_PopupRoot = Child(root, "popupRoot");

        home.m_AttendRewardPopup = Child(root, "attend", typeof(AttendRewardPop)).GetComponent<AttendRewardPop>();
        home.m_AttendRewardPopup.m_RewardPopObj = Child(root, "attend/reward");
        MainScene.SetOneDayPopup(home.m_AttendRewardPopup, "AttendReward");

        home.m_myItemInfoPop = Child(root, "myItemInfo", typeof(Home_MyItem)).GetComponent<Home_MyItem>();
        home.m_ManItemInfoPop = Child(root, "manItemInfo", typeof(Home_ManItem)).GetComponent<Home_ManItem>();
        // Both info popups are ItemUnits, so one loop wires their reward label, share button and
        // screenshot; index 0 is the girl-item popup and 1 the man-item popup.
        home.m_ItemConsumeUnit = new ItemUnit[] { home.m_myItemInfoPop, home.m_ManItemInfoPop };
        home.m_TwitterButton = new GameObject[2];
        home.m_ScreenShot = new screenShot[2];
        for (int i = 0; i < 2; i++)
        {
            ItemUnit unit = home.m_ItemConsumeUnit[i];
            unit.m_RewardGoldLabel = Child(unit.gameObject, "gold", typeof(UILabel)).GetComponent<UILabel>();
            unit.m_TwitterObj = Child(unit.gameObject, "twitter");
            unit.m_TwitterMentKey = "SHARE_TWITTER_MENT";
            // The share-button array holds the same objects as the units' m_TwitterObj, so a
            // change to one is seen through the other.
            home.m_TwitterButton[i] = unit.m_TwitterObj;
            home.m_ScreenShot[i] = Child(unit.gameObject, "shot", typeof(screenShot)).GetComponent<screenShot>();
        }
        home.m_GoldPackBtn = Child(root, "goldPack");
        root.SetActive(true);
        return root;
    }

    public static GameObject EpisodeSelect()
    {
        GameObject root = new GameObject("scene_episode_select");
        root.SetActive(false);
        Episode_Select_Event select = root.AddComponent<Episode_Select_Event>();
        select.mStoryManager = StoryRig.StoryManager(root);
        select.gObjEpisodeStoryPanel = Child(root, "storyPanel");
        // The story panel starts hidden; the first episode pick opens it.
        select.gObjEpisodeStoryPanel.SetActive(false);
        // EPISODE_NO 1 to 10: the seven episodes, with a date round (item_date) after every second one.
        string[] items = { "item_1", "item_2", "item_date", "item_3", "item_4", "item_date", "item_5", "item_6", "item_date", "item_7" };
        select.gObjItems = new GameObject[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            GameObject item = new GameObject(items[i]);
            // Each slot is a new object that is then parented, so the three item_date slots are
            // separate objects; gObjItems index i matches EPISODE_NO i + 1.
            item.transform.SetParent(Child(root, "items").transform, false);
            Child(item, "on", typeof(BoxCollider2D));
            // Every slot has an on button with a collider and a hidden clear mark; the tests
            // expect on for the current slot and the clear mark for passed ones.
            Child(item, "off/clear").SetActive(false);
            select.gObjItems[i] = item;
        }
        select.gObjDoodles = Child(root, "doodles");
        Child(select.gObjDoodles, "img", typeof(UI2DSprite));
        select.gObjSelectGroup = Child(root, "selectGroup");
        // Six partner choices, select_1 to select_6, each with an item_select button.
        for (int m = 1; m <= 6; m++) Child(select.gObjSelectGroup, "select_" + m + "/item_select");
        select.gObjSelectGroup.SetActive(false);
        // The tests expect this lock hidden once five ENDING_MAN flags are set.
        select.gObjHiddenLock = Child(root, "hidden/lock");
        select.gObjSkip = Child(root, "skip");
        select.gObjSkip.SetActive(false);
        root.SetActive(true);
        return root;
    }

    /// <summary>The board: 18 squares item_man_date (men 1 to 6, dates 1 to 3) along a line.</summary>
    public static GameObject DateMarble()
    {
        GameObject root = new GameObject("scene_date_marble");
        root.SetActive(false);
        DateMarble_Event board = root.AddComponent<DateMarble_Event>();
        board.spawnPoint = Child(root, "spawn");
        board.gObjDice = Child(root, "dice", typeof(Die_d6));
        board.gObjDice.SetActive(false);
        board.gObjMarker = Child(root, "board/marker");
        board.gObjGoDiceBtn = Child(root, "diceBtn");
        Child(board.gObjGoDiceBtn, "lock").SetActive(false);
        board.gObjDataStartPopup = Panel(root, "dateStart");
        // The date-start popup's labels and profile sprite are filled by the screen; the tests
        // read boxGroup/title.
        foreach (string label in new[] { "title", "comment1", "comment2" }) Child(board.gObjDataStartPopup, "boxGroup/" + label, typeof(UILabel));
        Child(board.gObjDataStartPopup, "boxGroup/profile", typeof(UISprite));
        board.items = new GameObject[18];
        for (int i = 0; i < 18; i++)
        {
            // Square i is named item_(i/3+1)_(i%3+1): i = 7 gives item_3_2, that is man 3, date 2.
            // It sits at x = 10 * i, so the marker's position after a move can be compared with
            // its square's position.
            GameObject item = Child(root, "board/item_" + (i / 3 + 1) + "_" + (i % 3 + 1), typeof(BoxCollider2D));
            item.transform.localPosition = new Vector3(i * 10, 0, 0);
            // Colliders start off; the tests expect the square under the marker to be enabled once
            // the board opens.
            item.GetComponent<BoxCollider2D>().enabled = false;
            Child(item, "heart").SetActive(false);
            Child(item, "icon").SetActive(false);
            board.items[i] = item;
        }
        root.SetActive(true);
        return root;
    }

    public static GameObject Everyday()
    {
        GameObject root = new GameObject("scene_everyday");
        root.SetActive(false);
        Everyday_Event everyday = root.AddComponent<Everyday_Event>();
        everyday.gObjItems = new GameObject[7];
        // Creating the lock by path also creates item_n, which is taken back as the lock's parent,
        // so each item has a lock child.
        for (int i = 0; i < 7; i++) everyday.gObjItems[i] = Child(root, "items/item_" + (i + 1) + "/lock").transform.parent.gameObject;
        everyday.gObjEverydayPanel = Child(root, "panel");
        Child(everyday.gObjEverydayPanel, "logo");
        Child(everyday.gObjEverydayPanel, "contents/img", typeof(UI2DSprite));
        Child(everyday.gObjEverydayPanel, "contents/comment", typeof(UILabel));
        // The panel's img and comment receive each page's picture and text, and the logo shows on
        // the first page.
        everyday.gObjEverydayPanel.SetActive(false);
        // The page buttons, which the tests expect hidden at the first and last pages.
        everyday.gObjNext = Child(root, "panel/next");
        everyday.gObjPrev = Child(root, "panel/prev");
        root.SetActive(true);
        return root;
    }

    public static GameObject Album()
    {
        GameObject root = new GameObject("scene_album");
        root.SetActive(false);
        Elbum_Event album = root.AddComponent<Elbum_Event>();
        // The viewer has an Animation whose played clips the tests inspect, and an ObjectOnOff
        // that the tests call as the clips' animation events.
        album.gObjIllust = Child(root, "illustView", typeof(Animation), typeof(ObjectOnOff));
        album.gObjIllust.GetComponent<ObjectOnOff>().mAlbumSceneFlag = true;
        Child(album.gObjIllust, "illust", typeof(UI2DSprite));
        album.gObjIllust.SetActive(false);
        album.gObjMiniCut = Child(root, "miniCutView", typeof(Animation), typeof(ObjectOnOff));
        album.gObjMiniCut.GetComponent<ObjectOnOff>().mAlbumSceneFlag = true;
        Child(album.gObjMiniCut, "minicut", typeof(UI2DSprite));
        album.gObjMiniCut.SetActive(false);
        album.gObjProfileList = new GameObject[6];
        album.gObjMiniCutList = new GameObject[6];
        for (int m = 1; m <= 6; m++)
        {
            GameObject profile = Child(root, "profiles/profile" + m);
            foreach (string button in new[] { "profileMinicut_" + m, "date_" + m, "ending_" + m })
            {
                // Each profile has three picture buttons, profileMinicut_m, date_m and ending_m,
                // each with a lock and an img that starts hidden.
                Child(profile, "illustGroup/" + button + "/lock");
                Child(profile, "illustGroup/" + button + "/img", typeof(UISprite)).SetActive(false);
            }
            album.gObjProfileList[m - 1] = profile;
            // Each man's mini-cut list is a Layer and starts hidden; the tests expect it swapped
            // in for the profile and hidden again by back.
            GameObject minicuts = Child(root, "minicuts/list" + m, typeof(Layer));
            for (int k = 1; k <= 8; k++)
            {
                GameObject cut = Child(minicuts, "items/minicut_" + m + "_" + k);
                Child(cut, "lock");
                GameObject img = Child(cut, "img", typeof(UISprite));
                // Thumbnails are named thumb_m_k; the tests expect the profile button to take the
                // unlocked cut's name, for example thumb_1_2.
                img.GetComponent<UISprite>().spriteName = "thumb_" + m + "_" + k;
                img.SetActive(false);
            }
            minicuts.SetActive(false);
            album.gObjMiniCutList[m - 1] = minicuts;
        }
        root.SetActive(true);
        return root;
    }

    public static GameObject EndingSelect()
    {
        GameObject root = new GameObject("scene_ending_select");
        root.SetActive(false);
        EndingSelect_Event ending = root.AddComponent<EndingSelect_Event>();
        ending.gObjItems = new GameObject[6];
        for (int m = 1; m <= 6; m++)
        {
            ending.gObjItems[m - 1] = Child(root, "endings/ending_" + m);
            Child(ending.gObjItems[m - 1], "lock");
            // Each ending has a lock and a start button.
            Child(ending.gObjItems[m - 1], "ending_start");
        }
        root.SetActive(true);
        return root;
    }
}
