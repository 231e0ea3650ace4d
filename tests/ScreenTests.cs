/*
 * Screen-level tests that open each screen on the scene stack through Open with a ScreenRig
 * builder. They drive the screen with OnClick on button objects named as the screen expects. They
 * then check saved Prefs values, popup state on the main scene, and scene transitions. Each test
 * gets a fresh main scene with the server clock fixed, so day boundaries are fixed too. Values are
 * seeded in Prefs before a screen opens, because the screens read them as they start.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The title screen's attendance, ad count and first-play rules.</summary>
public class TitleScreenTests : ScreenTest
{
    /// <summary>
    /// The title root needs only Intro_Main; its checks are run by message name.
    /// </summary>
    Intro_Main Title() { return Open<Intro_Main>("scene_intro_main", () => new GameObject("scene_intro_main", typeof(Intro_Main))); }

    [Fact]
    public void DailyAttendancePays300OncePerServerDay()
    {
        Intro_Main title = Title();
        // Accepting the attend popup pays 300 gold and stores the start of the next server day as
        // the attend key. A second check the same day shows nothing; one after resuming the next
        // morning shows the popup again.
        title.SendMessage("checkAttend", null);
        Assert.True(Main.Popup.Attend.activeSelf);
        Yes();
        Assert.Equal(300, Prefs.getPrefsGold());
        Assert.Equal("2026-12-15 00:00:00", Prefs.getPrefsString(Prefs.ATTEND_KEY));

        title.SendMessage("checkAttend", null);
        Assert.False(Main.Popup.Attend.activeSelf);

        ResumeAt(new DateTime(2026, 12, 15, 8, 0, 0));
        title.SendMessage("checkAttend", null);
        Assert.True(Main.Popup.Attend.activeSelf);
    }

    [Fact]
    public void VideoAdCountResetsAfterItsTimeAndSeedsAreSetOnlyOnFirstPlay()
    {
        // With FIRST_PLAY already true, opening the title keeps the marker at 5. A video-ad key
        // earlier than the clock resets the count from 3 to 0.
        Prefs.setPrefsBoolean(Prefs.FIRST_PLAY, true);
        Prefs.setPrefsInt(Prefs.DATE_MARBLE_MARKER_POSITION, 5);
        Prefs.setPrefsString(Prefs.VIDEO_AD_KEY, "2026-12-14 00:00:00");
        Prefs.setPrefsInt(Prefs.VIDEO_AD_COUNT, 3);

        Intro_Main title = Title();
        Assert.Equal(0, Prefs.getPrefsInt(Prefs.VIDEO_AD_COUNT));
        Assert.Equal(5, Prefs.getPrefsInt(Prefs.DATE_MARBLE_MARKER_POSITION));

        // With the key moved forward to the next day's start, a fresh check leaves the count at 3.
        Prefs.setPrefsString(Prefs.VIDEO_AD_KEY, "2026-12-15 00:00:00");
        Prefs.setPrefsInt(Prefs.VIDEO_AD_COUNT, 3);
        title.SendMessage("checkVideoAdCount", null);
        Assert.Equal(3, Prefs.getPrefsInt(Prefs.VIDEO_AD_COUNT));
    }
}

/// <summary>Home and wardrobe.</summary>
public class HomeTests : ScreenTest
{
    Home_Event OpenHome() { return Open<Home_Event>("scene_home", ScreenRig.Home); }

    /// <summary>
    /// Parts 1 to 5 sit under items/ and the set item 6 directly under the set, as ScreenRig.Home
    /// builds them.
    /// </summary>
    static GameObject GirlItem(Home_Event home, int set, int item)
    {
        return home.gObjGirlItems[set - 1].transform.FindChild(item == 6 ? "item_" + set + "_6" : "items/item_" + set + "_" + item).gameObject;
    }

    /// <summary>
    /// The set number worn in slot n, 0 for none.
    /// </summary>
    int Slot(int n) { return Prefs.getPrefsInt(Prefs.GIRL_ITEM_ON + "_" + n); }

    [Fact]
    public void BuyingAGirlItemSpendsGoldAddsCappedCharmAndEquipsIt()
    {
        // Set 2 item 3 costs 6000 (10000 to 4000). Charm stops at 350, so 330 becomes 350, which
        // fills the slider to 1. The item goes straight into slot 3, and the title gold label
        // shows the new total.
        Prefs.setPrefsGold(10000);
        Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, 330);
        Home_Event home = OpenHome();
        GameObject item = GirlItem(home, 2, 3);
        Assert.True(Shown(item.transform, "btn/price"));

        home.OnClick(item);
        Assert.True(Main.Popup.BuyLook.activeSelf);
        Yes();

        Assert.Equal(4000, Prefs.getPrefsGold());
        Assert.True(Prefs.getPrefsBoolean(Prefs.GIRL_ITEM + "_2_3"));
        Assert.Equal(350, Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE));
        Assert.Equal(1f, home.uSliderCharm.value);
        Assert.Equal(2, Slot(3));
        Assert.True(Shown(item.transform, "btn/strip"));
        Assert.Equal("g_d3_1", home.gObjGirl.GetComponent<Girl>().clothes_pants.GetComponent<UISprite>().spriteName);
        Assert.Equal("4000", Main.TitleView.goldTxt.text);
    }

    [Fact]
    public void TooLittleGoldOffersGoldAndChangesNothing()
    {
        Prefs.setPrefsGold(100);
        Home_Event home = OpenHome();

        // With 100 gold, the first yes gives the not-enough-gold notice and the second opens the
        // gold shop; nothing is spent, owned or added.
        home.OnClick(GirlItem(home, 2, 3));
        Yes();
        Assert.Equal(Localization.Get("COMMON_NOT-ENOUGH-GOLD"), NoticeText);
        Yes();

        Assert.True(Main.Popup.BuyGold.activeSelf);
        Assert.Equal(100, Prefs.getPrefsGold());
        Assert.False(Prefs.getPrefsBoolean(Prefs.GIRL_ITEM + "_2_3"));
        Assert.Equal(0, Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE));

        Main.Popup.ClosePopUP(false);
        // The popup depth is taken before the answer-sheet attempt; a failed buy adds exactly one
        // popup, the notice.
        int depth = Main.Popup.popupStack.Count;
        home.OnClick(Button("buy_answer"));
        home.OnClick(Button("popup_answer_6"));
        Yes();
        Assert.Equal(depth + 1, Main.Popup.popupStack.Count);
        Assert.Equal(Localization.Get("COMMON_NOT-ENOUGH-GOLD"), NoticeText);
        Assert.False(Prefs.getPrefsBoolean(Prefs.MAN_ITEM + "_6_3"));
    }

    [Fact]
    public void AWholeSetIsBoughtEquippedAndStripped()
    {
        Prefs.setPrefsGold(30000);
        Prefs.setPrefsBoolean(Prefs.GIRL_ITEM + "_3_1", true);
        Home_Event home = OpenHome();
        // Clicking set 3's whole-set item, with only part 1 owned, shows the set description
        // notice.
        home.OnClick(GirlItem(home, 3, 6));
        Assert.Equal(Localization.Get("SETITEM-DESC"), NoticeText);
        Main.Popup.ClosePopUP(false);

        home.OnClick(GirlItem(home, 1, 6));
        // Set 1 as a whole costs 24000 (30000 to 6000), raises charm to 150 and fills slots 1 to 5
        // with set 1.
        Yes();
        Assert.Equal(6000, Prefs.getPrefsGold());
        Assert.Equal(150, Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE));
        for (int n = 1; n <= 5; n++) Assert.Equal(1, Slot(n));
        Assert.True(Shown(GirlItem(home, 1, 6).transform, "btn/strip"));

        // Clicking a worn part strips it: slot 2 goes to 0, and the whole-set button turns back to
        // put_on. A second click wears the part again.
        home.OnClick(GirlItem(home, 1, 2));
        Assert.Equal(0, Slot(2));
        Assert.Equal("g_d1_2", home.gObjGirl.GetComponent<Girl>().clothes_top.GetComponent<UISprite>().spriteName);
        Assert.True(Shown(GirlItem(home, 1, 6).transform, "btn/put_on"));
        home.OnClick(GirlItem(home, 1, 2));
        Assert.Equal(1, Slot(2));
        Assert.Equal("g_d2_2", home.gObjGirl.GetComponent<Girl>().clothes_top.GetComponent<UISprite>().spriteName);

        // The set item strips and then wears all five slots together.
        home.OnClick(GirlItem(home, 1, 6));
        for (int n = 1; n <= 5; n++) Assert.Equal(0, Slot(n));
        home.OnClick(GirlItem(home, 1, 6));
        for (int n = 1; n <= 5; n++) Assert.Equal(1, Slot(n));
    }

    [Fact]
    public void AMansLookIsBoughtWornAndStrippedAndAnAnswerSheetBought()
    {
        Prefs.setPrefsGold(10000);
        Home_Event home = OpenHome();
        home.OnClick(Button("Tab2"));
        GameObject look = home.gObjManItems[0].transform.FindChild("itemman_1_1").gameObject;
        Assert.True(Shown(look.transform, "btn/price"));

        // Man 1's look costs 4000 and is worn at once. The man preview popup opens and hides the
        // man on screen until OnPopupManClose.
        home.OnClick(look);
        Assert.True(Main.Popup.BuyManItemLook.activeSelf);
        Yes();
        EngineHost.RunFor(0.5f);
        Assert.Equal(6000, Prefs.getPrefsGold());
        Assert.True(Prefs.getPrefsBoolean(Prefs.MAN_ITEM + "_1_1"));
        Assert.Equal(1, Prefs.getPrefsInt(Prefs.MAN_ITEM_ON + "_1"));
        Assert.True(home.gObjSetPopupManPanel.activeSelf);
        Assert.False(home.gObjMans[0].activeSelf);
        home.OnPopupManClose();
        Assert.True(home.gObjMans[0].activeSelf);

        // A look click toggles it: off sets man 1's worn look to 0 and shows item 0's strip
        // button, and on sets it back to 1.
        home.OnClick(look);
        Assert.Equal(0, Prefs.getPrefsInt(Prefs.MAN_ITEM_ON + "_1"));
        Assert.True(Shown(home.gObjManItems[0].transform, "itemman_1_0/btn/strip"));
        home.OnClick(look);
        Assert.Equal(1, Prefs.getPrefsInt(Prefs.MAN_ITEM_ON + "_1"));

        home.OnClick(Button("buy_answer"));
        Assert.True(home.gObjAnswerPanel.activeSelf);
        // Man 2's answer sheet costs 3000 (6000 to 3000) and is stored as MAN_ITEM_2_3; the answer
        // panel then closes.
        home.OnClick(Button("popup_answer_2"));
        Yes();
        Assert.Equal(3000, Prefs.getPrefsGold());
        Assert.True(Prefs.getPrefsBoolean(Prefs.MAN_ITEM + "_2_3"));
        Assert.False(home.gObjAnswerPanel.activeSelf);
        Assert.True(home.mAnswerPopupUI.gObjLock[1].activeSelf);
        Assert.False(home.mAnswerPopupUI.gObjPirce[1].activeSelf);
    }

    [Fact]
    public void TheStoryButtonRoutesByEpisodeAndEndingStart()
    {
        Prefs.setPrefsInt(Prefs.EPISODE_NO, 3);
        // Episode 3 goes to episode select. Episode 11 with ending start -1 goes to ending select.
        // Episode 11 with ending start 4 plays man 4's happy ending directly.
        OpenHome().OnClick(Button("Story"));
        Settle(2f);
        Assert.Equal("scene_episode_select", Scenes.lastSceneName());

        Prefs.setPrefsInt(Prefs.EPISODE_NO, 11);
        Prefs.setPrefsInt(Prefs.ENDING_EPISODE_START, -1);
        OpenHome().OnClick(Button("Story"));
        Settle(2f);
        Assert.Equal("scene_ending_select", Scenes.lastSceneName());

        Prefs.setPrefsInt(Prefs.ENDING_EPISODE_START, 4);
        OpenHome().OnClick(Button("Story"));
        Settle(2f);
        Assert.Equal("scene_episode", Scenes.lastSceneName());
        Assert.Equal(Episode_Event.SCENE_DATA.ENDING, Episode_Event.mNowSceneData);
        Assert.Equal(4, Episode_Event.mDataManNo);
        Assert.True(Episode_Event.mHappyEndingFlag);
    }

    [Fact]
    public void TheReviewRewardIsPaidOnceAfterReturningFromTheLink()
    {
        Prefs.setPrefsInt(Prefs.EPISODE_NO, 4);
        OpenHome();
        // At episode 4, opening home asks for a review, and yes opens one link.
        Assert.Equal(Localization.Get("REVIEW"), NoticeText);
        Yes();
        Assert.Single(Application.OpenedUrls);

        // After two pause and resume cycles, the reward has been paid once, 500 gold, and
        // REVIEW_KEY marks it.
        for (int i = 0; i < 2; i++)
        {
            EngineHost.Pause(true);
            EngineHost.Pause(false);
            EngineHost.RunFor(1f);
        }

        Assert.Equal(500, Prefs.getPrefsGold());
        Assert.True(Prefs.getPrefsBoolean(Prefs.REVIEW_KEY));
    }

    [Fact]
    public void TheVacationEpisodeSwapsTheStoryEntryUntilItEnds()
    {
        // Episode 6 shows the vacation entry in place of the story, with no tip, and its button
        // plays the vacation prologue.
        Prefs.setPrefsInt(Prefs.EPISODE_NO, 6);
        Home_Event home = OpenHome();
        Assert.True(home.gObjVacation.activeSelf);
        Assert.False(home.gObjStory.activeSelf);
        Assert.False(Main.Popup.Tip.activeSelf);
        home.OnClick(Button("Vacation"));
        Settle(2f);
        Assert.Equal(Episode_Event.SCENE_DATA.VACATION_PROLOGUE, Episode_Event.mNowSceneData);

        Prefs.setPrefsBoolean(Prefs.VACATION_PROLOGUE_END, true);
        // Once the prologue has ended, opening home shows the tip.
        OpenHome();
        Assert.True(Main.Popup.Tip.activeSelf);

        Prefs.setPrefsBoolean(Prefs.VACATION_END, true);
        Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, 100);
        Prefs.setPrefsInt(Prefs.CHARM_SCORE + "_1", 80);
        // Once the vacation ends, the story entry returns and the charm popup opens.
        home = OpenHome();
        Assert.True(home.gObjStory.activeSelf);
        Assert.True(home.gObjCharmPanel.activeSelf);
        CharmPopupUI charm = home.gObjCharmPanel.GetComponentsInChildren<CharmPopupUI>(true)[0];
        Assert.True(charm.gObjHappy[0].activeSelf);
        Assert.False(charm.gObjHappy[1].activeSelf);
        // Man 2, at charm 0 with look charm 100, shows 100/260, about 0.385; man 1, at 80 more,
        // gets the happy mark.
        Assert.Equal(100f / 260f, charm.uSliderCharm[1].value, 3);
        Assert.True(Prefs.getPrefsBoolean(Prefs.VACATION_CHARM_POPUP));
    }

    [Fact]
    public void TheFestivalEpisodeOffersTheFestivalOrStartsIt()
    {
        // Episode 9 goes straight into the festival episode when home opens; once FESTIVAL_START
        // is set, home shows the festival popup and entry instead.
        Prefs.setPrefsInt(Prefs.EPISODE_NO, 9);
        OpenHome();
        Assert.Equal("scene_episode", Scenes.lastSceneName());
        Assert.Equal(Episode_Event.SCENE_DATA.FESTIVAL, Episode_Event.mNowSceneData);

        Prefs.setPrefsBoolean(Prefs.FESTIVAL_START, true);
        Home_Event home = OpenHome();
        Assert.True(Main.Popup.FestivalStart.activeSelf);
        Assert.True(home.gObjFestival.activeSelf);
        Assert.False(home.gObjStory.activeSelf);
    }

    [Fact]
    public void ThePremiumUniformSetBoughtRaisesTheCharmAndEquipsSet6()
    {
        Home_Event home = OpenHome();
        Popup_PremiumSet_Uniform offer = home.m_PopupRoot.GetComponentsInChildren<Popup_PremiumSet_Uniform>(true)[0];
        // SetDCValue fills the sale label, which the test expects to read 30% OFF.
        offer.SendMessage("SetDCValue", null);
        Assert.Equal("30% OFF", offer.m_SaleLabel.text);

        // The product is marked paid before OnConsume. The consume then sets charm to 175, puts
        // set 6 in slots 1 to 5, marks it owned and destroys the offer, with gold left at 0.
        Prime31.GoogleIAB.MarkPaidForTest("package_1");
        offer.OnConsume();
        EngineHost.RunFor(1f);

        Assert.Equal(175, Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE));
        for (int n = 1; n <= 5; n++) Assert.Equal(6, Slot(n));
        Assert.True(Prefs.getPrefsBoolean(Prefs.GIRL_ITEM + "_6_6"));
        Assert.True(offer == null);
        Assert.Equal(0, Prefs.getPrefsGold());
    }

    [Fact]
    public void AShareOfABuyPaysItsRewardAndAFailureShowsTheButtonAgain()
    {
        // Clearing the static auth flag makes the share authenticate first.
        SetStatic(typeof(Home_Event), "IsTwitterAuntifivated", false);
        Prefs.setPrefsGold(24000);
        Home_Event home = OpenHome();
        home.OnClick(GirlItem(home, 1, 6));
        Yes();
        // Set 1 costs all 24000 gold, and the info popup offers a share reward of 1000.
        Assert.Equal("1000", home.m_myItemInfoPop.m_RewardGoldLabel.text);

        home.OnMyItemTwitterUpload();
        // A successful share posts one message, pays 1000 and hides the share button.
        Assert.True(SA_Singleton<SPTwitter>.Instance.IsAuthed);
        Assert.Equal(new[] { "Shared my new look from the wardrobe.Download url." }, SA_Singleton<SPTwitter>.Instance.Posts);
        Assert.Equal(1000, Prefs.getPrefsGold());
        Assert.False(home.m_TwitterButton[0].activeSelf);

        // Hidden under another scene and shown again, home still hears the share's answer.
        Assert.True(Scenes.action(SceneManager.ACTION.ACTION_PUSHFORADD, "scene_episode"));
        Settle(2f);
        // Pop returns the same Home_Event, because push-for-add only hid it.
        Assert.Same(home, Pop<Home_Event>("scene_home"));
        // A failing share shows its button again with the fail notice and pays nothing.
        SA_Singleton<SPTwitter>.Instance.AnswerSucceeded = false;
        home.OnManItemTwitterUpload();
        Assert.True(home.m_TwitterButton[1].activeSelf);
        Assert.Equal(Localization.Get("SHARE_TWITTER_FAIL"), NoticeText);
        Assert.Equal(1000, Prefs.getPrefsGold());
    }
}

/// <summary>Episode select.</summary>
public class EpisodeSelectTests : ScreenTest
{
    Episode_Select_Event OpenSelect() { return Open<Episode_Select_Event>("scene_episode_select", ScreenRig.EpisodeSelect); }

    [Fact]
    public void TheFirstPickPlaysTheOpeningThenAsksForAPartner()
    {
        Prefs.setPrefsInt(Prefs.EPISODE_NO, 3);
        StartMain.USER_NAME = "Mika";
        Episode_Select_Event select = OpenSelect();
        // At episode 3 the third slot is on and the first is marked clear; the hidden lock stays
        // while no endings are seen.
        Assert.True(Shown(select.gObjItems[2].transform, "on"));
        Assert.True(Shown(select.gObjItems[0].transform, "off/clear"));
        Assert.False(Shown(select.gObjItems[5].transform, "on"));
        Assert.True(select.gObjHiddenLock.activeSelf);

        // The first pick plays two opening lines, the second with the user name filled in, then
        // shows the partner choices. Confirming partner 1 stores it and starts episode 1 with man
        // 1.
        select.OnClick(select.gObjItems[0].transform.FindChild("on").gameObject);
        Settle(2f);
        Assert.True(select.gObjEpisodeStoryPanel.activeSelf);
        Assert.Equal("A new term begins.", select.mStoryManager.uiLabelTalk.text);
        select.OnClick(Button("next"));
        Settle(1f);
        Assert.Equal("Mika, who will you spend the term with?", select.mStoryManager.uiLabelTalk.text);
        select.OnClick(Button("next"));
        Settle(2f);
        Assert.True(select.gObjSelectGroup.activeSelf);

        select.OnClick(select.gObjSelectGroup.transform.FindChild("select_1/item_select").gameObject);
        Assert.True(Main.Popup.EpisodeSelect.activeSelf);
        Yes();
        Settle(2f);

        Assert.Equal(1, Prefs.getPrefsInt(Prefs.EPISODE_SELECT_MAN_NO));
        Assert.Equal("scene_episode", Scenes.lastSceneName());
        Assert.Equal(Episode_Event.SCENE_DATA.EPISODE, Episode_Event.mNowSceneData);
        Assert.Equal(1, Episode_Event.mDataManNo);
        Assert.Equal(1, Episode_Event.mSelectEpisodeNo);
    }

    [Fact]
    public void ALaterPickGoesStraightToTheEpisodeAndTheDateItemToTheBoard()
    {
        Prefs.setPrefsInt(Prefs.EPISODE_SELECT_MAN_NO, 2);
        // With partner 2 stored, a pick goes straight to the episode; setting ENDING_MAN 0 to 4
        // lifts the hidden lock.
        for (int i = 0; i < 5; i++) Prefs.setPrefsBoolean(Prefs.ENDING_MAN + "_" + i, true);
        Episode_Select_Event select = OpenSelect();
        Assert.False(select.gObjHiddenLock.activeSelf);

        // Slot index 3 is item_3, so the episode is 3 and the man is the stored partner 2.
        select.OnClick(select.gObjItems[3].transform.FindChild("on").gameObject);
        Settle(2f);
        Assert.Equal("scene_episode", Scenes.lastSceneName());
        Assert.Equal(2, Episode_Event.mDataManNo);
        Assert.Equal(3, Episode_Event.mSelectEpisodeNo);

        select = Pop<Episode_Select_Event>("scene_episode_select");
        // FindChild returns the first item_date slot; a date slot opens the board rather than an
        // episode.
        select.OnClick(select.transform.FindChild("items/item_date/on").gameObject);
        Settle(2f);
        Assert.Equal("scene_date_marble", Scenes.lastSceneName());
    }
}

/// <summary>The date board.</summary>
public class DateBoardTests : ScreenTest
{
    DateMarble_Event OpenBoard() { return Open<DateMarble_Event>("scene_date_marble", ScreenRig.DateMarble); }

    /// <summary>
    /// The marker's square index, 0 to 17.
    /// </summary>
    int Position { get { return Prefs.getPrefsInt(Prefs.DATE_MARBLE_MARKER_POSITION); } }

    /// <summary>
    /// With these looks owned, the board opens without the start popup, as the second test checks.
    /// </summary>
    void OwnAllLooks()
    {
        for (int m = 1; m <= 5; m++)
            for (int i = 1; i <= 2; i++) Prefs.setPrefsBoolean(Prefs.MAN_ITEM + "_" + m + "_" + i, true);
    }

    [Fact]
    public void ARollMovesTheMarkerRoundTheRingAndOpensTheDate()
    {
        // From square 17, a roll of f lands on (17 + f) % 18 = f - 1. For example, a 3 gives
        // square 2, which is man 1, date 3.
        Prefs.setPrefsInt(Prefs.DATE_MARBLE_MARKER_POSITION, 17);
        DateMarble_Event board = OpenBoard();
        Assert.True(Main.Popup.DateMarbleStart.activeSelf);
        Main.Popup.ClosePopUP(false);

        board.OnClick(Button("dice"));
        EngineHost.RunFor(8f);

        int face = Dice.Value("d6");
        Assert.InRange(face, 1, 6);
        Assert.Equal(face - 1, Position);
        // DATE_MARBLE_DICE records that a roll was made; the step and reroll test needs it set.
        Assert.True(Prefs.getPrefsBoolean(Prefs.DATE_MARBLE_DICE));
        Assert.Equal(board.items[face - 1].transform.localPosition, board.gObjMarker.transform.localPosition);
        Assert.True(board.gObjDataStartPopup.activeSelf);
        int man = (face - 1) / 3 + 1, date = (face - 1) % 3 + 1;
        // The popup title is taken from DATE_POPUP_MENT by man and date.
        Assert.Equal(MonoSingleton<Strings>.Instance.DATE_POPUP_MENT[man - 1][date - 1][0], board.gObjDataStartPopup.transform.FindChild("boxGroup/title").GetComponent<UILabel>().text);

        // Yes starts that date episode, which will return to the board.
        board.OnClick(Button("yes"));
        Settle(2f);
        Assert.Equal("scene_episode", Scenes.lastSceneName());
        Assert.Equal(Episode_Event.SCENE_DATA.DATE, Episode_Event.mNowSceneData);
        Assert.Equal(man, Episode_Event.mDataManNo);
        Assert.Equal(date, Episode_Event.mSelectDateNo);
        Assert.Equal("scene_date_marble", Episode_Event.mJoinSceneName);
    }

    [Fact]
    public void ClicksWalkTheShorterWayAndHiddenSquaresGiveRewards()
    {
        OwnAllLooks();
        Prefs.setPrefsInt(Prefs.DATE_MARBLE_MARKER_POSITION, 0);
        DateMarble_Event board = OpenBoard();
        Assert.False(Main.Popup.DateMarbleStart.activeSelf);
        Assert.True(board.items[0].GetComponent<BoxCollider2D>().enabled);

        // From 0, square 17 is one step back rather than 17 forward. Landing there the first time
        // pays 100 gold; clicking it again only shows the bonus notice.
        board.OnClick(board.items[17]);
        EngineHost.RunFor(3f);
        Assert.Equal(17, Position);
        Assert.Equal(100, Prefs.getPrefsGold());
        Assert.True(Main.Popup.DateMarbleGold.activeSelf);
        Main.Popup.ClosePopUP(false);

        board.OnClick(board.items[17]);
        EngineHost.RunFor(1f);
        Assert.Equal(Localization.Get("DATE_BONUS-GOLD"), NoticeText);
        Assert.Equal(100, Prefs.getPrefsGold());
        Main.Popup.ClosePopUP(false);

        board.OnClick(board.items[1]);
        EngineHost.RunFor(3f);
        Assert.Equal(1, Position);
        board.OnClick(Button("close"));

        // Seeding Random fixes the roll. Square 15 ends in a roll, so the marker ends that many
        // squares on, wrapping: 15 + 4 gives 1.
        UnityEngine.Random.InitState(7);
        board.OnClick(board.items[15]);
        EngineHost.RunFor(12f);
        Assert.Equal((15 + Dice.Value("d6")) % 18, Position);
    }

    [Fact]
    public void RerollsAndStepsCostGoldOrAnAdOnlyAfterTheFirstRoll()
    {
        OwnAllLooks();
        Prefs.setPrefsInt(Prefs.DATE_MARBLE_MARKER_POSITION, 3);
        Prefs.setPrefsGold(1500);
        DateMarble_Event board = OpenBoard();

        // Before any roll, both reroll and next only show the dice description.
        board.OnClick(Button("again"));
        Assert.Equal(Localization.Get("DATE_DICE_DESC"), NoticeText);
        Main.Popup.ClosePopUP(false);
        board.OnClick(Button("next"));
        Assert.Equal(Localization.Get("DATE_DICE_DESC"), NoticeText);
        Main.Popup.ClosePopUP(false);

        Prefs.setPrefsBoolean(Prefs.DATE_MARBLE_DICE, true);
        // After a roll, next offers a paid step: going by gold costs 1000 (1500 to 500) and moves
        // the marker from 3 to 4.
        board.OnClick(Button("next"));
        Assert.True(Shown(Main.Popup.DateMarbleNextPrev.transform, "boxGroup/next"));
        Main.Popup.DateMarbleNextPrev.GetComponent<DateMarbleNextPrev_Event>().OnClick(Button("go_gold"));
        EngineHost.RunFor(2f);
        Assert.Equal(4, Position);
        Assert.Equal(500, Prefs.getPrefsGold());

        // With 500 left, a reroll reports not enough gold, so a reroll costs more than 500.
        board.OnClick(Button("again"));
        Assert.Equal(Localization.Get("COMMON_NOT-ENOUGH-GOLD"), NoticeText);
        Main.Popup.ClosePopUP(false);

        Prefs.setPrefsInt(Prefs.VIDEO_AD_COUNT, 5);
        // With five ads already counted, the ad route fails with a notice. With 0, it counts one
        // ad and steps back from 4 to 3.
        board.OnClick(Button("prev"));
        Main.Popup.DateMarbleNextPrev.GetComponent<DateMarbleNextPrev_Event>().OnClick(Button("go_ad"));
        Assert.Equal(Localization.Get("MAIN_COUPON_FAIL_4"), NoticeText);
        Main.Popup.ClosePopUP(false);
        Prefs.setPrefsInt(Prefs.VIDEO_AD_COUNT, 0);
        board.OnClick(Button("prev"));
        Main.Popup.DateMarbleNextPrev.GetComponent<DateMarbleNextPrev_Event>().OnClick(Button("go_ad"));
        EngineHost.RunFor(2f);
        Assert.Equal(1, Prefs.getPrefsInt(Prefs.VIDEO_AD_COUNT));
        Assert.Equal(3, Position);
    }

    [Fact]
    public void EndAsksThenAdvancesTheEpisodeAndResetsTheRound()
    {
        OwnAllLooks();
        Prefs.setPrefsInt(Prefs.EPISODE_NO, 5);
        Prefs.setPrefsBoolean(Prefs.DATE_MARBLE_GOLD, true);
        DateMarble_Event board = OpenBoard();

        // End asks first, then moves episode 5 to 6, clears the dice and gold flags and pops the
        // board.
        board.OnClick(Button("end"));
        Assert.Equal(Localization.Get("DATE_END"), NoticeText);
        Yes();
        Settle(2f);

        Assert.Equal(6, Prefs.getPrefsInt(Prefs.EPISODE_NO));
        Assert.False(Prefs.getPrefsBoolean(Prefs.DATE_MARBLE_DICE));
        Assert.False(Prefs.getPrefsBoolean(Prefs.DATE_MARBLE_GOLD));
        Assert.Null(GameObject.Find("scene_date_marble"));
    }
}

/// <summary>Everyday comics.</summary>
public class EverydayTests : ScreenTest
{
    [Fact]
    public void AnUnlockedComicOpensAndPagesStopAtTheEnds()
    {
        // Only man 2's comic is unlocked, so only its lock is hidden.
        Prefs.setPrefsBoolean(Prefs.MAN_EVERYDAY + "_2", true);
        StartMain.USER_NAME = "Mika";
        Everyday_Event everyday = Open<Everyday_Event>("scene_everyday", ScreenRig.Everyday);
        Assert.False(Shown(everyday.gObjItems[1].transform, "lock"));
        Assert.True(Shown(everyday.gObjItems[0].transform, "lock"));

        everyday.OnClick(everyday.gObjItems[1]);
        Settle(2f);
        Assert.True(everyday.gObjEverydayPanel.activeSelf);
        Assert.True(Shown(everyday.gObjEverydayPanel.transform, "logo"));
        Assert.False(everyday.gObjPrev.activeSelf);

        // Five nexts run past comic 2's last page, 4. The page stops there and next hides, and the
        // comment has USER_NAME replaced by the user name.
        for (int i = 0; i < 5; i++) everyday.OnClick(Button("next"));
        EngineHost.Frame();
        Assert.Equal("cut_2_4", everyday.gObjEverydayPanel.transform.FindChild("contents/img").GetComponent<UI2DSprite>().sprite2D.name);
        Assert.Equal(Localization.Get("MAN_EVERYDAY_2-4").Replace("USER_NAME", "Mika"), everyday.gObjEverydayPanel.transform.FindChild("contents/comment").GetComponent<UILabel>().text);
        Assert.Contains("Mika", everyday.gObjEverydayPanel.transform.FindChild("contents/comment").GetComponent<UILabel>().text);
        Assert.False(everyday.gObjNext.activeSelf);

        // Five prevs return to the logo page with prev hidden.
        for (int i = 0; i < 5; i++) everyday.OnClick(Button("prev"));
        EngineHost.Frame();
        Assert.True(Shown(everyday.gObjEverydayPanel.transform, "logo"));
        Assert.False(everyday.gObjPrev.activeSelf);
    }
}

/// <summary>The album.</summary>
public class AlbumTests : ScreenTest
{
    Elbum_Event OpenAlbum()
    {
        return Open<Elbum_Event>("scene_album", ScreenRig.Album);
    }

    [Fact]
    public void UnlockedMiniCutsShowALockedOneGivesTheNoticeAndBackResetsTheTabs()
    {
        // Only man 1's mini-cut 2 is unlocked, so man 1's profile button shows its thumbnail and
        // man 2's stays hidden.
        Prefs.setPrefsBoolean(Prefs.MINICUT + "_1_2", true);
        Elbum_Event album = OpenAlbum();
        Transform profile = album.gObjProfileList[0].transform;
        Assert.True(Shown(profile, "illustGroup/profileMinicut_1/img"));
        Assert.Equal("thumb_1_2", profile.FindChild("illustGroup/profileMinicut_1/img").GetComponent<UISprite>().spriteName);
        Assert.False(Shown(album.gObjProfileList[1].transform, "illustGroup/profileMinicut_2/img"));

        // The profile button swaps the profile for man 1's list. A locked cut gives the graduate
        // notice, and an unlocked one opens in the viewer.
        album.OnClick(profile.FindChild("illustGroup/profileMinicut_1").gameObject);
        Assert.True(album.gObjMiniCutList[0].activeSelf);
        Assert.False(album.gObjProfileList[0].activeSelf);

        album.OnClick(album.gObjMiniCutList[0].transform.FindChild("items/minicut_1_1").gameObject);
        Assert.Equal(Localization.Get("MAIN_GRADUATE_MINICUT"), NoticeText);
        Main.Popup.ClosePopUP(false);
        album.OnClick(album.gObjMiniCutList[0].transform.FindChild("items/minicut_1_2").gameObject);
        Assert.Equal("minicut_b1_2", album.gObjMiniCut.transform.FindChild("minicut").GetComponent<UI2DSprite>().sprite2D.name);
        // After 5.5 seconds the viewer has played its close clip; ObjectOff is then called as the
        // clip's event would.
        EngineHost.RunFor(5.5f);
        Assert.Contains("MiniCutClose", album.gObjMiniCut.GetComponent<Animation>().PlayedClips);
        album.gObjMiniCut.GetComponent<ObjectOnOff>().ObjectOff();

        // Back from the open list restores the profile and stays in the album.
        Main.StartMain.onClickBackBtn();
        Settle(1f);
        Assert.True(album.gObjProfileList[0].activeSelf);
        Assert.False(album.gObjMiniCutList[0].activeSelf);
        Assert.Equal("scene_album", Scenes.lastSceneName());
    }

    /// <summary>Opens an unlocked picture and fires its open clip's animation event, as the engine does.</summary>
    static void OpenIllust(Elbum_Event album, string button)
    {
        // The man number follows the first underscore: date_1 gives profile1.
        album.OnClick(album.transform.FindChild("profiles/profile" + button.Split('_')[1] + "/illustGroup/" + button).gameObject);
        Assert.Contains("IllustOpen", album.gObjIllust.GetComponent<Animation>().PlayedClips);
        album.gObjIllust.GetComponent<ObjectOnOff>().IllustOpenEnd();
    }

    [Fact]
    public void AnOpenIllustrationBlocksBackAndIsSavedOrReplayed()
    {
        Prefs.setPrefsBoolean(Prefs.DATE_ILLUST + "_3", true);
        Prefs.setPrefsBoolean(Prefs.DATE_ILLUST + "_1", true);
        Prefs.setPrefsBoolean(Prefs.ENDING_ILLUST + "_1", true);
        Elbum_Event album = OpenAlbum();
        Transform dateButton = album.gObjProfileList[2].transform.FindChild("illustGroup/date_3");
        Assert.True(Shown(dateButton, "img"));
        Assert.False(Shown(album.gObjProfileList[1].transform, "illustGroup/date_2/img"));

        album.OnClick(dateButton.gameObject);
        Assert.True(album.gObjIllust.activeSelf);
        Assert.Equal("illust_b3_date_2", album.gObjIllust.transform.FindChild("illust").GetComponent<UI2DSprite>().sprite2D.name);
        // While a picture is open, back neither closes it nor sets mBackPressed.
        Main.StartMain.onClickBackBtn();
        Settle(1f);
        Assert.True(album.gObjIllust.activeSelf);
        Assert.False(Scenes.mBackPressed);

        // Save writes the shown picture as a PNG named after its sprite, under Screenshots in
        // persistentDataPath.
        album.OnClick(Button("save"));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Screenshots", "illust_b3_date_2.png")));

        album.OnClick(Button("illust"));
        Assert.Contains("IllustClose", album.gObjIllust.GetComponent<Animation>().PlayedClips);
        album.gObjIllust.GetComponent<ObjectOnOff>().ObjectOff();
        Assert.False(album.gObjIllust.activeSelf);

        OpenIllust(album, "date_1");
        // Story replays the picture's date and returns to the album; for an ending picture it
        // replays the happy ending.
        album.OnClick(Button("story"));
        Settle(2f);
        Assert.Equal("scene_episode", Scenes.lastSceneName());
        Assert.Equal(Episode_Event.SCENE_DATA.DATE, Episode_Event.mNowSceneData);
        Assert.Equal(1, Episode_Event.mDataManNo);
        Assert.Equal(1, Episode_Event.mSelectDateNo);
        Assert.Equal("scene_album", Episode_Event.mJoinSceneName);

        album = Pop<Elbum_Event>("scene_album");
        OpenIllust(album, "ending_1");
        album.OnClick(Button("story"));
        Settle(2f);
        Assert.Equal("scene_episode", Scenes.lastSceneName());
        Assert.Equal(Episode_Event.SCENE_DATA.ENDING, Episode_Event.mNowSceneData);
        Assert.True(Episode_Event.mHappyEndingFlag);
        Assert.Equal(1, Episode_Event.mDataManNo);
    }
}

/// <summary>Ending select.</summary>
public class EndingSelectTests : ScreenTest
{
    [Fact]
    public void EndingsUnlockedByCharmStartTheirEnding()
    {
        Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, 100);
        Prefs.setPrefsInt(Prefs.CHARM_SCORE + "_1", 80);
        Prefs.setPrefsInt(Prefs.CHARM_SCORE + "_2", 80);
        // With look charm 100 and 80 each for men 1 and 2, ending 1 opens, ending 2 stays locked,
        // and no notice appears.
        EndingSelect_Event ending = Open<EndingSelect_Event>("scene_ending_select", ScreenRig.EndingSelect);
        Assert.False(Shown(ending.gObjItems[0].transform, "lock"));
        Assert.True(Shown(ending.gObjItems[1].transform, "lock"));
        Assert.False(Main.Popup.Notice.activeSelf);

        // Starting ending 1 stores 1 as ENDING_EPISODE_START and plays the happy ending.
        ending.OnClick(ending.gObjItems[0].transform.FindChild("ending_start").gameObject);
        Settle(2f);

        Assert.Equal(1, Prefs.getPrefsInt(Prefs.ENDING_EPISODE_START));
        Assert.Equal("scene_episode", Scenes.lastSceneName());
        Assert.Equal(Episode_Event.SCENE_DATA.ENDING, Episode_Event.mNowSceneData);
        Assert.True(Episode_Event.mHappyEndingFlag);
    }

    [Fact]
    public void NoneUnlockedOffersTheSoloEnding()
    {
        Open<EndingSelect_Event>("scene_ending_select", ScreenRig.EndingSelect);
        // With nothing unlocked, the solo notice appears; closing it starts the non-happy ending
        // with man 0 and ending start 0.
        Assert.Equal(Localization.Get("ENDING_SOLO-DESC"), NoticeText);

        Main.Popup.OnClick(Button("close"));
        Settle(2f);

        Assert.Equal(0, Prefs.getPrefsInt(Prefs.ENDING_EPISODE_START));
        Assert.Equal("scene_episode", Scenes.lastSceneName());
        Assert.False(Episode_Event.mHappyEndingFlag);
        Assert.Equal(0, Episode_Event.mDataManNo);
    }
}
