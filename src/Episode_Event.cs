/*
 * Plays one scripted story scene, row by row, from a dialog table. The scene can be an episode, a
 * date, the festival, an ending or a vacation, and callers pick it by setting the static fields
 * before the object is enabled. OnEnable picks a data file and key from mNowSceneData and hands
 * them to DataPaser; Start then reads the dialog list from DataInfo and either resumes a saved
 * episode or plays the current row. PlayStoryData draws the row at mIndex, storyNext moves to the
 * next row, and storyEnd hands off to a per-mode end method that saves progress and leaves the
 * scene. OnDisable clears the static inputs and removes the Twitter handlers that OnEnable added,
 * so handlers don't pile up across visits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Episode_Event : Scene
{
	/// <summary>
	/// Decides which data file and key OnEnable loads and which end method storyEnd calls.
	/// OnDisable sets NONE, which matches no case anywhere, so the file name and data key stay
	/// empty.
	/// </summary>
	public enum SCENE_DATA
	{
		NONE,
		EPISODE,
		DATE,
		FESTIVAL,
		ENDING,
		VACATION_PROLOGUE,
		VACATION
	}

	/// <summary>
	/// Does the drawing for each row: sound, background, popups, character, choices, illustration
	/// and talk.
	/// </summary>
	public StoryManager mStoryManager;

	public GameObject gObjGirl;
	public UILabel gObjFestivalLabel;

	public GameObject gObjContentsPanel;
	public GameObject gObjEverydayPanel;
	public GameObject gObjFestivalPanel;

	public GameObject gObjNext;
	public GameObject gObjSkip;

	public GameObject gObjEveryDayNext;
	public GameObject gObjEveryDayPrev;
	public GameObject gObjEveryDayEnd;

	public GameObject gObjIllustBtnGroup;

	public GameObject gObjHeart;

	/// <summary>
	/// PlayStoryData reads this list by position with mIndex, and reLoadPlayData and findStoryLine
	/// compare row idx against mIndex. The code therefore expects a row's idx to equal its
	/// position. Row 0 is never played directly, because mIndex starts at 1.
	/// </summary>
	List<DialogTable> mList_story;
	/// <summary>
	/// Holds the row being shown. OnClick reads its idx for choices, and the answer purchase reads
	/// its favor points.
	/// </summary>
	DialogTable mStory_data;

	/// <summary>
	/// Set while PlayStoryData is setting up a row. storyNext ignores taps while it is set.
	/// </summary>
	bool mCoroutineFlag;
	int mIndex = 1;
	/// <summary>
	/// Total of the choice points picked in this episode. episodeEnd adds it to the man's saved
	/// charm score.
	/// </summary>
	int mCharmPoint;
	/// <summary>
	/// Page of the post-episode everyday panel, kept between 0 (the logo) and 4.
	/// </summary>
	int mPageNo;
	string[] mEveryDayTalk;
	bool m_IsAddEvent = false;
	/// <summary>
	/// Background met while skipping. The next row that has no background of its own applies it,
	/// and then it is cleared.
	/// </summary>
	string mBackgroundSpriteName = string.Empty;
	/// <summary>
	/// Name of the scene the player came from. dateEnd and endingEnd use it to choose how to leave.
	/// </summary>
	public static string mJoinSceneName = string.Empty;

	//Twitter Test
	////////////////////////////////////
	static bool IsTwitterAuntifivated = false;

	/// <summary>
	/// Built in OnEnable as twitterKey_manNo, for example DATE_2. It is the prefs flag that marks
	/// the share reward as paid, and it is also the Localization key for the tweet text.
	/// </summary>
	string m_TwitterIllustKey = string.Empty;
	public GameObject mTwitterGroup;
	public UILabel m_RewardGoldLabel;
	/// <summary>
	/// Gold given once for a successful post.
	/// </summary>
	public int m_RewardGoldValue = 200;

	/// <summary>
	/// Static inputs are set by the caller before the scene is enabled. OnDisable resets them.
	/// </summary>
	public static SCENE_DATA mNowSceneData;
	public static int mDataManNo;
	public static int mSelectEpisodeNo;
	/// <summary>
	/// Episode progress read from prefs. It grows by one after an episode, or after a date played
	/// from the date board.
	/// </summary>
	int mEpisodeNo;
	public static int mSelectDateNo;
	public static bool mHappyEndingFlag;
	/// <summary>
	/// Festival rank from 1 to 4 found by checkCharm. It is 0 only for a negative look score.
	/// </summary>
	int mFestivalRank;

	void OnEnable()
	{
		// Unity calls OnEnable before Start, so the table request below is made before Start reads
		// the list.
		mEpisodeNo = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_NO);
		Debug.Log("mEpisodeNo : " + mEpisodeNo);

		string fileName = string.Empty;
		string dataKey = string.Empty;
		string twitterKey = string.Empty;

		int episodePlayCount = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_PLAY_COUNT);

		//Send Twitter Action
		////////////////////////////////////
		SA_Singleton<SPTwitter>.Instance.OnAuthCompleteAction += OnTwitterAuth;
		// OnDisable removes both handlers, so enabling the scene again doesn't add second copies.
		SA_Singleton<SPTwitter>.Instance.OnPostingCompleteAction += OnTwitterPost;

		switch (mNowSceneData)
		{
		case SCENE_DATA.EPISODE:
		{
			// The skip button only appears once endingEnd has raised the play count, that is,
			// after at least one full playthrough.
			if (0 < episodePlayCount)
			{
				gObjSkip.SetActive(true);
			}
			fileName = "Episode";
			// For man 2 and episode 3 this gives Ch2_episode_3.
			dataKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
				"Ch{0}_episode_{1}", 
				mDataManNo, 
				mSelectEpisodeNo).ToString();
			break;
		}
		case SCENE_DATA.DATE:
		{
			string dateStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
				"{0}_{1}_{2}", 
				MonoSingleton<PlayerPrefsManager>.Instance.DATE_ENTER, 
				mDataManNo, 
				mSelectDateNo).ToString();

			// Records that this date has been entered. The flag is only written if it isn't set
			// yet.
			if (!MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(dateStr))
			{
				MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(dateStr, true);
			}

			fileName = "Date";
			// Only dates and endings set a Twitter key. TwitterSend also loads an image only for
			// these two modes.
			twitterKey = "DATE";
			dataKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
				"Ch{0}_date_{1}", 
				mDataManNo, 
				mSelectDateNo).ToString();
			break;
		}
		case SCENE_DATA.FESTIVAL:
		{
			// Dresses the girl in her equipped items for both the festival prologue and the
			// result.
			girlLookChange();
			// FESTIVAL_START is false until the prologue has been watched, because festivalEnd
			// sets it. Both reward paths set it back to false, so the next festival starts with
			// the prologue again.
			if (!MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.FESTIVAL_START))
			{
				if (0 < episodePlayCount)
				{
					gObjSkip.SetActive(true);
				}
				fileName = "Festival";
				dataKey = "Event_pro";
			}
			else
			{
				mFestivalRank = checkCharm();
				string rankStr = string.Empty;
				// A rank of 0 matches no case, so the label is empty and the key becomes Event_0.
				switch (mFestivalRank)
				{
				case 1:
					{
						rankStr = "グランプリ";
						break;
					}
				case 2:
					{
						rankStr = "2位";
						break;
					}
				case 3:
					{
						rankStr = "3位";
						break;
					}
				case 4:
					{
						rankStr = "ランク外";
						break;
					}
				}
				gObjFestivalLabel.text = rankStr;
				fileName = "Festival";
				dataKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
					"Event_{0}", 
					mFestivalRank).ToString();
			}
			break;
		}
		case SCENE_DATA.ENDING:
		{
			fileName = "Ending";
			if (mHappyEndingFlag)
			{
				dataKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
					"Ch{0}_episode_end", 
					mDataManNo).ToString();
			}
			else
			{
				dataKey = "Solo_end";
			}
			twitterKey = "ENDING";
			break;
		}
		case SCENE_DATA.VACATION_PROLOGUE:
		{
			fileName = "Vacation";
			dataKey = "look_pro";
			break;
		}
		case SCENE_DATA.VACATION:
		{
			if (0 < episodePlayCount)
			{
				gObjSkip.SetActive(true);
			}
			fileName = "Vacation";

			// Counts owned items over 6 categories with 5 items each, so 30 prefs keys. With two
			// or more items, look_story1 plays; with one or none, look_story2 plays.
			int ownedItemCount = 0;
			for (int i = 1; i <= 6; i++)
			{
				for (int k = 1; k <= 5; k++)
				{
					string tmpKeyStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
						"{0}_{1}_{2}", 
						MonoSingleton<PlayerPrefsManager>.Instance.GIRL_ITEM, 
						i, 
						k).ToString();

					if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(tmpKeyStr))
					{
						ownedItemCount++;
					}
				}
			}

			if (2 <= ownedItemCount)
			{
				dataKey = "look_story1";
			}
			else
			{
				dataKey = "look_story2";
			}
			break;
		}
		}
		// Requests the chosen table. Start reads the resulting list.
		MonoSingleton<DataPaser>.Instance.getDataXMLTable(fileName, dataKey);
		//Twitter Key set
		//////////////////////////////////// 
		m_TwitterIllustKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
			"{0}_{1}", 
			twitterKey,
			mDataManNo).ToString();
		//Check Twitter Action
		/////////////////////////////////////////////////////////
		bool IsTwitterAlreadyAction = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(m_TwitterIllustKey);

		//Twitter Button Setting
		///////////////////////////////////////////////////////////
		mTwitterGroup.SetActive(!IsTwitterAlreadyAction);

		mStoryManager.ManLookChange();
	}

	void OnDisable()
	{
		// Resets the static inputs so that the next entry must set them again.
		mNowSceneData = SCENE_DATA.NONE;
		mDataManNo = 0;
		mSelectEpisodeNo = 0;
		mSelectDateNo = 0;
		mBackgroundSpriteName = string.Empty;
		mHappyEndingFlag = false;
		mJoinSceneName = string.Empty;

		//Release Event Setting
		SA_Singleton<SPTwitter>.Instance.OnAuthCompleteAction -= OnTwitterAuth;
		SA_Singleton<SPTwitter>.Instance.OnPostingCompleteAction -= OnTwitterPost;
	}

	void Start()
	{
		mList_story = MonoSingleton<DataInfo>.Instance.getDialogTableList();

		// An episode may have saved choices from an earlier session, so it goes through
		// checkSaveChoiceKey instead of starting at row 1.
		switch (mNowSceneData)
		{
		case SCENE_DATA.EPISODE:
			{
				checkSaveChoiceKey();
				break;
			}
		default:
			{
				StartCoroutine(PlayStoryData());
				break;
			}
		}
	}

	void Update()
	{
		// Sets the everyday arrows every frame from mPageNo. On page 0 the end button is left as
		// it is, on page 4 it is shown, and on pages 1 to 3 it is hidden.
		if(gObjEverydayPanel.activeSelf)
		{
			if(mPageNo <= 0)
			{
				gObjEveryDayPrev.SetActive(false);
				gObjEveryDayNext.SetActive(true);
			}
			else if(mPageNo >= 4)
			{
				gObjEveryDayPrev.SetActive(true);
				gObjEveryDayNext.SetActive(false);
				gObjEveryDayEnd.SetActive(true);
			}
			else
			{
				gObjEveryDayPrev.SetActive(true);
				gObjEveryDayNext.SetActive(true);
				gObjEveryDayEnd.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Each episode has three choice slots, EPISOCE_CHOICE_1 to _3, and OnClick fills each with
	/// "rowIdx_points". The loop keeps the last slot that isn't empty. If none is filled, the
	/// episode starts from row 1.
	/// </summary>
	void checkSaveChoiceKey()
	{
		string keyStr = string.Empty;
		for (int i = 1; i <= 3; i++)
		{
			string tmpKeyStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
				"{0}_{1}", 
				MonoSingleton<PlayerPrefsManager>.Instance.EPISOCE_CHOICE, 
				i).ToString();

			if (!string.Empty.Equals(MonoSingleton<PlayerPrefsManager>.Instance.getPrefsString(tmpKeyStr)))
			{
				keyStr = tmpKeyStr;
			}
		}

		if (string.Empty.Equals(keyStr))
		{
			StartCoroutine(PlayStoryData());
		}
		else
		{
			// Split index 2 is the slot number only when the EPISOCE_CHOICE prefix holds exactly
			// one underscore.
			int idx = int.Parse(keyStr.Split('_')[2]);
			// Replays the saved slots in order. mIndex ends one row past the last saved choice,
			// and the points are summed. For slots "12_5" and "30_10", mIndex becomes 31 and
			// mCharmPoint becomes 15.
			for (int i = 1; i <= idx; i++)
			{
				string tmpKeyStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
					"{0}_{1}", 
					MonoSingleton<PlayerPrefsManager>.Instance.EPISOCE_CHOICE, 
					i).ToString();

				string tmpStr = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsString(tmpKeyStr);
				mIndex = int.Parse(tmpStr.Split('_')[0]) + 1;
				mCharmPoint += int.Parse(tmpStr.Split('_')[1]);
			}
			reLoadPlayData();
		}
	}

	/// <summary>
	/// Walks the rows before mIndex and applies their backgrounds and music, so the scene looks as
	/// it would have at that point. It then plays the row whose idx matches. If no row matches,
	/// nothing plays.
	/// </summary>
	void reLoadPlayData()
	{
		for (int i = 0; i < mList_story.Count; i++)
		{
			if (mList_story[i].idx == mIndex)
			{
				StartCoroutine(PlayStoryData());
				return;
			}
			else
			{
				if (!string.Empty.Equals(mList_story[i].background))
				{
					mStoryManager.ChangeBackground(mList_story[i].background);
				}

				// Music on row 0 is not replayed.
				if (0 < i)
				{
					if (!string.Empty.Equals(mList_story[i].bgm))
					{
						mStoryManager.PlaySound(mList_story[i]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Sends each click to its handler by the name of the GameObject clicked.
	/// </summary>
	public override void OnClick(GameObject gui)
	{
		if ("next".Equals(gui.name))
		{
			storyNext();
		}
		else if (gui.name.IndexOf("select_") >= 0)
		{
			int pickNumber = int.Parse(gui.name.Split('_')[1]);
			// The reward comes from the button's child label named point, so the value shown is
			// the value added.
			int rewardPoint = int.Parse(gui.transform.FindChild("point").GetComponent<UILabel>().text);
			gObjHeart.transform.FindChild("txt").GetComponent<UILabel>().text = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
				"+{0}", 
				rewardPoint).ToString();
			gObjHeart.SetActive(true);
			
			mCharmPoint += rewardPoint;

			string choiceStr = string.Empty;
			// Stores the choice in the first empty slot as "rowIdx_points". checkSaveChoiceKey
			// reads this back to resume.
			for (int i = 1; i <= 3; i++)
			{
				string tmpKeyStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
					"{0}_{1}", 
					MonoSingleton<PlayerPrefsManager>.Instance.EPISOCE_CHOICE, 
					i).ToString();

				if (string.Empty.Equals(MonoSingleton<PlayerPrefsManager>.Instance.getPrefsString(tmpKeyStr)))
				{
					choiceStr = tmpKeyStr;
					break;
				}
			}

			string dataStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
				"{0}_{1}", 
				mStory_data.idx, 
				rewardPoint).ToString();

			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsString(choiceStr, dataStr);

			mStoryManager.gObjSelectGroup.SetActive(false);
			// PlayStoryData disabled the next collider on the choice row. It is turned back on
			// here, before moving on.
			gObjNext.GetComponent<BoxCollider2D>().enabled = true;
			storyNext();
		}
		else if ("answer".Equals(gui.name))
		{
			// Offers man item 3 for this man. buyAnswertemCallBack gets this table back as caller.
			Hashtable ht = new Hashtable();
			ht.Add("manNo", mDataManNo);
			ht.Add("itemNo", 3);

			MonoSingleton<Popup>.Instance.OpenPopUP("BuyManItemAnswer", null, buyAnswertemCallBack, ht);
		}
		else if ("everyday_next".Equals(gui.name)
			|| "everyday_prev".Equals(gui.name))
		{
			nextPrevEveryDay(gui.name);
		}
		else if ("everyday_end".Equals(gui.name))
		{
			MonoSingleton<SceneManager>.Instance.action(
				SceneManager.ACTION.ACTION_POPFORNAME, 
				"scene_home", 
				null, 
				0.5f);
		}
		else if ("skip".Equals(gui.name))
		{
			findStoryLine();
		}
		else if ("save".Equals(gui.name))
		{
			// Saves the texture of the illustration on screen to the device gallery as a png.
			Texture2D saveTexture2D = mStoryManager.gObjIllust.transform.FindChild("illust").GetComponent<UI2DSprite>().sprite2D.texture;
			ScreenshotManager.SaveImage(saveTexture2D, saveTexture2D.name, "png");

			MonoSingleton<Popup>.Instance.OpenPopUP("Notice", Localization.Get("ALBUM_SAVE"));
		}
		else if ("ending".Equals(gui.name))
		{
			storyEnd();
		}
	}

	/// <summary>
	/// Skip jumps ahead from the current row, which is checked too, to the first choice row (tag 0)
	/// or mini-cut row (tag 6), so choices and mini-cuts are never skipped. It keeps the last
	/// background passed so that PlayStoryData can restore it. If no such row is found, mIndex
	/// stays the same and the current row plays again.
	/// </summary>
	void findStoryLine()
	{
		for (int i = 0; i < mList_story.Count; i++)
		{
			if (0 < i)
			{
				if (i < mIndex)
				{
					continue;
				}

				// An end row reached during the skip finishes the scene at once, and no row is
				// played after it.
				if (10 == mList_story[i].end)
				{
					storyEnd();
					return;
				}

				if (!string.Empty.Equals(mList_story[i].background))
				{
					mBackgroundSpriteName = mList_story[i].background;
				}

				if (0 == mList_story[i].tag_type
					|| 6 == mList_story[i].tag_type)
				{
					mIndex = mList_story[i].idx;
					break;
				}
			}
		}
		StartCoroutine(PlayStoryData());
	}

	void buyAnswertemCallBack(bool bOK, object caller)
	{
		if (bOK)
		{
			Hashtable ht = caller as Hashtable;
			int manNum = (int)ht["manNo"];
			int itemNum = (int)ht["itemNo"];

			// The price comes from the GOLD_3000 string. If UseGold refuses, nothing is bought.
			int gold = int.Parse(MonoSingleton<Strings>.Instance.GOLD_3000);
			if (!MonoSingleton<StartMain>.Instance.UseGold(gold))
			{
				return;
			}

			string keyStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
				"{0}_{1}_{2}", 
				MonoSingleton<PlayerPrefsManager>.Instance.MAN_ITEM, 
				manNum, 
				itemNum).ToString();

			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(keyStr, true);
			
			// Picks the choice with the highest favor point. The strict compare keeps the first of
			// equal values, and if all values are 0 or less the first choice is used. For 5, 10,
			// 10 the index is 1, so 2 is passed on.
			int[] favorPointArray = new int[3] { mStory_data.favorPoint_0, 
				mStory_data.favorPoint_1, mStory_data.favorPoint_2 };
			int tmpFavorPoint = 0;
			int idx = 0;
			for (int i = 0; i < favorPointArray.Length; i++)
			{
				if (tmpFavorPoint < favorPointArray[i])
				{
					tmpFavorPoint = favorPointArray[i];
					idx = i;
				}
			}

			mStoryManager.mEpisodeSelectGroup.SetSelectGroupParam(manNum, idx + 1);
			mStoryManager.mEpisodeSelectGroup.checkAnswer();
		}
	}

	/// <summary>
	/// Draws row mIndex in a fixed order: end check, sound, background, popup or mini-cut,
	/// character, animation, choice, illustration and talk. Each StoryManager coroutine is waited
	/// for before the next step starts. mCoroutineFlag blocks storyNext until the talk is set.
	/// </summary>
	public IEnumerator PlayStoryData()
	{
		mCoroutineFlag = true;

		Debug.Log(mIndex);
		mStory_data = mList_story[mIndex];

		Debug.Log(mStory_data.end);
		if (10 == mStory_data.end)
		{
			storyEnd();
			yield break;
		}

		//Sound Play
		mStoryManager.PlaySound(mStory_data);

		//BackGround Panel Setting
		if (!string.Empty.Equals(mStory_data.background))
		{
			yield return StartCoroutine(mStoryManager.Background(mStory_data));
		}
		else
		{
			// A row with no background of its own uses a background remembered by findStoryLine,
			// once only.
			if (!string.Empty.Equals(mBackgroundSpriteName))
			{
				yield return StartCoroutine(mStoryManager.Background(
					MonoSingleton<StartMain>.Instance.findBackground(mBackgroundSpriteName)));
				mBackgroundSpriteName = string.Empty;
			}
		}

		//MiniPopup OR MiniCut Panel Setting
		if (!string.Empty.Equals(mStory_data.symbol_img))
		{
			if (5 == mStory_data.tag_type)
			{
				yield return StartCoroutine(mStoryManager.OpenMiniPopup(mStory_data.symbol_img));
			}
			else if (6 == mStory_data.tag_type)
			{
				// Records that this man's mini-cut for this episode has been seen.
				string minicutStrKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
					"{0}_{1}_{2}", 
					MonoSingleton<PlayerPrefsManager>.Instance.MINICUT, 
					mDataManNo, 
					mSelectEpisodeNo).ToString();
				
				if(!MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(minicutStrKey))
				{
					MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(minicutStrKey, true);
				}
				yield return StartCoroutine(mStoryManager.OpenMiniCut(mStory_data.symbol_img));
			}
		}

		//Character Setting
		yield return StartCoroutine(mStoryManager.SetCharacter(mStory_data));
		//Character Animation
		if (0 < mStory_data.ani)
		{
			mStoryManager.SetAniEffect(mStory_data);
		}

		//Check Select
		if (0 == mStory_data.tag_type)
		{
			// On a choice row only the select buttons can move the story on. OnClick turns the
			// next collider back on.
			gObjNext.GetComponent<BoxCollider2D>().enabled = false;
			mStoryManager.SelectGroup(mStory_data, mDataManNo);
		}

		//Illust Group Setting
		if (!string.Empty.Equals(mStory_data.illust))
		{
			string keyStr = string.Empty;
			// Records the illustration as unlocked under the date or ending key for this man.
			switch (mNowSceneData)
			{
			case SCENE_DATA.DATE:
				{
					keyStr = MonoSingleton<PlayerPrefsManager>.Instance.DATE_ILLUST;
					break;
				}
			case SCENE_DATA.ENDING:
				{
					keyStr = MonoSingleton<PlayerPrefsManager>.Instance.ENDING_ILLUST;
					break;
				}
			}

			string illustKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
				"{0}_{1}", 
				keyStr, 
				mDataManNo).ToString();
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(illustKey, true);

			mStoryManager.OpenIllust(mStory_data);
		}

		//Talk Group Setting
		mStoryManager.SetTalkAndName(mStory_data);

		mCoroutineFlag = false;
	}

	void OnTwitterPost(TWResult res)
	{
		Debug.Log("OnTwitterPost : " + res.IsSucceeded);
		if (res.IsSucceeded)
		{
			OnPostingSuccess();
		}
		else
		{
			MonoSingleton<Popup>.Instance.OpenPopUP("Notice", Localization.Get("SHARE_TWITTER_FAIL"));
		}
	}

	/// <summary>
	/// Pays the share reward, then sets the key flag so that OnEnable hides the share buttons on
	/// later visits.
	/// </summary>
	public void OnPostingSuccess()
	{
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsGold(m_RewardGoldValue);
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(m_TwitterIllustKey, true);
		MonoSingleton<StartMain>.Instance.titleView.viewGoldUI();

		MonoSingleton<Popup>.Instance.OpenPopUP(
			"Notice", 
			string.Format(Localization.Get("COMMON_GET-GOLD"), m_RewardGoldValue));
		mTwitterGroup.SetActive(false);
	}

	/// <summary>
	/// On success it stores the login in a static field, which lasts across scene instances, and
	/// retries the post.
	/// </summary>
	void OnTwitterAuth(TWResult res)
	{
		Debug.Log("1");
		Debug.Log("EpisodeEvent");
		Debug.Log("OnTwitterAuth : " + res.IsSucceeded);
		Debug.Log("2");

		if (res.IsSucceeded) 
		{
			Debug.Log("3");
			IsTwitterAuntifivated = true;
			Debug.Log("4");
			TwitterSend();
			Debug.Log("5");
		}
		else
		{
			Debug.Log("6");
		}
	}

	public void OnPostTwitters()
	{
		TwitterSend();
	}

	/// <summary>
	/// If there is no login yet, it starts one, and OnTwitterAuth calls back here once it succeeds.
	/// Otherwise it loads this man's date or ending image from Resources and posts it with the
	/// localized text. It then destroys the loaded texture.
	/// </summary>
	void TwitterSend()
	{
		if (!IsTwitterAuntifivated) 
		{
			SA_Singleton<SPTwitter>.Instance.AuthenticateUser(); 
		}
		else 
		{
			string texturePath = string.Empty;
			switch (mNowSceneData)
			{
			case SCENE_DATA.DATE:
				{
					//ex) IllustForTwitter/illust_b2_date_1
					texturePath = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
						"IllustForTwitter/illust_b{0}_date_1", 
						mDataManNo).ToString();
					break;
				}
			case SCENE_DATA.ENDING:
				{
					//ex) IllustForTwitter/illust_b2_end_1
					texturePath = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
						"IllustForTwitter/illust_b{0}_end_1", 
						mDataManNo).ToString();
					break;
				}
			}

			Texture2D tex = Resources.Load(texturePath, typeof(Texture2D)) as Texture2D;
			SA_Singleton<SPTwitter>.Instance.Post(Localization.Get(m_TwitterIllustKey), tex);
			Destroy(tex);
		}
	}

	public void storyNext()
	{
		// Taps that come while a row is still being set up are dropped, so a row can't be skipped
		// half-drawn.
		if (mCoroutineFlag)
			return;

		mIndex++;
		StartCoroutine(PlayStoryData());
	}

	public void storyEnd()
	{
		Debug.Log("Story End!!");
		// Stops further taps from moving the story on once the end has been reached.
		gObjNext.GetComponent<BoxCollider2D>().enabled = false;

		switch (mNowSceneData)
		{
		case SCENE_DATA.EPISODE:
			{
				episodeEnd();
				break;
			}
		case SCENE_DATA.DATE:
			{
				dateEnd();
				break;
			}
		case SCENE_DATA.FESTIVAL:
			{
				festivalEnd();
				break;
			}
		case SCENE_DATA.ENDING:
			{
				endingEnd();
				break;
			}
		case SCENE_DATA.VACATION_PROLOGUE:
			{
				vacationPrologueEnd();
				break;
			}
		case SCENE_DATA.VACATION:
			{
				vacationEnd();
				break;
			}
		}
	}

	public enum eRewardScore
	{
		/// <summary>
		/// Look score thresholds that checkCharm uses for ranks 1 to 3.
		/// </summary>
		First = 350, Second = 250, Third = 150, UnKnown = 151
	}

	/// <summary>
	/// Rank comes from the saved look score. A score of 350 or more gives 1st place only if the
	/// player owns any item from categories 1 to 4, otherwise 2nd. For example, 400 with no item
	/// gives 2, 300 gives 2, 200 gives 3, 0 gives 4, and a negative score gives 0.
	/// </summary>
	int checkCharm()
	{
		bool isLuckyCharm = false;
		for (int i = 1; i <= 4; i++)
		{
			for (int k = 1; k <= 5; k++)
			{
				string keyStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
					"{0}_{1}_{2}", 
					MonoSingleton<PlayerPrefsManager>.Instance.GIRL_ITEM, 
					i, 
					k).ToString();
				
				if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(keyStr))
				{
					isLuckyCharm = true;
					// Break only leaves the inner loop, but the flag is already true, so the
					// result is the same.
					break;
				}
			}
		}

		int rank = 0;
		int point = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(
			MonoSingleton<PlayerPrefsManager>.Instance.LOOK_CHARM_SCORE);

		if (point >= (int)eRewardScore.First)
		{
			if (isLuckyCharm)
			{
				rank = 1;
			}
			else
			{
				rank = 2;
			}
		}
		else if (point >= (int)eRewardScore.Second)
		{
			rank = 2;
		}
		else if (point >= (int)eRewardScore.Third)
		{
			rank = 3;
		}
		else if (point >= 0)
		{
			rank = 4;
		}

		return rank;
	}

	/// <summary>
	/// Clears the three choice slots so that the next episode starts fresh. It adds this episode's
	/// points to the man's charm score, moves progress on by one and sets EPISODE_SELECT_MAN_NO to
	/// 0. It then unlocks and opens the everyday pages for this episode and sends a stat naming the
	/// episode.
	/// </summary>
	void episodeEnd()
	{
		for (int i = 1; i <= 3; i++)
		{
			string tmpKeyStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
				"{0}_{1}", 
				MonoSingleton<PlayerPrefsManager>.Instance.EPISOCE_CHOICE, 
				i).ToString();

			if (!string.Empty.Equals(MonoSingleton<PlayerPrefsManager>.Instance.getPrefsString(tmpKeyStr)))
			{
				MonoSingleton<PlayerPrefsManager>.Instance.setPrefsString(tmpKeyStr, string.Empty);
			}
		}
		string keyStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
			"{0}_{1}", 
			MonoSingleton<PlayerPrefsManager>.Instance.CHARM_SCORE, 
			mDataManNo).ToString();
		int tmpPoint = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(keyStr);
		tmpPoint += mCharmPoint;

		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(keyStr, tmpPoint);

		mEpisodeNo++;
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(
			MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_NO, 
			mEpisodeNo);

		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(
			MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_SELECT_MAN_NO, 
			0);

		string everyDayEpisodeStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
			"{0}_{1}", 
			MonoSingleton<PlayerPrefsManager>.Instance.MAN_EVERYDAY, 
			mSelectEpisodeNo).ToString();
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(everyDayEpisodeStr, true);
		StartCoroutine(OpenEveryDay());

		string statsStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
			"에피소드 {0} 종료", 
			mSelectEpisodeNo).ToString();
		MonoSingleton<StartMain>.Instance.SendIgworkStats(
			StartMain.IGWORK_STATS_TYPE.FIRST_TIME_EXPERIENCE, 
			statsStr);
	}

	IEnumerator OpenEveryDay()
	{
		// Episode numbers start at 1, so episode 1 uses talk set 0.
		mEveryDayTalk = MonoSingleton<Strings>.Instance.MAN_EVERYDAY[mSelectEpisodeNo - 1];

		mPageNo = 0;
		// Page 0, the logo, is bound before the panel is shown, so it never appears with old
		// content.
		bindEveryDay(mPageNo);
		yield return StartCoroutine(MonoSingleton<StartMain>.Instance.fadeIn(null, 0.5f));
		MonoSingleton<StartMain>.Instance.titleView.setViewObject(false, false, false, false, false);

		gObjContentsPanel.SetActive(false);
		gObjEverydayPanel.SetActive(true);
		yield return StartCoroutine(MonoSingleton<StartMain>.Instance.fadeOut(null, 0.5f));
	}

	/// <summary>
	/// Keeps the page between 0 and 4 and then redraws it.
	/// </summary>
	void nextPrevEveryDay(string action)
	{
		if ("everyday_next".Equals(action))
		{
			mPageNo++;
			if (mPageNo >= 4)
			{
				mPageNo = 4;
			}
		}
		else if("everyday_prev".Equals(action))
		{
			mPageNo--;
			if (mPageNo <= 0)
			{
				mPageNo = 0;
			}
		}

		bindEveryDay(mPageNo);
	}

	void bindEveryDay(int pageNo)
	{
		if (0 == pageNo)
		{
			gObjEverydayPanel.transform.FindChild("logo").gameObject.SetActive(true);
			gObjEverydayPanel.transform.FindChild("contents").gameObject.SetActive(false);
		}
		else
		{
			gObjEverydayPanel.transform.FindChild("logo").gameObject.SetActive(false);
			gObjEverydayPanel.transform.FindChild("contents").gameObject.SetActive(true);

			//UI Setting
			string keyStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
				"cut_{0}_{1}", 
				mSelectEpisodeNo, 
				pageNo).ToString();
			gObjEverydayPanel.transform.FindChild("contents").FindChild("img").GetComponent<UI2DSprite>().sprite2D =
				MonoSingleton<StartMain>.Instance.findEveryDay(keyStr);

			//Text Setting
			// Page numbers index the talk lines directly, so each set needs at least five entries,
			// 0 to 4.
			string text = mEveryDayTalk[pageNo];
			text = text.Replace("USER_NAME", StartMain.USER_NAME);
			gObjEverydayPanel.transform.FindChild("contents").FindChild("comment").GetComponent<UILabel>().text = text;
		}
	}
	
	void dateEnd()
	{
		string keyStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
			"{0}_{1}_{2}", 
			MonoSingleton<PlayerPrefsManager>.Instance.DATE_CLEAR, 
			mDataManNo, 
			mSelectDateNo).ToString();
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(keyStr, true);

		// After a date, the player returns home when coming from the date board, or goes back when
		// coming from the album. Progress moves on only for a date played from the board, not for
		// a replay from the album.
		if ("scene_date_marble".Equals(mJoinSceneName))
		{
			mEpisodeNo++;
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(
				MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_NO, 
				mEpisodeNo);

			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(
				MonoSingleton<PlayerPrefsManager>.Instance.DATE_MARBLE_DICE,
				false);
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(
				MonoSingleton<PlayerPrefsManager>.Instance.DATE_MARBLE_GOLD,
				false);

			MonoSingleton<SceneManager>.Instance.action(
				SceneManager.ACTION.ACTION_POPFORNAME, 
				"scene_home", 
				null, 
				0.5f);
		}
		else if ("scene_album".Equals(mJoinSceneName))
		{
			MonoSingleton<StartMain>.Instance.onClickBackBtn();
		}
	}

	/// <summary>
	/// The first run only marks the prologue as watched and goes back. A later run plays the
	/// result.
	/// </summary>
	void festivalEnd()
	{
		//프롤로그 오프닝
		if (!MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(
			MonoSingleton<PlayerPrefsManager>.Instance.FESTIVAL_START))
		{
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(
				MonoSingleton<PlayerPrefsManager>.Instance.FESTIVAL_START, 
				true);
			MonoSingleton<StartMain>.Instance.onClickBackBtn();
		}
		else
		{
			StartCoroutine(festivalReward());
		}
	}

	IEnumerator festivalReward()
	{
		// mIsLoading stays set during the change to the festival panel. On the animation path it
		// is cleared only in festivalRewardOpenPopUp.
		MonoSingleton<SceneManager>.Instance.mIsLoading = true;
		gObjGirl.SetActive(false);
		yield return StartCoroutine(MonoSingleton<StartMain>.Instance.fadeIn(null, 0.5f));
		MonoSingleton<StartMain>.Instance.titleView.setViewObject(false, false, false, false, false);
		gObjContentsPanel.SetActive(false);
		gObjFestivalPanel.SetActive(true);

		yield return StartCoroutine(MonoSingleton<StartMain>.Instance.fadeOut(null, 0.5f));

		// Ranks below 4 play the reward animation. Rank 4 gets a plain notice from reward text 3
		// and no prize.
		if (4 > mFestivalRank)
		{
			//콘테스트 보상 연출 재생
			gObjFestivalPanel.GetComponent<Animation>().Play("Festival");
		}
		else
		{
			MonoSingleton<SceneManager>.Instance.mIsLoading = false;

			//프롤로그 오프닝 세팅
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(
				MonoSingleton<PlayerPrefsManager>.Instance.FESTIVAL_START, 
				false);
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(
				MonoSingleton<PlayerPrefsManager>.Instance.FESTIVAL_END,
				true);
			//입선
			string popupStr = MonoSingleton<Strings>.Instance.FESTIVAL_REWARD_MENT[mFestivalRank - 1];
			MonoSingleton<Popup>.Instance.OpenPopUP("Notice", popupStr, festivalRewardCallBack);
		}
	}

	/// <summary>
	/// Gives the prize for the rank. First place unlocks all five items of category 5 and sets the
	/// first-reward flag. Second place gives 300 gold and third place 200. It then resets the
	/// festival flags and opens the reward popup, passing the rank on.
	/// </summary>
	public void festivalRewardOpenPopUp()
	{
		MonoSingleton<SceneManager>.Instance.mIsLoading = false;

		switch (mFestivalRank)
		{
		case 1:
		{
			//New 캐릭 5개 티켓 선물
			for (int i = 1; i <= 5; i++)
			{
				string keyStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
					"{0}_{1}_{2}", 
					MonoSingleton<PlayerPrefsManager>.Instance.GIRL_ITEM, 
					5, 
					i).ToString();
				MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(keyStr, true);
			}
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(
				MonoSingleton<PlayerPrefsManager>.Instance.FESTIVAL_FIRST_REWARD, 
				true);
			break;
		}
		case 2:
		case 3:
		{
			int rewardGold = 0;
			if (mFestivalRank == 2)
			{
				rewardGold = 300;
			}
			else if (mFestivalRank == 3)
			{
				rewardGold = 200;
			}
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsGold(rewardGold);
			MonoSingleton<StartMain>.Instance.titleView.viewGoldUI();
			break;
		}
		}

		string popupStr = MonoSingleton<Strings>.Instance.FESTIVAL_REWARD_MENT[mFestivalRank - 1];
		//프롤로그 오프닝 세팅
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(
			MonoSingleton<PlayerPrefsManager>.Instance.FESTIVAL_START, 
			false);
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(
			MonoSingleton<PlayerPrefsManager>.Instance.FESTIVAL_END,
			true);

		MonoSingleton<Popup>.Instance.OpenPopUP(
			"FestivalReward", 
			popupStr, 
			festivalRewardCallBack, 
			mFestivalRank);
	}

	/// <summary>
	/// The popup result is ignored: closing it always goes back.
	/// </summary>
	void festivalRewardCallBack(bool bOK, object caller)
	{
		MonoSingleton<StartMain>.Instance.onClickBackBtn();
	}

	/// <summary>
	/// An album replay only goes back. Otherwise it raises the play count (this enables Skip on
	/// later runs) and marks this man's ending under a zero-based index. It then calls dataReset,
	/// sends the ending stat and returns to the intro scene with 5.0 as the last argument, where
	/// other exits pass 0.5.
	/// </summary>
	void endingEnd()
	{
		if ("scene_album".Equals(mJoinSceneName))
		{
			MonoSingleton<StartMain>.Instance.onClickBackBtn();
		}
		else
		{
			int episodePlayCount = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(
				MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_PLAY_COUNT);
			episodePlayCount++;
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(
				MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_PLAY_COUNT, 
				episodePlayCount);

			string endingManKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
				"{0}_{1}", 
				MonoSingleton<PlayerPrefsManager>.Instance.ENDING_MAN, 
				mDataManNo - 1).ToString();
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(endingManKey, true);

			MonoSingleton<PlayerPrefsManager>.Instance.dataReset();

			string statsStr = string.Empty;
			if (mHappyEndingFlag)
			{
				statsStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
					"{0} 해피 엔딩", 
					MonoSingleton<Strings>.Instance.MAN_NAME[mDataManNo - 1]).ToString();
			}
			else
			{
				statsStr = "솔로 엔딩";
			}

			MonoSingleton<StartMain>.Instance.SendIgworkStats(
				StartMain.IGWORK_STATS_TYPE.FIRST_TIME_EXPERIENCE, 
				statsStr);

			MonoSingleton<SceneManager>.Instance.action(
				SceneManager.ACTION.ACTION_POPFORNAME, 
				"scene_intro_main", 
				null, 
				5.0f);
		}
	}

	void vacationPrologueEnd()
	{
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(
			MonoSingleton<PlayerPrefsManager>.Instance.VACATION_PROLOGUE_END,
			true);
		MonoSingleton<StartMain>.Instance.onClickBackBtn();
	}

	void vacationEnd()
	{
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(
			MonoSingleton<PlayerPrefsManager>.Instance.VACATION_END,
			true);
		MonoSingleton<StartMain>.Instance.onClickBackBtn();
	}

	/// <summary>
	/// Stored choices are zero-based, so 1 is added to each. Slots 1 to 5 hold the accessory, top,
	/// pants, makeup and hair. For example, a stored 2 in slot 5 gives hair style 3.
	/// </summary>
	void girlLookChange()
	{
		int makeupNo = 1;
		int hairNo = 1;
		int clothesTopNo = 1;
		int clothesPantsNo = 1;
		int accessoryNo = 1;

		for (int i = 1; i <= 5; i++)
		{
			string keyStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
				"{0}_{1}", 
				MonoSingleton<PlayerPrefsManager>.Instance.GIRL_ITEM_ON, 
				i).ToString();
			int value = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(keyStr) + 1;

			switch (i)
			{
			case 1:
				{
					accessoryNo = value;
					break;
				}
			case 2:
				{
					clothesTopNo = value;
					break;
				}
			case 3:
				{
					clothesPantsNo = value;
					break;
				}
			case 4:
				{
					makeupNo = value;
					break;
				}
			case 5:
				{
					hairNo = value;
					break;
				}
			}
		}

		gObjGirl.GetComponent<Girl>().characterSetting(makeupNo, hairNo, clothesTopNo, clothesPantsNo, accessoryNo);
	}
}
