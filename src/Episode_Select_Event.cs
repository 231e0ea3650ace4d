/*
 * Drives the episode selection scene. On start it reads the saved current episode, marks earlier
 * items cleared, turns the current one on and the later ones off, and unlocks the hidden character
 * once five endings are saved. Clicking an active item either opens the date marble scene, pushes
 * the episode scene for an already saved man, or, when no man is saved, loads the EpisodeStart
 * data and plays an intro story. The story plays one dialog row per storyNext until an end row
 * appears or skip is pressed. Closing it shows the select group, where the EpisodeSelect popup's
 * callback saves the man and pushes the episode scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Episode_Select_Event : Scene
{
	private void Start()
	{
		MonoSingleton<StartMain>.Instance.playBgm("01_myroom", false);
		int playCount = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_PLAY_COUNT);
		// The skip button appears only when EPISODE_PLAY_COUNT is above 0.
		if (playCount > 0)
		{
			this.gObjSkip.SetActive(true);
		}
		this.mEpisodeNo = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_NO);
		this.changeDoodlesSprite();
		this.checkItemList();
		this.checkHiddenCharacter();
		this.mStoryManager.ManLookChange();
	}

	public override void OnClick(GameObject gui)
	{
		if ("on".Equals(gui.name))
		{
			// The text after the first underscore in the parent's name picks the action; for
			// example, a parent named "x_3" selects episode 3, and "x_date" opens the date scene.
			string episodeKey = gui.transform.parent.name.Split('_')[1];
			if ("date".Equals(episodeKey))
			{
				MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_PUSH, "scene_date_marble", null, 0.5f);
			}
			else
			{
				this.mSelectEpisodeNo = int.Parse(episodeKey);
				int savedManNo = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_SELECT_MAN_NO);
				// A saved value of 0 means no man has been chosen yet, so the intro story plays
				// instead of the episode.
				if (savedManNo == 0)
				{
					string type = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("Episode_{0}", this.mSelectEpisodeNo).ToString();
					// This call runs before OpenStory reads the dialog list.
					MonoSingleton<DataPaser>.Instance.getDataXMLTable("EpisodeStart", type);
					base.StartCoroutine(this.OpenStory());
				}
				else
				{
					// The choice reaches the pushed scene through static fields on Episode_Event,
					// so they are set before the push.
					Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.EPISODE;
					Episode_Event.mDataManNo = savedManNo;
					Episode_Event.mSelectEpisodeNo = this.mSelectEpisodeNo;
					MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_PUSH, "scene_episode", null, 0.5f);
				}
			}
		}
		else if ("item_select".Equals(gui.name))
		{
			// The number in the parent's name goes to the popup as the caller and comes back to
			// episodeSelectCallBack as the man number.
			int caller = int.Parse(gui.transform.parent.name.Split('_')[1]);
			MonoSingleton<Popup>.Instance.OpenPopUP("EpisodeSelect", null, new Popup.CALLBACK(this.episodeSelectCallBack), caller, false);
		}
		else if ("next".Equals(gui.name))
		{
			this.storyNext();
		}
		else if ("lock".Equals(gui.name))
		{
			string body = Localization.Get("CHARACTER_ENDING-DESC");
			MonoSingleton<Popup>.Instance.OpenPopUP("FestivalStart", body, null, null, false);
		}
		else if ("skip".Equals(gui.name))
		{
			this.storyEnd();
		}
	}

	private void episodeSelectCallBack(bool bOK, object caller)
	{
		if (bOK)
		{
			// caller is the int boxed in OnClick, so the cast holds only while OnClick keeps
			// passing an int.
			int manNo = (int)caller;
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_SELECT_MAN_NO, manNo);
			Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.EPISODE;
			Episode_Event.mDataManNo = manNo;
			Episode_Event.mSelectEpisodeNo = this.mSelectEpisodeNo;
			MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_PUSH, "scene_episode", null, 0.5f);
		}
	}

	private void checkHiddenCharacter()
	{
		int endingCount = 0;
		// Ending flags are checked for indices 0 to 4, while item keys elsewhere start at 1.
		for (int i = 0; i < 5; i++)
		{
			string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}", MonoSingleton<PlayerPrefsManager>.Instance.ENDING_MAN, i).ToString();
			if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(key))
			{
				endingCount++;
			}
		}
		// All five flags must be set; with four, the lock stays visible.
		if (endingCount >= 5)
		{
			this.gObjHiddenLock.SetActive(false);
		}
	}

	private void changeDoodlesSprite()
	{
		string spriteName = string.Empty;
		// Episodes below 6 use the first doodle image, and 6 and above use the second.
		if (this.mEpisodeNo < 6)
		{
			spriteName = "bg_p5_1";
		}
		else
		{
			spriteName = "bg_p5_2";
		}
		this.gObjDoodles.transform.FindChild("img").GetComponent<UI2DSprite>().sprite2D = MonoSingleton<ResourceManager>.Instance.GetSpriteRes("Doodles", spriteName);
		this.gObjDoodles.SetActive(true);
	}

	private void checkItemList()
	{
		for (int i = 0; i < this.gObjItems.Length; i++)
		{
			// mEpisodeNo counts from 1; with episode 3, items 0 and 1 show off with their clear
			// mark, item 2 is on, and items from 3 onward are off.
			if (i == this.mEpisodeNo - 1)
			{
				this.gObjItems[i].transform.FindChild("on").gameObject.SetActive(true);
				this.gObjItems[i].transform.FindChild("off").gameObject.SetActive(false);
			}
			else
			{
				if (i < this.mEpisodeNo - 1)
				{
					this.gObjItems[i].transform.FindChild("off").FindChild("clear").gameObject.SetActive(true);
				}
				this.gObjItems[i].transform.FindChild("on").gameObject.SetActive(false);
				this.gObjItems[i].transform.FindChild("off").gameObject.SetActive(true);
			}
		}
	}

	private IEnumerator OpenStory()
	{
		this.mList_story = MonoSingleton<DataInfo>.Instance.getDialogTableList();
		// The story panel is switched on between the fade-in and the fade-out.
		yield return base.StartCoroutine(MonoSingleton<StartMain>.Instance.fadeIn(null, 0.5f));
		this.gObjEpisodeStoryPanel.SetActive(true);
		// The first row is started without waiting, so the fade-out runs while that row loads.
		base.StartCoroutine(this.PlayStoryData());
		yield return base.StartCoroutine(MonoSingleton<StartMain>.Instance.fadeOut(null, 0.5f));
	}

	public IEnumerator PlayStoryData()
	{
		// While this flag is true, storyNext ignores clicks, which keeps a row from being skipped
		// while it is still loading.
		this.mCoroutineFlag = true;
		// mIndex starts at 1, so playback begins with the list's second row, and nothing here
		// checks it against the list length.
		this.mStory_data = this.mList_story[this.mIndex];
		// A row whose end is 10 closes the story instead of showing, and the flag stays true, so
		// later next clicks do nothing.
		if (this.mStory_data.end == 10)
		{
			this.storyEnd();
			yield break;
		}
		this.mStoryManager.PlaySound(this.mStory_data);
		// The background is changed, and waited for, only when the row names one.
		if (!string.Empty.Equals(this.mStory_data.background))
		{
			yield return base.StartCoroutine(this.mStoryManager.Background(this.mStory_data));
		}
		yield return base.StartCoroutine(this.mStoryManager.SetCharacter(this.mStory_data));
		this.mStoryManager.SetTalkAndName(this.mStory_data);
		this.mCoroutineFlag = false;
	}

	public void storyNext()
	{
		if (this.mCoroutineFlag)
		{
			return;
		}
		// The index moves only after the previous row has finished, so each accepted click
		// advances exactly one row.
		this.mIndex++;
		base.StartCoroutine(this.PlayStoryData());
	}

	public void storyEnd()
	{
		base.StartCoroutine(this.CloseStory());
	}

	private IEnumerator CloseStory()
	{
		yield return base.StartCoroutine(MonoSingleton<StartMain>.Instance.fadeIn(null, 0.5f));
		this.gObjEpisodeStoryPanel.SetActive(false);
		this.gObjDoodles.SetActive(false);
		this.gObjSelectGroup.SetActive(true);
		// Switches off the collider on every item's "on" child, so items cannot be clicked once
		// the select group is showing.
		this.checkBtnColider(false);
		yield return base.StartCoroutine(MonoSingleton<StartMain>.Instance.fadeOut(null, 0.5f));
	}

	private void checkBtnColider(bool flag)
	{
		for (int i = 0; i < this.gObjItems.Length; i++)
		{
			this.gObjItems[i].transform.FindChild("on").GetComponent<BoxCollider2D>().enabled = flag;
		}
	}

	public StoryManager mStoryManager;

	public GameObject gObjEpisodeStoryPanel;

	public GameObject[] gObjItems;

	public GameObject gObjDoodles;

	public GameObject gObjSelectGroup;

	public GameObject gObjHiddenLock;

	public GameObject gObjSkip;

	private List<DialogTable> mList_story;

	private DialogTable mStory_data;

	private bool mCoroutineFlag;

	private int mIndex = 1;

	private int mEpisodeNo;

	private int mSelectEpisodeNo;
}
