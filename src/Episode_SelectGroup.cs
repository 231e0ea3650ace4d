using UnityEngine;

// Token: 0x0200025D RID: 605
public class Episode_SelectGroup : MonoBehaviour
{
	// Token: 0x060006BF RID: 1727 RVA: 0x0002CC22 File Offset: 0x0002AE22
	public Episode_SelectGroup()
	{
	}

	// Token: 0x060006C0 RID: 1728 RVA: 0x0002CC3D File Offset: 0x0002AE3D
	public void SetSelectGroupParam(int menNo, int bestanswerNo)
	{
		this.mAnswerMneNo = menNo;
		this.mBestAnswerNo = bestanswerNo;
	}

	// Token: 0x060006C1 RID: 1729 RVA: 0x0002CC50 File Offset: 0x0002AE50
	public void checkAnswer()
	{
		// Reset every choice to neutral first, so a group reused for another answer keeps no icon
		// or dimming from the last one.
		this.defaulSelectGroupUI();
		// The key ends in 3, e.g. MAN_ITEM_2_3 for answer 2; when that flag is set the answer
		// counts as solved.
		string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}_{2}", MonoSingleton<PlayerPrefsManager>.Instance.MAN_ITEM, this.mAnswerMneNo, 3).ToString();
		if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(key))
		{
			this.gObjAnswer.SetActive(false);
			for (int i = 0; i < this.gObjSelects.Length; i++)
			{
				// mBestAnswerNo is 1-based while the array is 0-based, so answer 2 highlights
				// gObjSelects[1].
				if (this.mBestAnswerNo - 1 == i)
				{
					this.gObjSelects[i].transform.FindChild("icon").gameObject.SetActive(true);
					this.gObjSelects[i].transform.FindChild("black").gameObject.SetActive(false);
				}
				else
				{
					// Losing choices shrink to 90%; the scale is never restored by
					// defaulSelectGroupUI.
					this.gObjSelects[i].transform.localScale = new Vector3(0.9f, 0.9f, 0f);
					this.gObjSelects[i].transform.FindChild("icon").gameObject.SetActive(false);
					this.gObjSelects[i].transform.FindChild("black").gameObject.SetActive(true);
				}
			}
		}
		else
		{
			this.gObjAnswer.SetActive(true);
		}
	}

	// Token: 0x060006C2 RID: 1730 RVA: 0x0002CD64 File Offset: 0x0002AF64
	public void defaulSelectGroupUI()
	{
		this.gObjAnswer.SetActive(false);
		for (int i = 0; i < this.gObjSelects.Length; i++)
		{
			this.gObjSelects[i].transform.FindChild("icon").gameObject.SetActive(false);
			this.gObjSelects[i].transform.FindChild("black").gameObject.SetActive(false);
		}
	}

	// Token: 0x04000655 RID: 1621
	public GameObject gObjAnswer;

	// Token: 0x04000656 RID: 1622
	public GameObject[] gObjSelects;

	// Token: 0x04000657 RID: 1623
	private int mAnswerMneNo;

	// Token: 0x04000658 RID: 1624
	private int mBestAnswerNo;
}
