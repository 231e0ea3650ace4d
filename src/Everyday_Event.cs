/*
 * Runs a gallery of everyday episodes. On start, it unlocks each item whose saved everyday flag is
 * true. Clicking an item loads that item's talk strings and opens the panel at page 0, which shows
 * a logo. Next and prev move through pages 1 to 4, and each of those pages shows a cut image and a
 * line of text with the player's name filled in. Update matches the prev and next buttons to the
 * page every frame.
 */
using System;
using System.Collections;
using UnityEngine;

public class Everyday_Event : Scene
{
	private void Start()
	{
		MonoSingleton<StartMain>.Instance.playBgm("01_myroom", false);
		this.checkHaveEveryDay();
	}

	private void Update()
	{
		// Page 0 hides prev, page 4 hides next, and mPageNo starts at 1 before any item is
		// clicked.
		if (this.mPageNo <= 0)
		{
			this.gObjPrev.SetActive(false);
			this.gObjNext.SetActive(true);
		}
		else if (this.mPageNo >= 4)
		{
			this.gObjPrev.SetActive(true);
			this.gObjNext.SetActive(false);
		}
		else
		{
			this.gObjPrev.SetActive(true);
			this.gObjNext.SetActive(true);
		}
	}

	public override void OnClick(GameObject gui)
	{
		if ("next".Equals(gui.name) || "prev".Equals(gui.name))
		{
			this.nextPrevEveryDay(gui.name);
		}
		else if (gui.name.IndexOf("item_") >= 0)
		{
			// Item names end in a 1-based number; for example, "item_2" picks talk set
			// MAN_EVERYDAY[1].
			this.mEveryDayNo = int.Parse(gui.name.Split('_')[1]);
			this.mEveryDayTalk = MonoSingleton<Strings>.Instance.MAN_EVERYDAY[this.mEveryDayNo - 1];
			this.mPageNo = 0;
			this.bindEveryDay(this.mPageNo);
			base.StartCoroutine(this.OpenEveryDayPanel());
		}
	}

	private void nextPrevEveryDay(string action)
	{
		if ("next".Equals(action))
		{
			// The page is clamped to the range 0 to 4, the same range Update checks.
			this.mPageNo++;
			if (this.mPageNo >= 4)
			{
				this.mPageNo = 4;
			}
		}
		else if ("prev".Equals(action))
		{
			this.mPageNo--;
			if (this.mPageNo <= 0)
			{
				this.mPageNo = 0;
			}
		}
		this.bindEveryDay(this.mPageNo);
	}

	private void checkHaveEveryDay()
	{
		for (int i = 0; i < this.gObjItems.Length; i++)
		{
			// Keys count from 1, so gObjItems[0] reads the MAN_EVERYDAY value followed by "_1".
			string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}", MonoSingleton<PlayerPrefsManager>.Instance.MAN_EVERYDAY, i + 1).ToString();
			if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(key))
			{
				this.gObjItems[i].transform.FindChild("lock").gameObject.SetActive(false);
			}
		}
	}

	private IEnumerator OpenEveryDayPanel()
	{
		yield return base.StartCoroutine(MonoSingleton<StartMain>.Instance.fadeIn(null, 0.5f));
		this.gObjEverydayPanel.SetActive(true);
		yield return base.StartCoroutine(MonoSingleton<StartMain>.Instance.fadeOut(null, 0.5f));
	}

	private void bindEveryDay(int pageNo)
	{
		if (pageNo == 0)
		{
			this.gObjEverydayPanel.transform.FindChild("logo").gameObject.SetActive(true);
			this.gObjEverydayPanel.transform.FindChild("contents").gameObject.SetActive(false);
		}
		else
		{
			this.gObjEverydayPanel.transform.FindChild("logo").gameObject.SetActive(false);
			this.gObjEverydayPanel.transform.FindChild("contents").gameObject.SetActive(true);
			// Example: item 2 on page 3 loads the cut named "cut_2_3".
			string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("cut_{0}_{1}", this.mEveryDayNo, pageNo).ToString();
			this.gObjEverydayPanel.transform.FindChild("contents").FindChild("img").GetComponent<UI2DSprite>().sprite2D = MonoSingleton<StartMain>.Instance.findEveryDay(key);
			// The talk array is indexed by page, so it needs at least five entries to reach page
			// 4; entry 0 is never read here.
			string text = this.mEveryDayTalk[pageNo];
			// Every USER_NAME placeholder is replaced with the player's name.
			text = text.Replace("USER_NAME", StartMain.USER_NAME);
			this.gObjEverydayPanel.transform.FindChild("contents").FindChild("comment").GetComponent<UILabel>().text = text;
		}
	}

	public GameObject[] gObjItems;

	public GameObject gObjEverydayPanel;

	public GameObject gObjNext;

	public GameObject gObjPrev;

	public UISprite[] m_CutSprite;

	private int mEveryDayNo;

	private string[] mEveryDayTalk;

	private int mPageNo = 1;
}
