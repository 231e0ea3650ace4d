using UnityEngine;

// Token: 0x02000410 RID: 1040
public class AnswerPopupUI : MonoBehaviour
{
	// Token: 0x0600130A RID: 4874 RVA: 0x0005C36E File Offset: 0x0005A56E
	public AnswerPopupUI()
	{
	}

	// Token: 0x0600130B RID: 4875 RVA: 0x0005C376 File Offset: 0x0005A576
	private void OnEnable()
	{
		this.checkAnswer();
	}

	// Token: 0x0600130C RID: 4876 RVA: 0x0005C380 File Offset: 0x0005A580
	public void checkAnswer()
	{
		for (int i = 0; i < this.gObjLock.Length; i++)
		{
			// Same solved flag as Episode_SelectGroup: MAN_ITEM_(i+1)_3 hides the price and shows
			// the lock.
			string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}_{2}", MonoSingleton<PlayerPrefsManager>.Instance.MAN_ITEM, i + 1, 3).ToString();
			if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(key))
			{
				this.gObjPirce[i].SetActive(false);
				this.gObjLock[i].SetActive(true);
			}
		}
	}

	// Token: 0x04000C3F RID: 3135
	public GameObject[] gObjPirce;

	// Token: 0x04000C40 RID: 3136
	public GameObject[] gObjLock;
}
