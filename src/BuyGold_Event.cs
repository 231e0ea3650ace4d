/*
 * Fills the gold shop's item rows from FenrivikBilling.productList. Button clicks are routed to
 * video ads, an offerwall or an in-app purchase by parsing the clicked object's name. Two static
 * flags connect this popup to other code: mGoldFailFlag is only cleared here, and mBtnClickFlag
 * records whether a button was pressed during this opening. On close, if mGoldFailFlag is set and
 * no button was pressed, the offerwall is shown.
 */
using UnityEngine;

public class BuyGold_Event : EventManager
{

	public GameObject[] gObjBillingItems;
	public static bool mGoldFailFlag;
	public static bool mBtnClickFlag;

	public GameObject[] m_HideObject;

	void OnEnable()
	{
		// Each opening starts with no button pressed.
		mBtnClickFlag = false;
		setBillingItemData();
	}

	void SetHideObject()
	{
		for(var i = 0 ; i<m_HideObject.Length ;i++ )
		{
			m_HideObject[i].SetActive(BecomeAdPlugin.Instance.isUseBecomeAd());
		}
	}
	
	void OnDisable()
	{
		if(mGoldFailFlag)
		{
			mGoldFailFlag = false;
			if(mBtnClickFlag)
				mBtnClickFlag = false;
			else
				FenrivikOfferwall.Instance.showOfferwall_AdPopcorn();
		}
	}

	public override void OnClick(GameObject gui)
	{
		mBtnClickFlag =true;
		// Names containing "free" must end in one digit, which picks the ad source. A digit
		// outside 1 to 3 does nothing, and a non-digit last character makes int.Parse throw.
		if(gui.name.IndexOf("free") >=0)
		{
			int key = int.Parse(gui.name.Substring(gui.name.Length-1 ,1)); 
			switch(key)
			{
			case 1:
				BecomeVideoAds.Instance.showGmoAd();
				break;
			case 2:
				BecomeVideoAds.Instance.showUnityAd();
				break;
			case 3:
				FenrivikOfferwall.Instance.showOfferwall_AdPopcorn();
				break;
			}
		}
		else if(gui.name.IndexOf("buy_") >=0)
		{
			// The product id is the text between the first and second underscore, so "buy_3"
			// passes 3 to InappPurchaseProduct.
			int key = int.Parse(gui.name.Split(new char[]{'_'})[1]); 
			FenrivikBilling.Instance.InappPurchaseProduct( key );
		}
	}
	
	private void setBillingItemData()
	{
		// Row i shows productList[i], so productList must hold at least as many entries as
		// gObjBillingItems.
		for(var i = 0 ; i < gObjBillingItems.Length ; i++)
		{
			string goldValue = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("X {0}" , FenrivikBilling.productList[i].product_give_cash ).ToString();
			gObjBillingItems[i].transform.FindChild("Label").GetComponent<UILabel>().text = goldValue;
			
			string goldPrice = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}" , FenrivikBilling.productList[i].product_cost.ToString ("N0")).ToString();
			gObjBillingItems[i].transform.FindChild("price").FindChild("Label").GetComponent<UILabel>().text = goldPrice;
		}
	}

}
