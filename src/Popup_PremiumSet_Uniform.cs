/*
 * Offers uniform set 6 once a day. OpenPopUp decides whether to show it and keeps the Home_Event
 * to update, and OnConsume buys product 4. On billing success, all six items of set 6 are
 * equipped, flagged and bought, and then the popup is destroyed.
 */
using UnityEngine;

public class Popup_PremiumSet_Uniform : ConditionPopup
{
	const int ITEM_NUM = 6; 

	public GameObject m_ShowTodayCheck;

	private Home_Event m_HomeEvent;
	/// <summary>
	/// 表示条件をチェックする
	/// </summary>
	public bool OpenPopUp(bool _isDirectShow , Home_Event _homeEvent)
	{
		this.m_ShowTodayCheck.SetActive (!_isDirectShow);
		// OpenPopUp must run before a purchase succeeds, because OnBuyUniformPackSucceed uses this
		// reference.
		m_HomeEvent = _homeEvent;



		if( CheckOneDay() )
		{
			// Owning item 6 of set 6 hides the offer, even on a new day.
			if( MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean("girl_item_6_6") )
				return false;
			else
				return true;
		}

		return false;
	}

	public UILabel m_SaleLabel;

	private bool isAddEvent = false;

	public static event System.Action Action_UniformPackGetSccuess;
	void OnEnable()
	{
		FenrivikBilling.Action_UniformPackGetSucceed += OnBuyUniformPackSucceed;
	}
	
	void OnDisable()
	{
		FenrivikBilling.Action_UniformPackGetSucceed -= OnBuyUniformPackSucceed;	
	}
	
	void Start () 
	{
	}

	public void OnBuyUniformPackSucceed()
	{
		PlayerPrefsManager playerPref = MonoSingleton<PlayerPrefsManager>.Instance;
		
		// Items 1 to ITEM_NUM are equipped, and each gets its girl_item_6_i pref. The last one is
		// girl_item_6_6, the pref that OpenPopUp checks.
		for(int i = 1 ; i <= ITEM_NUM; i++)
		{
			m_HomeEvent.equipGirlItem(6 , i);
			playerPref.setPrefsBoolean("girl_item_6_"+i , true);
		}
		
		m_HomeEvent.buyGirlItem( 6 , 6 );

		int curCharm  =  playerPref.getPrefsInt( PlayerPrefsManager.Instance.LOOK_CHARM_SCORE);
		
		OnClose();
	}

	void SetDCValue()
	{
		int OriginPrice = System.Convert.ToInt32 (Localization.Get ("PREMIUM-SET_UNIFORM_ORIGIN-PRICE"));
		int SalePrice = System.Convert.ToInt32(Localization.Get ("PREMIUM-SET_UNIFORM_SALE-PRICE"));

		// Computes the discount as a whole percent. An original price of 1000 and a sale price of
		// 700 give 1 - 0.7 = 0.3, shown as 30, and Convert.ToInt32 rounds to the nearest integer.
		float originF = 1.0f - ((float)SalePrice / (float)OriginPrice);
		float dcValue = originF * 100.0f;

		m_SaleLabel.text = string.Format (Localization.Get ("COMMON_DC-PRECENT"), System.Convert.ToInt32 (dcValue));
	}

	public void OnClose()
	{
		Destroy (gameObject);
	}

	public void OnConsume()
	{
		FenrivikBilling.Instance.InappPurchaseProduct (4);
	}
}
