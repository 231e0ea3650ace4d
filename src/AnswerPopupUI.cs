/*
 * Whenever the popup is enabled, each slot whose saved boolean (keyed by MAN_ITEM, the 1-based
 * slot number and a fixed 3) is true gets its price object hidden and its lock object shown.
 */
using UnityEngine;

public class AnswerPopupUI : MonoBehaviour
{
	private void OnEnable()
	{
		this.checkAnswer();
	}

	public void checkAnswer()
	{
		// gObjPirce is indexed alongside gObjLock, so it needs at least as many entries; a false
		// flag leaves both objects as they were.
		for (int i = 0; i < this.gObjLock.Length; i++)
		{
			string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}_{2}", MonoSingleton<PlayerPrefsManager>.Instance.MAN_ITEM, i + 1, 3).ToString();
			if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(key))
			{
				this.gObjPirce[i].SetActive(false);
				this.gObjLock[i].SetActive(true);
			}
		}
	}

	public GameObject[] gObjPirce;

	public GameObject[] gObjLock;
}
