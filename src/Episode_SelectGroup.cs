/*
 * Shows one man's answer choices. SetSelectGroupParam stores the man number and the best answer
 * number, and checkAnswer reads both, so it must be called after them. checkAnswer first resets
 * every choice. If that man's saved item flag (MAN_ITEM, man number, 3) is true, it hides the
 * answer object, marks the best choice with its icon, and shrinks and darkens the rest. Otherwise
 * it shows the answer object.
 */
using UnityEngine;

public class Episode_SelectGroup : MonoBehaviour
{
	public void SetSelectGroupParam(int menNo, int bestanswerNo)
	{
		this.mAnswerMneNo = menNo;
		this.mBestAnswerNo = bestanswerNo;
	}

	public void checkAnswer()
	{
		this.defaulSelectGroupUI();
		string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}_{2}", MonoSingleton<PlayerPrefsManager>.Instance.MAN_ITEM, this.mAnswerMneNo, 3).ToString();
		if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(key))
		{
			this.gObjAnswer.SetActive(false);
			for (int i = 0; i < this.gObjSelects.Length; i++)
			{
				// mBestAnswerNo counts from 1, so 2 highlights gObjSelects[1]; a number outside
				// the array leaves every choice shrunk and darkened.
				if (this.mBestAnswerNo - 1 == i)
				{
					this.gObjSelects[i].transform.FindChild("icon").gameObject.SetActive(true);
					this.gObjSelects[i].transform.FindChild("black").gameObject.SetActive(false);
				}
				else
				{
					// defaulSelectGroupUI does not restore this scale, so a shrunk choice stays
					// shrunk on a later reset.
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

	public void defaulSelectGroupUI()
	{
		this.gObjAnswer.SetActive(false);
		for (int i = 0; i < this.gObjSelects.Length; i++)
		{
			this.gObjSelects[i].transform.FindChild("icon").gameObject.SetActive(false);
			this.gObjSelects[i].transform.FindChild("black").gameObject.SetActive(false);
		}
	}

	public GameObject gObjAnswer;

	public GameObject[] gObjSelects;

	private int mAnswerMneNo;

	private int mBestAnswerNo;
}
