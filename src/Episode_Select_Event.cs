using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Token: 0x0200025F RID: 607
public class Episode_Select_Event : Scene
{
	// Token: 0x060006C5 RID: 1733 RVA: 0x0002CDF7 File Offset: 0x0002AFF7
	public Episode_Select_Event()
	{
	}

	// Token: 0x060006C6 RID: 1734 RVA: 0x0002CE04 File Offset: 0x0002B004
	private void Start()
	{
		MonoSingleton<StartMain>.Instance.playBgm("01_myroom", false);
		// The skip button appears only after at least one earlier episode play has been counted.
		int prefsInt = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_PLAY_COUNT);
		if (prefsInt > 0)
		{
			this.gObjSkip.SetActive(true);
		}
		this.mEpisodeNo = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_NO);
		this.changeDoodlesSprite();
		this.checkItemList();
		this.checkHiddenCharacter();
		this.mStoryManager.ManLookChange();
	}

	// Token: 0x060006C7 RID: 1735 RVA: 0x0002CE88 File Offset: 0x0002B088
	public override void OnClick(GameObject gui)
	{
		if ("on".Equals(gui.name))
		{
			// The parent is named like item_3 or item_date; the part after the first underscore
			// picks the episode or the date scene.
			string text = gui.transform.parent.name.Split(new char[]
			{
				'_'
			})[1];
			if ("date".Equals(text))
			{
				MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_PUSH, "scene_date_marble", null, 0.5f);
			}
			else
			{
				this.mSelectEpisodeNo = int.Parse(text);
				int prefsInt = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_SELECT_MAN_NO);
				// With no saved character yet, the opening dialogue plays first and the character
				// is chosen afterwards; otherwise the saved one is reused.
				if (prefsInt == 0)
				{
					string type = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("Episode_{0}", this.mSelectEpisodeNo).ToString();
					// Loads the EpisodeStart table for Episode_N; OpenStory then reads the
					// resulting dialog list.
					MonoSingleton<DataPaser>.Instance.getDataXMLTable("EpisodeStart", type);
					base.StartCoroutine(this.OpenStory());
				}
				else
				{
					Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.EPISODE;
					Episode_Event.mDataManNo = prefsInt;
					Episode_Event.mSelectEpisodeNo = this.mSelectEpisodeNo;
					MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_PUSH, "scene_episode", null, 0.5f);
				}
			}
		}
		else if ("item_select".Equals(gui.name))
		{
			// The caller id is the number in the parent name and comes back to
			// episodeSelectCallBack as the character number.
			int caller = int.Parse(gui.transform.parent.name.Split(new char[]
			{
				'_'
			})[1]);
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

	// Token: 0x060006C8 RID: 1736 RVA: 0x0002D078 File Offset: 0x0002B278
	private void episodeSelectCallBack(bool bOK, object caller)
	{
		if (bOK)
		{
			// Caller is boxed as an int by the item_select branch, so this unboxing cast needs
			// exactly an int.
			int num = (int)caller;
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_SELECT_MAN_NO, num);
			Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.EPISODE;
			Episode_Event.mDataManNo = num;
			Episode_Event.mSelectEpisodeNo = this.mSelectEpisodeNo;
			MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_PUSH, "scene_episode", null, 0.5f);
		}
	}

	// Token: 0x060006C9 RID: 1737 RVA: 0x0002D0D4 File Offset: 0x0002B2D4
	private void checkHiddenCharacter()
	{
		int num = 0;
		// All five ending flags, ENDING_MAN_0 to ENDING_MAN_4, must be set to remove the hidden
		// lock.
		for (int i = 0; i < 5; i++)
		{
			string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}", MonoSingleton<PlayerPrefsManager>.Instance.ENDING_MAN, i).ToString();
			if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(key))
			{
				num++;
			}
		}
		if (num >= 5)
		{
			this.gObjHiddenLock.SetActive(false);
		}
	}

	// Token: 0x060006CA RID: 1738 RVA: 0x0002D144 File Offset: 0x0002B344
	private void changeDoodlesSprite()
	{
		string text = string.Empty;
		// Episodes 1 to 5 use the first doodle background, 6 and later the second.
		if (this.mEpisodeNo < 6)
		{
			text = "bg_p5_1";
		}
		else
		{
			text = "bg_p5_2";
		}
		this.gObjDoodles.transform.FindChild("img").GetComponent<UI2DSprite>().sprite2D = MonoSingleton<ResourceManager>.Instance.GetSpriteRes("Doodles", text);
		this.gObjDoodles.SetActive(true);
	}

	// Token: 0x060006CB RID: 1739 RVA: 0x0002D19C File Offset: 0x0002B39C
	private void checkItemList()
	{
		for (int i = 0; i < this.gObjItems.Length; i++)
		{
			// mEpisodeNo is 1-based: episode 3 turns on item 2, marks items 0 and 1 clear and
			// leaves the rest off.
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

	// Token: 0x060006CC RID: 1740 RVA: 0x0002D2B8 File Offset: 0x0002B4B8
	private IEnumerator OpenStory()
	{
		this.mList_story = MonoSingleton<DataInfo>.Instance.getDialogTableList();
		yield return base.StartCoroutine(MonoSingleton<StartMain>.Instance.fadeIn(null, 0.5f));
		this.gObjEpisodeStoryPanel.SetActive(true);
		// Not awaited, so the first line starts building while the screen fades back in.
		base.StartCoroutine(this.PlayStoryData());
		yield return base.StartCoroutine(MonoSingleton<StartMain>.Instance.fadeOut(null, 0.5f));
		yield break;
	}

	// Token: 0x060006CD RID: 1741 RVA: 0x0002D2D3 File Offset: 0x0002B4D3
	public IEnumerator PlayStoryData()
	{
		this.mCoroutineFlag = true;
		// mIndex starts at 1, so entry 0 of the list is never shown.
		this.mStory_data = this.mList_story[this.mIndex];
		// An end value of 10 marks the last entry and closes the story instead of showing a line.
		if (this.mStory_data.end == 10)
		{
			this.storyEnd();
			yield break;
		}
		this.mStoryManager.PlaySound(this.mStory_data);
		if (!string.Empty.Equals(this.mStory_data.background))
		{
			yield return base.StartCoroutine(this.mStoryManager.Background(this.mStory_data));
		}
		yield return base.StartCoroutine(this.mStoryManager.SetCharacter(this.mStory_data));
		this.mStoryManager.SetTalkAndName(this.mStory_data);
		this.mCoroutineFlag = false;
		yield break;
	}

	// Token: 0x060006CE RID: 1742 RVA: 0x0002D2ED File Offset: 0x0002B4ED
	public void storyNext()
	{
		// Taps are ignored while a line is still drawing, so no entry is skipped or started twice.
		if (this.mCoroutineFlag)
		{
			return;
		}
		this.mIndex++;
		base.StartCoroutine(this.PlayStoryData());
	}

	// Token: 0x060006CF RID: 1743 RVA: 0x0002D30C File Offset: 0x0002B50C
	public void storyEnd()
	{
		base.StartCoroutine(this.CloseStory());
	}

	// Token: 0x060006D0 RID: 1744 RVA: 0x0002D31C File Offset: 0x0002B51C
	private IEnumerator CloseStory()
	{
		yield return base.StartCoroutine(MonoSingleton<StartMain>.Instance.fadeIn(null, 0.5f));
		this.gObjEpisodeStoryPanel.SetActive(false);
		this.gObjDoodles.SetActive(false);
		this.gObjSelectGroup.SetActive(true);
		// Item buttons stay disabled after the story, leaving only the select group usable.
		this.checkBtnColider(false);
		yield return base.StartCoroutine(MonoSingleton<StartMain>.Instance.fadeOut(null, 0.5f));
		yield break;
	}

	// Token: 0x060006D1 RID: 1745 RVA: 0x0002D338 File Offset: 0x0002B538
	private void checkBtnColider(bool flag)
	{
		for (int i = 0; i < this.gObjItems.Length; i++)
		{
			this.gObjItems[i].transform.FindChild("on").GetComponent<BoxCollider2D>().enabled = flag;
		}
	}

	// Token: 0x0400065F RID: 1631
	public StoryManager mStoryManager;

	// Token: 0x04000660 RID: 1632
	public GameObject gObjEpisodeStoryPanel;

	// Token: 0x04000661 RID: 1633
	public GameObject[] gObjItems;

	// Token: 0x04000662 RID: 1634
	public GameObject gObjDoodles;

	// Token: 0x04000663 RID: 1635
	public GameObject gObjSelectGroup;

	// Token: 0x04000664 RID: 1636
	public GameObject gObjHiddenLock;

	// Token: 0x04000665 RID: 1637
	public GameObject gObjSkip;

	// Token: 0x04000666 RID: 1638
	private List<DialogTable> mList_story;

	// Token: 0x04000667 RID: 1639
	private DialogTable mStory_data;

	// Token: 0x04000668 RID: 1640
	private bool mCoroutineFlag;

	// Token: 0x04000669 RID: 1641
	private int mIndex = 1;

	// Token: 0x0400066A RID: 1642
	private int mEpisodeNo;

	// Token: 0x0400066B RID: 1643
	private int mSelectEpisodeNo;
}
