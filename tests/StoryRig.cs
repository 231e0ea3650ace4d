/*
 * Builds, under inactive roots, the object trees that the prologue and story scene components
 * expect, assigning their fields by hand and creating the children their FindChild paths name.
 * StoryManager builds the shared tree of background, talk labels, six character slots, choices,
 * illustration, mini popup, mini cut and cameras, and both Prologue and Episode call it. Each root
 * stays inactive while components and children are added and is activated only at the end, so the
 * scene components' start-up code sees a complete tree. Children are created through
 * MainScene.Child with slash-separated paths.
 */
using UnityEngine;

/// <summary>Builds the objects that the story scenes' fields and FindChild paths read.</summary>
public static class StoryRig
{
    /// <summary>
    /// Slot i of gObjMans gets the object named here at index i, so the order decides which
    /// character each index reaches.
    /// </summary>
    static readonly string[] ManObjectNames = { "Dohyeon", "Yeolmae", "Hajun", "Ino", "ParkJin", "Haemin" };

    static GameObject Child(GameObject parent, string path, params System.Type[] components) { return MainScene.Child(parent, path, components); }

    public static StoryManager StoryManager(GameObject root)
    {
        GameObject go = Child(root, "StoryManager", typeof(StoryManager));
        StoryManager story = go.GetComponent<StoryManager>();
        story.gObjBackGround = Child(go, "background", typeof(UI2DSprite));
        story.uiLabelName = Child(go, "talk/name", typeof(UILabel)).GetComponent<UILabel>();
        story.uiLabelTalk = Child(go, "talk/line", typeof(UILabel)).GetComponent<UILabel>();
        // The loop count of 6 must equal the length of ManObjectNames; a larger count would index
        // past its end.
        story.gObjMans = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject man = Child(go, "men/" + ManObjectNames[i], typeof(Man), typeof(UIPanel));
            Man m = man.GetComponent<Man>();
            // AniObj carries the Animation, and face, face_ani and clothes sit under it; black is
            // nested under clothes, and face_ani gets no components.
            Child(man, "AniObj", typeof(Animation));
            m.face = Child(man, "AniObj/face", typeof(UISprite));
            m.faceAni = Child(man, "AniObj/face_ani");
            m.clothes = Child(man, "AniObj/clothes", typeof(UI2DSprite));
            m.black = Child(man, "AniObj/clothes/black", typeof(UI2DSprite));
            story.gObjMans[i] = man;
        }
        story.gObjSelectGroup = Child(go, "selectGroup", typeof(Episode_SelectGroup));
        Episode_SelectGroup selectGroup = story.gObjSelectGroup.GetComponent<Episode_SelectGroup>();
        selectGroup.gObjAnswer = Child(story.gObjSelectGroup, "answer");
        // The choices are named select_1 to select_3 but stored in slots 0 to 2, hence i - 1.
        selectGroup.gObjSelects = new GameObject[3];
        for (int i = 1; i <= 3; i++)
        {
            GameObject select = Child(story.gObjSelectGroup, "select_" + i);
            Child(select, "txt", typeof(UILabel));
            Child(select, "point", typeof(UILabel));
            Child(select, "icon");
            Child(select, "black");
            selectGroup.gObjSelects[i - 1] = select;
        }
        // The choice group, illustration, mini popup and mini cut all start hidden; the save test
        // relies on the illustration becoming active only after the story advances.
        story.gObjSelectGroup.SetActive(false);
        story.mEpisodeSelectGroup = selectGroup;
        // The illustration group's illust sprite and ending label exist only as children, reached
        // by path rather than through a field.
        story.gObjIllust = Child(go, "illustGroup", typeof(Animation));
        Child(story.gObjIllust, "illust", typeof(UI2DSprite));
        Child(story.gObjIllust, "btnGroup/ending/Label", typeof(UILabel));
        story.gObjIllust.SetActive(false);
        story.gObjMiniPopup = Child(go, "miniPopup", typeof(Animation));
        Child(story.gObjMiniPopup, "symbol/img", typeof(UISprite));
        story.gObjMiniPopup.SetActive(false);
        story.gObjMiniCut = Child(go, "miniCut", typeof(Animation));
        Child(story.gObjMiniCut, "minicut", typeof(UI2DSprite));
        story.gObjMiniCut.SetActive(false);
        // Array order sets each camera's index: 0 and 2 carry CameraShake, while 1 carries an
        // Animation.
        story.mCameras = new[]
        {
            Child(go, "camera0", typeof(Camera), typeof(CameraShake)).GetComponent<Camera>(),
            Child(go, "camera1", typeof(Camera), typeof(Animation)).GetComponent<Camera>(),
            Child(go, "camera2", typeof(Camera), typeof(CameraShake)).GetComponent<Camera>(),
        };
        return story;
    }

    /// <summary>The prologue scene's root, as its scene file would hold it.</summary>
    public static GameObject Prologue()
    {
        GameObject root = new GameObject("scene_prologue");
        // Kept inactive so Prologue_Event's start-up code does not run before its fields are
        // assigned; the root is activated just before returning.
        root.SetActive(false);
        Prologue_Event prologue = root.AddComponent<Prologue_Event>();
        prologue.mStoryManager = StoryManager(root);
        prologue.gObjSkip = Child(root, "skip");
        prologue.gObjSkip.SetActive(false);
        prologue.gObjOriginal = Child(root, "OriginalPanel");
        prologue.gObjOriginal.SetActive(false);
        // The name input sits under OriginalPanel, so it is hidden together with that panel.
        prologue.uiInputUserName = Child(root, "OriginalPanel/input", typeof(UIInput)).GetComponent<UIInput>();
        prologue.gObjIDCard = Child(root, "IDCard");
        // The ID card's children, with their tweens, are reached by path only and start hidden
        // along with the card.
        Child(prologue.gObjIDCard, "bg", typeof(TweenAlpha));
        Child(prologue.gObjIDCard, "box", typeof(TweenScale));
        Child(prologue.gObjIDCard, "box/idcard", typeof(UI2DSprite));
        Child(prologue.gObjIDCard, "box/profile", typeof(UILabel));
        prologue.gObjIDCard.SetActive(false);
        root.SetActive(true);
        return root;
    }

    /// <summary>The story scene's root (episode, date, festival, ending, vacation), as its scene file would hold it.</summary>
    public static GameObject Episode()
    {
        GameObject root = new GameObject("scene_episode");
        root.SetActive(false);
        Episode_Event episode = root.AddComponent<Episode_Event>();
        episode.mStoryManager = StoryManager(root);
        // The girl object comes from ScreenRig.Girl, not from this class.
        episode.gObjGirl = ScreenRig.Girl(root, "girl");
        episode.gObjFestivalLabel = Child(root, "festivalLabel", typeof(UILabel)).GetComponent<UILabel>();
        episode.gObjContentsPanel = Child(root, "contents");
        episode.gObjEverydayPanel = Child(root, "everyday");
        Child(episode.gObjEverydayPanel, "logo");
        Child(episode.gObjEverydayPanel, "contents/img", typeof(UI2DSprite));
        Child(episode.gObjEverydayPanel, "contents/comment", typeof(UILabel));
        episode.gObjEveryDayNext = Child(episode.gObjEverydayPanel, "everyday_next");
        episode.gObjEveryDayPrev = Child(episode.gObjEverydayPanel, "everyday_prev");
        episode.gObjEveryDayEnd = Child(episode.gObjEverydayPanel, "everyday_end");
        episode.gObjEverydayPanel.SetActive(false);
        episode.gObjFestivalPanel = Child(root, "festival", typeof(Animation));
        episode.gObjFestivalPanel.SetActive(false);
        // The next button sits under the contents panel and carries a BoxCollider2D.
        episode.gObjNext = Child(root, "contents/next", typeof(BoxCollider2D));
        episode.gObjSkip = Child(root, "contents/skip");
        episode.gObjSkip.SetActive(false);
        episode.gObjIllustBtnGroup = Child(root, "illustBtnGroup");
        episode.gObjHeart = Child(root, "heart");
        Child(episode.gObjHeart, "txt", typeof(UILabel));
        episode.gObjHeart.SetActive(false);
        // The share group is left active; the sharing tests expect it visible on open and hidden
        // after a reward, and the reward gold label lives inside it.
        episode.mTwitterGroup = Child(root, "twitterGroup");
        episode.m_RewardGoldLabel = Child(root, "twitterGroup/gold", typeof(UILabel)).GetComponent<UILabel>();
        // Activating here runs the episode's start-up code only after every field above has been
        // set.
        root.SetActive(true);
        return root;
    }
}
