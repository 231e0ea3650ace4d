using System;
using System.Collections;
using UnityEngine;

// Token: 0x0200026E RID: 622
public class Everyday_Event : Scene
{
	// Token: 0x06000711 RID: 1809 RVA: 0x0002E853 File Offset: 0x0002CA53
	public Everyday_Event()
	{
	}

	// Token: 0x06000712 RID: 1810 RVA: 0x0002E85D File Offset: 0x0002CA5D
	private void Start()
	{
		MonoSingleton<StartMain>.Instance.playBgm("01_myroom", false);
		this.checkHaveEveryDay();
	}

	// Token: 0x06000713 RID: 1811 RVA: 0x0002E878 File Offset: 0x0002CA78
	private void Update()
	{
		// Polled each frame; page 0 hides prev and page 4 hides next, matching the clamp in
		// nextPrevEveryDay.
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

	// Token: 0x06000714 RID: 1812 RVA: 0x0002E914 File Offset: 0x0002CB14
	public override void OnClick(GameObject gui)
	{
		if ("next".Equals(gui.name) || "prev".Equals(gui.name))
		{
			this.nextPrevEveryDay(gui.name);
		}
		else if (gui.name.IndexOf("item_") >= 0)
		{
			// The item name is like item_2, a 1-based number that also picks the talk array and
			// cut sprites.
			this.mEveryDayNo = int.Parse(gui.name.Split(new char[]
			{
				'_'
			})[1]);
			this.mEveryDayTalk = MonoSingleton<Strings>.Instance.MAN_EVERYDAY[this.mEveryDayNo - 1];
			// Page 0 shows only the logo; pages 1 to 4 show cut_N_page images with matching talk
			// lines.
			this.mPageNo = 0;
			this.bindEveryDay(this.mPageNo);
			base.StartCoroutine(this.OpenEveryDayPanel());
		}
	}

	// Token: 0x06000715 RID: 1813 RVA: 0x0002E9C4 File Offset: 0x0002CBC4
	private void nextPrevEveryDay(string action)
	{
		if ("next".Equals(action))
		{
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

	// Token: 0x06000716 RID: 1814 RVA: 0x0002EA3C File Offset: 0x0002CC3C
	private void checkHaveEveryDay()
	{
		for (int i = 0; i < this.gObjItems.Length; i++)
		{
			// Unlock keys are 1-based, MAN_EVERYDAY_1 upward, while gObjItems is 0-based.
			string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}", MonoSingleton<PlayerPrefsManager>.Instance.MAN_EVERYDAY, i + 1).ToString();
			if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(key))
			{
				this.gObjItems[i].transform.FindChild("lock").gameObject.SetActive(false);
			}
		}
	}

	// Token: 0x06000717 RID: 1815 RVA: 0x0002EADA File Offset: 0x0002CCDA
	private IEnumerator OpenEveryDayPanel()
	{
		yield return base.StartCoroutine(MonoSingleton<StartMain>.Instance.fadeIn(null, 0.5f));
		this.gObjEverydayPanel.SetActive(true);
		yield return base.StartCoroutine(MonoSingleton<StartMain>.Instance.fadeOut(null, 0.5f));
		yield break;
	}

	// Token: 0x06000718 RID: 1816 RVA: 0x0002EAF8 File Offset: 0x0002CCF8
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
			string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("cut_{0}_{1}", this.mEveryDayNo, pageNo).ToString();
			this.gObjEverydayPanel.transform.FindChild("contents").FindChild("img").GetComponent<UI2DSprite>().sprite2D = MonoSingleton<StartMain>.Instance.findEveryDay(key);
			string str = StartMain.USER_NAME;
			// The talk array is indexed by page, so it needs at least five entries; index 0 is
			// unused here.
			string text = this.mEveryDayTalk[pageNo];
			// The USER_NAME placeholder in the text is swapped for the player's name.
			text = text.Replace("USER_NAME", str);
			this.gObjEverydayPanel.transform.FindChild("contents").FindChild("comment").GetComponent<UILabel>().text = text;
		}
	}

	// Token: 0x04000685 RID: 1669
	public GameObject[] gObjItems;

	// Token: 0x04000686 RID: 1670
	public GameObject gObjEverydayPanel;

	// Token: 0x04000687 RID: 1671
	public GameObject gObjNext;

	// Token: 0x04000688 RID: 1672
	public GameObject gObjPrev;

	// Token: 0x04000689 RID: 1673
	public UISprite[] m_CutSprite;

	// Token: 0x0400068A RID: 1674
	private int mEveryDayNo;

	// Token: 0x0400068B RID: 1675
	private string[] mEveryDayTalk;

	// Token: 0x0400068C RID: 1676
	private int mPageNo = 1;
}
