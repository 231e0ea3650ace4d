/*
 * Tests drive the story scenes through the scene stack and check both the dialogue on screen and
 * the values saved in Prefs. The constructor builds the main scene and registers factories for the
 * prologue, episode, home and title scenes by name. It then runs to the splash, so each test
 * starts from a ready stack. The static Episode_Event fields that choose the story mode, man and
 * episode or date are set before scene_episode is pushed. Clicks are simulated by passing freshly
 * named GameObjects to OnClick, and Settle advances engine time so coroutines and transitions can
 * finish before the asserts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Jobs 5 and 8: the prologue and story playback through StoryManager.</summary>
public class StoryTests : GameTest
{
    /// <summary>
    /// Kept so tests can inspect shared objects of the main scene, such as the black fade layer and
    /// the popup root.
    /// </summary>
    MainScene main;

    public StoryTests()
    {
        // The main scene is built before the registrations, so a later push of any registered name
        // can create that scene from its factory.
        main = MainScene.Build();
        EngineHost.RegisterScene("scene_prologue", StoryRig.Prologue);
        EngineHost.RegisterScene("scene_episode", StoryRig.Episode);
        // Home and the title scene are empty Scene objects, which is enough for the story scenes
        // to return to them and for lastSceneName checks.
        EngineHost.RegisterScene("scene_home", () => new GameObject("scene_home", typeof(Scene)));
        EngineHost.RegisterScene("scene_intro_main", () => new GameObject("scene_intro_main", typeof(Scene)));
        RunToSplash();
    }

    /// <summary>
    /// The handlers receive only a named object, so the name alone picks the action; a new empty
    /// GameObject is enough to simulate a click.
    /// </summary>
    static GameObject Button(string name) { return new GameObject(name); }

    /// <summary>
    /// The true argument includes inactive children, and the first StoryManager found is returned;
    /// this throws if the scene root is missing or holds no StoryManager.
    /// </summary>
    static StoryManager Story(string scene) { return GameObject.Find(scene).GetComponentsInChildren<StoryManager>(true)[0]; }

    /// <summary>
    /// Each scene in under is pushed first, in order, and then scene goes on top, with two seconds
    /// of settling after every push. Every push must report success. For example,
    /// Open("scene_episode", "scene_home") leaves home beneath the episode for the story to return
    /// to.
    /// </summary>
    void Open(string scene, params string[] under)
    {
        foreach (string name in under) { Assert.True(Scenes.action(SceneManager.ACTION.ACTION_PUSH, name)); Settle(2f); }
        Assert.True(Scenes.action(SceneManager.ACTION.ACTION_PUSH, scene));
        Settle(2f);
    }

    [Fact]
    public void ProloguePlaysItsRowsSavesTheNameAndGoesHome()
    {
        Scenes.action(SceneManager.ACTION.ACTION_PUSH, "scene_prologue");
        Settle(2f);
        Prologue_Event prologue = GameObject.Find("scene_prologue").GetComponent<Prologue_Event>();
        StoryManager story = Story("scene_prologue");
        // The first row's text is already shown after the push, with no click needed.
        Assert.Equal("The first morning at a new school.", story.uiLabelTalk.text);

        // One click reaches the row that asks for a name, which shows the gObjOriginal input
        // panel.
        prologue.OnClick(Button("next"));
        Settle(1f);
        Assert.True(prologue.gObjOriginal.activeSelf);
        prologue.uiInputUserName.value = "Mika";
        // Submitting hides the panel and saves USER_NAME, and the next row's text then contains
        // the typed name.
        prologue.inputUserName();
        Settle(2f);
        Assert.False(prologue.gObjOriginal.activeSelf);
        Assert.Equal("Mika", Prefs.getPrefsString(Prefs.USER_NAME));
        Assert.Equal("Nice to meet you, Mika.", story.uiLabelTalk.text);
        Assert.Equal("倉持　瑛太", story.uiLabelName.text);

        // The following click opens the ID card, whose profile label comes from a localization
        // key.
        prologue.OnClick(Button("next"));
        Settle(1f);
        Assert.True(prologue.gObjIDCard.activeSelf);
        Assert.Equal(Localization.Get("MAN_IDCARD_PROFILE_2"), prologue.gObjIDCard.transform.FindChild("box/profile").GetComponent<UILabel>().text);

        // Closing the card ends the prologue: episode 1 is saved, home becomes the last scene and
        // the prologue object no longer exists.
        prologue.OnClick(Button("IDCardClose"));
        Settle(2f);
        Assert.Equal(1, Prefs.getPrefsInt(Prefs.EPISODE_NO));
        Assert.Equal("scene_home", Scenes.lastSceneName());
        Assert.Null(GameObject.Find("scene_prologue"));
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Selects the regular-episode mode for a man and episode (man 1, episode 1 by default), then
    /// opens scene_episode above home.
    /// </summary>
    Episode_Event StartEpisode(int manNo = 1, int episodeNo = 1)
    {
        Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.EPISODE;
        Episode_Event.mDataManNo = manNo;
        Episode_Event.mSelectEpisodeNo = episodeNo;
        Open("scene_episode", "scene_home");
        return GameObject.Find("scene_episode").GetComponent<Episode_Event>();
    }

    [Fact]
    public void EpisodeChoiceAddsCharmIsSavedAndTheEndSavesProgress()
    {
        // With EPISODE_NO at 1, the end of this episode is checked to raise it to 2.
        Prefs.setPrefsInt(Prefs.EPISODE_NO, 1);
        Episode_Event episode = StartEpisode();
        StoryManager story = Story("scene_episode");
        Assert.Equal("Walk home with me, " + StartMain.USER_NAME + "?", story.uiLabelTalk.text);

        episode.OnClick(Button("next"));
        Settle(1f);
        // A choice row shows the select group and disables the next button's collider, so the row
        // cannot be clicked past.
        Assert.True(story.gObjSelectGroup.activeSelf);
        Assert.False(episode.gObjNext.GetComponent<BoxCollider2D>().enabled);
        episode.OnClick(story.gObjSelectGroup.transform.FindChild("select_2").gameObject);
        Settle(1f);
        // The saved choice joins the choice number and its charm, so select_2 with 25 is stored as
        // "2_25" under a key ending in the man number.
        Assert.Equal("2_25", Prefs.getPrefsString(Prefs.EPISOCE_CHOICE + "_1"));
        Assert.Equal("+25", episode.gObjHeart.transform.FindChild("txt").GetComponent<UILabel>().text);
        Assert.Equal("Then let us go.", story.uiLabelTalk.text);

        // Rows 4 to 6 are clicked through with longer waits, and one of them marks the mini cut
        // for man 1, episode 1 as seen.
        for (int row = 4; row <= 6; row++) { episode.OnClick(Button("next")); Settle(3f); }
        Assert.True(Prefs.getPrefsBoolean(Prefs.MINICUT + "_1_1"));
        episode.OnClick(story.gObjSelectGroup.transform.FindChild("select_3").gameObject);
        Settle(1f);
        episode.OnClick(Button("next"));
        Settle(2f);

        // The charm total adds both choices: 25 from select_2 plus 4 from select_3 gives 29.
        Assert.Equal(29, Prefs.getPrefsInt(Prefs.CHARM_SCORE + "_1"));
        Assert.Equal(2, Prefs.getPrefsInt(Prefs.EPISODE_NO));
        Assert.True(Prefs.getPrefsBoolean(Prefs.MAN_EVERYDAY + "_1"));
        // At the end the in-progress choice is cleared to empty, the everyday flag for man 1 is
        // set and the everyday panel is shown.
        Assert.Equal(string.Empty, Prefs.getPrefsString(Prefs.EPISOCE_CHOICE + "_1"));
        Assert.True(episode.gObjEverydayPanel.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RestartResumesAfterTheSavedChoiceWithItsCharm()
    {
        // A saved "2_25" makes the episode open on the row after that choice instead of at its
        // start.
        Prefs.setPrefsString(Prefs.EPISOCE_CHOICE + "_1", "2_25");
        Episode_Event episode = StartEpisode();
        StoryManager story = Story("scene_episode");
        Assert.Equal("Then let us go.", story.uiLabelTalk.text);

        // Calling storyEnd directly still adds the saved choice's 25 charm, so a resumed choice is
        // not lost.
        episode.storyEnd();
        Assert.Equal(25, Prefs.getPrefsInt(Prefs.CHARM_SCORE + "_1"));
    }

    [Fact]
    public void SkipStopsAtTheNextChoice()
    {
        Episode_Event episode = StartEpisode();
        StoryManager story = Story("scene_episode");

        // Skip advances rows until it reaches a choice row and then stops there with the select
        // group shown.
        episode.OnClick(Button("skip"));
        Settle(2f);

        Assert.True(story.gObjSelectGroup.activeSelf);
        Assert.Equal("Only if you carry my bag.", story.gObjSelectGroup.transform.FindChild("select_2/txt").GetComponent<UILabel>().text);
    }

    /// <summary>
    /// Runs row as a nested coroutine and calls done only after it finishes, so state can be read
    /// exactly when SetCharacter ends.
    /// </summary>
    static System.Collections.IEnumerator Then(System.Collections.IEnumerator row, System.Action done) { yield return row; done(); }

    [Fact]
    public void EntrancesRunToTheirEndLeaveTheFadeAloneAndSkipUnknownNames()
    {
        Episode_Event episode = StartEpisode();
        StoryManager story = Story("scene_episode");

        // A first-part illustration fades in as the background while the next row's men enter.
        story.OpenIllust(new DialogTable { illust = "illust_b1_date_1" });
        float secondX = 0f;
        // tag_type 1 places the two men at positions 0 and 2. The second man's x is read when the
        // coroutine completes and must be 200.
        DialogTable entrance = new DialogTable { tag_type = 1, character_1 = "倉持　瑛太", chrPos_1 = 0, character_2 = "九条　奏", chrPos_2 = 2 };
        episode.StartCoroutine(Then(story.SetCharacter(entrance), () => secondX = story.gObjMans[1].transform.localPosition.x));
        Settle(2f);
        Assert.Equal(200f, secondX);
        // The black fade layer stays inactive throughout the entrance.
        Assert.False(main.Black.activeSelf);

        // tag_type 4 with names that are not among the men must finish without logging an
        // exception, leaving the third man object active.
        DialogTable hit = new DialogTable { tag_type = 4, character_1 = "山田　花子", character_2 = "日向　旬" };
        episode.StartCoroutine(story.SetCharacter(hit));
        Settle(1f);
        Assert.True(story.gObjMans[2].activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void DateEndMarksTheDateClearedForThatMan()
    {
        // Date mode for man 1, date 1, entered from the marble date scene at episode 3 with the
        // dice flag set.
        Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.DATE;
        Episode_Event.mDataManNo = 1;
        Episode_Event.mSelectDateNo = 1;
        Episode_Event.mJoinSceneName = "scene_date_marble";
        Prefs.setPrefsInt(Prefs.EPISODE_NO, 3);
        Prefs.setPrefsBoolean(Prefs.DATE_MARBLE_DICE, true);
        Open("scene_episode", "scene_home");
        Episode_Event episode = GameObject.Find("scene_episode").GetComponent<Episode_Event>();
        StoryManager story = Story("scene_episode");

        episode.OnClick(Button("next"));
        Settle(1f);
        // The first click shows the illustration and records it in the date illustration flag for
        // man 1.
        Assert.True(story.gObjIllust.activeSelf);
        Assert.True(Prefs.getPrefsBoolean(Prefs.DATE_ILLUST + "_1"));
        for (int i = 0; i < 2; i++) { episode.OnClick(Button("next")); Settle(2f); }

        // Two more clicks end the date. The clear and enter flags for man 1, date 1 are set, home
        // is pushed, EPISODE_NO goes from 3 to 4 and the dice flag is cleared.
        Assert.True(Prefs.getPrefsBoolean(Prefs.DATE_CLEAR + "_1_1"));
        Assert.True(Prefs.getPrefsBoolean(Prefs.DATE_ENTER + "_1_1"));
        Assert.Equal("scene_home", Scenes.lastSceneName());
        Assert.Equal(4, Prefs.getPrefsInt(Prefs.EPISODE_NO));
        Assert.False(Prefs.getPrefsBoolean(Prefs.DATE_MARBLE_DICE));

        // A replay from the album leaves the progress as it was.
        Prefs.setPrefsBoolean(Prefs.DATE_MARBLE_DICE, true);
        Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.DATE;
        Episode_Event.mDataManNo = 1;
        Episode_Event.mSelectDateNo = 1;
        Episode_Event.mJoinSceneName = "scene_album";
        // Only scene_episode is pushed this time, on top of the stack the first run left.
        Open("scene_episode");
        episode = GameObject.Find("scene_episode").GetComponent<Episode_Event>();
        for (int i = 0; i < 3; i++) { episode.OnClick(Button("next")); Settle(2f); }
        // Entered from scene_album, three clicks leave EPISODE_NO at 4 and the dice flag still
        // set.
        Assert.Equal(4, Prefs.getPrefsInt(Prefs.EPISODE_NO));
        Assert.True(Prefs.getPrefsBoolean(Prefs.DATE_MARBLE_DICE));
    }

    /// <summary>
    /// Each row gives the look charm, whether girl item 2_3 is owned, the expected rank and its
    /// label. At 350 charm the item decides first place, since 350 without it ranks second. 250 is
    /// also second, 150 third, and 100 falls outside the ranks.
    /// </summary>
    [Theory]
    [InlineData(350, true, 1, "グランプリ")]
    [InlineData(350, false, 2, "2位")]
    [InlineData(250, false, 2, "2位")]
    [InlineData(150, false, 3, "3位")]
    [InlineData(100, false, 4, "ランク外")]
    public void FestivalRanksByLookCharmAndGirlItems(int lookCharm, bool ownsItem, int rank, string rankText)
    {
        Prefs.setPrefsBoolean(Prefs.FESTIVAL_START, true);
        Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, lookCharm);
        if (ownsItem) Prefs.setPrefsBoolean(Prefs.GIRL_ITEM + "_2_3", true);
        Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.FESTIVAL;
        Open("scene_episode", "scene_home");
        Episode_Event episode = GameObject.Find("scene_episode").GetComponent<Episode_Event>();

        Assert.Equal(rankText, episode.gObjFestivalLabel.text);
        Assert.Equal("The contest results are in.", Story("scene_episode").uiLabelTalk.text);
        // Only ranks 1 to 3 have a reward popup to open.
        if (rank < 4)
        {
            episode.festivalRewardOpenPopUp();
            Assert.True(main.Popup.FestivalReward.activeSelf);
        }
        // Rank 1 grants girl item 5_1, rank 2 gives 300 gold and rank 3 gives 200, while ranks 1
        // and 4 must leave gold at 0.
        Assert.Equal(rank == 1, Prefs.getPrefsBoolean(Prefs.GIRL_ITEM + "_5_1"));
        Assert.Equal(rank == 2 ? 300 : rank == 3 ? 200 : 0, Prefs.getPrefsGold());
    }

    [Fact]
    public void EndingResetsProgressKeepsItsIllustrationAndReturnsToTheTitle()
    {
        // Ending for man 5 with the happy flag, starting at episode 11 with 300 charm, and with
        // the title and home scenes beneath the episode.
        Prefs.setPrefsInt(Prefs.EPISODE_NO, 11);
        Prefs.setPrefsInt(Prefs.CHARM_SCORE + "_5", 300);
        Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.ENDING;
        Episode_Event.mDataManNo = 5;
        Episode_Event.mHappyEndingFlag = true;
        Open("scene_episode", "scene_intro_main", "scene_home");
        Episode_Event episode = GameObject.Find("scene_episode").GetComponent<Episode_Event>();

        for (int i = 0; i < 3; i++) { episode.OnClick(Button("next")); Settle(1f); }
        // Twelve more seconds let the ending sequence run out before the checks.
        Settle(12f);

        // The ending resets EPISODE_NO and man 5's charm to 0 and counts one play through.
        Assert.Equal(0, Prefs.getPrefsInt(Prefs.EPISODE_NO));
        Assert.Equal(0, Prefs.getPrefsInt(Prefs.CHARM_SCORE + "_5"));
        Assert.Equal(1, Prefs.getPrefsInt(Prefs.EPISODE_PLAY_COUNT));
        // ENDING_MAN is keyed by index 4 for man 5, while ENDING_ILLUST uses 5.
        Assert.True(Prefs.getPrefsBoolean(Prefs.ENDING_MAN + "_4"));
        Assert.True(Prefs.getPrefsBoolean(Prefs.ENDING_ILLUST + "_5"));
        Assert.Equal("scene_intro_main", Scenes.lastSceneName());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void EveryTableTheGameOpensIsThereAndEndsWithItsEndRow()
    {
        // Lists every dialogue table: for each of six men, seven episodes, three dates and one
        // ending, plus seven shared episode starts, giving 6 * 11 + 7 = 73. Dates and endings also
        // name an illustration that must appear in some row.
        var tables = new List<(string folder, string file, string illust)>();
        for (int m = 1; m <= 6; m++)
        {
            for (int e = 1; e <= 7; e++) tables.Add(("Episode", "Ch" + m + "_episode_" + e, null));
            for (int d = 1; d <= 3; d++) tables.Add(("Date", "Ch" + m + "_date_" + d, "illust_b" + m + "_date_2"));
            tables.Add(("Ending", "Ch" + m + "_episode_end", "illust_b" + m + "_end_2"));
        }
        for (int e = 1; e <= 7; e++) tables.Add(("EpisodeStart", "Episode_" + e, null));

        // The best answers of a partner's seven episodes, on top of a full look, open that partner's ending.
        int[] bestCharm = new int[6];
        foreach (var table in tables)
        {
            // getDataXMLTable loads the table that getDialogTableList then returns, and the last
            // row's end field must be 10.
            MonoSingleton<DataPaser>.Instance.getDataXMLTable(table.folder, table.file);
            List<DialogTable> rows = MonoSingleton<DataInfo>.Instance.getDialogTableList();
            Assert.Equal(10, rows[rows.Count - 1].end);
            if (table.illust != null) Assert.Contains(rows, row => row.illust == table.illust);
            // For episodes, the man's index is taken from the file name's third character, so
            // "Ch3_episode_1"[2] is '3', giving index 2. Each row adds its highest favor point to
            // that index.
            if (table.folder == "Episode")
                foreach (DialogTable row in rows) bestCharm[table.file[2] - '1'] += System.Math.Max(row.favorPoint_0, System.Math.Max(row.favorPoint_1, row.favorPoint_2));
        }
        Strings strings = MonoSingleton<Strings>.Instance;
        // Girl max charm plus the best episode charm must reach each man's ending threshold, which
        // is parsed from a string; the message names the partner that fails.
        for (int m = 0; m < 6; m++) Assert.True(strings.GIRL_MAX_CHARM + bestCharm[m] >= int.Parse(strings.ENDING_TOTAL_CHARM[m]), "partner " + (m + 1));
    }
}
