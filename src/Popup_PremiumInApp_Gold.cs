/*
 * Offers a gold pack at most once a day. OpenPopUp decides whether to show the offer and
 * OnPurchase buys product 5. The billing success event then marks the pack as bought and destroys
 * the popup.
 */
using UnityEngine;

public class Popup_PremiumInApp_Gold : ConditionPopup 
{
	public GameObject m_NotShowCheckBox;

	void OnEnable()
	{
		FenrivikBilling.Action_GoldPackGetSucceed += OnBuyGoldPackSucceed;

	}

	void OnDisable()
	{
		FenrivikBilling.Action_GoldPackGetSucceed -= OnBuyGoldPackSucceed;	
	}

	private bool isAddEvent = false;

	public Home_Event m_HomeEvent;

	void Start () 
	{
	
	}
	
	/// <summary>
	/// 表示条件をチェックする
	/// </summary>
	public bool OpenPopUp(bool _isShowDirect)
	{
		// The not-show checkbox is hidden when the popup is opened directly.
		this.m_NotShowCheckBox.SetActive(!_isShowDirect);

		// Once the BuyGoldPack pref is set the offer is never shown again. Otherwise CheckOneDay
		// decides.
		if( MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean("BuyGoldPack"))
		{
			return false;
		}

		if(CheckOneDay() ) return true;

		return false;
	}

	public void OnClose()
	{
		Destroy (gameObject);
	}

	public void OnPurchase()
	{
		FenrivikBilling.Instance.InappPurchaseProduct(5);
	}

	public void OnBuyGoldPackSucceed()
	{
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean("BuyGoldPack", true);
		OnClose();
	}
}
