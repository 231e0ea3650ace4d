/*
 * Redeems a coupon code through a chain of network requests. On opening, the popup loads a stored
 * coupon user number or fetches one from the server. A "yes" click then checks the code, and each
 * callback starts the next request only on success, going from check to use to confirm. The user
 * number and the entered code are kept in fields between callbacks, and the code is upper-cased on
 * every request. A confirmed coupon grants gold and an item flag and closes the popup, and
 * OnDisable then opens the reward popup.
 */
using UnityEngine;

public class Coupon_Event : EventManager 
{
	public UIInput uInput;
	
	/// <summary>
	/// This is set only after a confirmed coupon. OnDisable consumes it, so the reward popup opens
	/// once this popup has closed.
	/// </summary>
	private bool mRewardFlag;
	
	private string couponUserNo = string.Empty;
	private string couponStr = string.Empty;
	
	void OnEnable()
	{
		uInput.value = string.Empty;
		uInput.RemoveFocus();

		couponUserNo = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsString(MonoSingleton<PlayerPrefsManager>.Instance.COUPON_USER);
		
		// An empty stored number means none has been saved yet. couponUserCallBack saves the
		// server's number, so later openings skip this request.
		if(string.Empty.Equals(couponUserNo))
			StartCoroutine(MonoSingleton<WWWNetwork>.Instance.getCouponUser(couponUserCallBack));
	}
	
	void OnDisable()
	{
		if(mRewardFlag)
		{
			mRewardFlag = false;
			MonoSingleton<Popup>.Instance.OpenPopUP ("CouponReward" , null , null ,null , false );
		}
	}
	
	public override void OnClick(GameObject gui)
	{
		if ("yes".Equals (gui.name)) {
			// Without a user number the server cannot be asked, so a notice is shown and no
			// request starts.
			if (string.Empty.Equals (couponUserNo)) {
				string content = "[1a2e45]入力したコードは存在しません。[-]";
				MonoSingleton<Popup>.Instance.OpenPopUP ("Notice", content, null, null, false);
				return;
			}
			
			couponStr = uInput.value;
			
			if( string.Empty.Equals( couponStr ) )
			{
				string content = "[1a2e45]コードを入力してください。[-]";
				MonoSingleton<Popup>.Instance.OpenPopUP ("Notice", content, null, null, false);
				return;
			}

			StartCoroutine(MonoSingleton<WWWNetwork>.Instance.getCheckCoupon(checkCouponCallBack , couponUserNo , couponStr.ToUpper( )));
		}
	}
	
	
	
	public void couponUserCallBack(string packet)
	{
				JSONObject json = new JSONObject(packet);
				if( json== null)
				{
						Debug.LogError("Failed Result:"+packet);
						return;
				}
						
				// A "N" code leaves couponUserNo empty, so a later "yes" click shows the notice
				// instead of contacting the server.
				if("N".Equals(json["code"].str))
				{
						//Failed
						return;
				}
						
				couponUserNo = json["desc"].str;
				MonoSingleton<PlayerPrefsManager>.Instance.setPrefsString(MonoSingleton<PlayerPrefsManager>.Instance.COUPON_USER , couponUserNo );
	}
	
	public void checkCouponCallBack(string packet)
	{
		JSONObject json = new JSONObject(packet);
		// Any code other than "NUC" is shown to the player through its localization entry, and the
		// method then returns. Only "NUC" goes on to the use request.
		if(json["code"].str != "NUC")
		{
			MonoSingleton<Popup>.Instance.OpenPopUP ("Notice", Localization.Get(json["code"].str), null, null, false);
		}

		if( json== null)
		{
			Debug.LogError("Failed Result:"+packet);
			return;
		}
		
		if(! "NUC".Equals(json["code"].str) )
		{
			return;
		}
		
		StartCoroutine(MonoSingleton<WWWNetwork>.Instance.getCouponUse(useCouponCallBack , couponUserNo , couponStr.ToUpper( )));
	}
	
	public void useCouponCallBack(string packet)
	{
		JSONObject json = new JSONObject(packet);
		if( json== null)
		{
			Debug.LogError("Failed Result:"+packet);
			return;
		}
		
		// Only "Y" goes on to the confirm request. Any other code ends the chain with no message.
		if("Y".Equals(json["code"].str))
		{
			
			StartCoroutine(MonoSingleton<WWWNetwork>.Instance.getCouponConf(confCouponCallBack , couponUserNo , couponStr.ToUpper( )));
		}
		else
		{
			return;
		}
	}
	
	public void confCouponCallBack(string packet)
	{
		JSONObject json = new JSONObject(packet);
		if( json== null)
		{
			Debug.LogError("Failed Result:"+packet);
			return;
		}
		
		if("Y".Equals(json["code"].str))
		{
			// The reward is granted at the confirm step: 2000 is passed to setPrefsGold, and a
			// boolean pref keyed MAN_ITEM followed by "_1_3" is set.
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsGold(2000);
			MonoSingleton<StartMain>.Instance.titleView.viewGoldUI();

			string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}_{2}" , MonoSingleton<PlayerPrefsManager>.Instance.MAN_ITEM , 1 , 3).ToString();

			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(key, true);
			
			uInput.value = string.Empty;
			uInput.RemoveFocus();
			
			mRewardFlag = true;

			MonoSingleton<Popup>.Instance.ClosePopUP(false);
		}
		else
		{
			return;
		}
	}
}
