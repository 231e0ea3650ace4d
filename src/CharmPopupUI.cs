using System;
using UnityEngine;

// Token: 0x02000414 RID: 1044
public class CharmPopupUI : MonoBehaviour
{
	// Token: 0x06001314 RID: 4884 RVA: 0x0005C49A File Offset: 0x0005A69A
	public CharmPopupUI()
	{
	}

	// Token: 0x06001315 RID: 4885 RVA: 0x0005C4A2 File Offset: 0x0005A6A2
	private void OnEnable()
	{
		this.checkCharm();
	}

	// Token: 0x06001316 RID: 4886 RVA: 0x0005C4AC File Offset: 0x0005A6AC
	private void checkCharm()
	{
		int prefsInt = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.LOOK_CHARM_SCORE);
		Debug.Log("===========charm : " + prefsInt);
		for (int i = 0; i < this.uSliderCharm.Length; i++)
		{
			string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}", MonoSingleton<PlayerPrefsManager>.Instance.CHARM_SCORE, i + 1).ToString();
			int prefsInt2 = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(key);
			// The shared look charm is added to each character's own score before comparing with
			// that ending's total.
			int num = prefsInt + prefsInt2;
			if (num >= int.Parse(MonoSingleton<Strings>.Instance.ENDING_TOTAL_CHARM[i]))
			{
				this.gObjHappy[i].SetActive(true);
			}
			// Progress ratio, e.g. 30 of 120 gives 0.25; the *100/100 leaves the value unchanged,
			// and it can exceed 1.
			float value = (float)num / Convert.ToSingle(MonoSingleton<Strings>.Instance.ENDING_TOTAL_CHARM[i]) * 100f / 100f;
			this.uSliderCharm[i].value = value;
		}
	}

	// Token: 0x04000C45 RID: 3141
	public UISlider[] uSliderCharm;

	// Token: 0x04000C46 RID: 3142
	public GameObject[] gObjHappy;
}
