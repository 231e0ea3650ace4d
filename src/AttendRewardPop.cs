/*
 * Shows the reward popup when the inherited CheckOneDay returns true, grants m_RewardGoldValue
 * gold, then calls OnNotShowToday(true); OnOk hides it again.
 */
using UnityEngine;

public class AttendRewardPop : ConditionPopup
{
    public GameObject m_RewardPopObj;

    public int m_RewardGoldValue = 300;

    public void OpenPopup()
    {
        SetVisible(CheckOneDay());

        if (CheckOneDay() == true)
        {
            MonoSingleton<PlayerPrefsManager>.Instance.setPrefsGold(m_RewardGoldValue);

            OnNotShowToday(true);
        }
    }

    public void OnOk()
    {
        SetVisible(false);
    }

    private void SetVisible(bool _isVisible)
    {
        m_RewardPopObj.SetActive(_isVisible);
    }
}
