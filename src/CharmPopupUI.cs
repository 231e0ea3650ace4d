/*
 * When enabled, this sets one slider per entry to the shared look charm score plus that entry's
 * own charm score, divided by the entry's ENDING_TOTAL_CHARM threshold, and shows the happy object
 * once the threshold is reached.
 */
using System;
using UnityEngine;

public class CharmPopupUI : MonoBehaviour
{
	private void OnEnable()
	{
		this.checkCharm();
	}

	private void checkCharm()
	{
		int lookCharm = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.LOOK_CHARM_SCORE);
		Debug.Log("===========charm : " + lookCharm);
		for (int i = 0; i < this.uSliderCharm.Length; i++)
		{
			string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}", MonoSingleton<PlayerPrefsManager>.Instance.CHARM_SCORE, i + 1).ToString();
			int manCharm = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(key);
			int totalCharm = lookCharm + manCharm;
			// Example: look 30 plus man 50 against a threshold of "100" gives 80, so the happy
			// object is not turned on here and the slider gets 0.8.
			if (totalCharm >= int.Parse(MonoSingleton<Strings>.Instance.ENDING_TOTAL_CHARM[i]))
			{
				this.gObjHappy[i].SetActive(true);
			}
			// The ratio is not capped, so a total of 150 against 100 gives 1.5.
			float value = (float)totalCharm / Convert.ToSingle(MonoSingleton<Strings>.Instance.ENDING_TOTAL_CHARM[i]) * 100f / 100f;
			this.uSliderCharm[i].value = value;
		}
	}

	public UISlider[] uSliderCharm;

	public GameObject[] gObjHappy;
}
