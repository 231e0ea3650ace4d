/*
 * Sets up an item's reward panel. ItemUnit holds the shared UI references and the base reward, and
 * the two subclasses fill the reward label and show the share object for a girl item or a man
 * item.
 */
using UnityEngine;

public class ItemUnit : MonoBehaviour
{
	public int m_RewardGoldValue = 200;
	public UILabel m_CurItemInfo;
	public UILabel m_RewardGoldLabel;
	public bool IsTwitterAuntifivated = false;
	public screenShot m_ScreenShot;
	public bool m_IsAddEvent = false;
	public string m_TwitterMentKey;
	public GameObject m_TwitterObj;
}

public class Home_MyItem : ItemUnit
{
	private bool m_IsSetItem = false;
	public void SetItemInfo(int _SetNo , int _itemNo)
	{
		// Item number 6 reads its name from GIRL_SET_ITEM_NAME and pays five times
		// m_RewardGoldValue, which is 1000 with the default 200. Other numbers index
		// GIRL_ITEM_NAME by set and item, both 1-based.
		if( _itemNo == 6 )
			m_IsSetItem = true;
		else
			m_IsSetItem = false;

		string ItemName = null;
		if (_itemNo == 6)
			ItemName = Strings.Instance.GIRL_SET_ITEM_NAME[_SetNo - 1];
		else
			ItemName = Strings.Instance.GIRL_ITEM_NAME[_SetNo - 1][_itemNo - 1];

		string itemCharm = Strings.Instance.GIRL_ITEM_CHARM [_itemNo - 1];

		int RewardMoney = 0;
		if(m_IsSetItem)
			RewardMoney = m_RewardGoldValue * 5;
		else
			RewardMoney = m_RewardGoldValue;

		m_RewardGoldLabel.text = RewardMoney.ToString();

		m_TwitterObj.SetActive (true);
	}
}

public class Home_ManItem : ItemUnit
{
	public void SetItemInfo(int _manNo, int _itemNo)
	{
		string manName = Strings.Instance.MAN_NAME [_manNo-1];
		// _manNo is 1-based, while _itemNo indexes MAN_LOOK_NAME directly.
		string lookName = Strings.Instance.MAN_LOOK_NAME [_itemNo];

		m_RewardGoldLabel.text = m_RewardGoldValue.ToString();
		
		m_TwitterObj.SetActive (true);
	}
}
