/*
 * Handles two popup buttons. "go_ad" shows a video ad unless the stored VIDEO_AD_COUNT is above 4.
 * "go_gold" spends GOLD_1000 gold and sets DateMarble_Event.mNextPrevFlag.
 */
using UnityEngine;

public class DateMarbleNextPrev_Event : EventManager 
{
	public override void OnClick(GameObject gui)
	{
		if("go_ad".Equals(gui.name))
		{
			MonoSingleton<Popup>.Instance.ClosePopUP(false);
			int nCount = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.VIDEO_AD_COUNT);
			// Counts from 0 to 4 still allow an ad, while 5 or more shows a notice instead. The
			// popup has already been closed in both cases.
			if(nCount > 4){ 
				string content = Localization.Get("MAIN_COUPON_FAIL_4");
				MonoSingleton<Popup>.Instance.OpenPopUP ("Notice", content, null, null, false);
				return;
			}
			
			BecomeVideoAds.Instance.showGmoAd(true);
		}
		else if("go_gold".Equals(gui.name))
		{
			int mGold = int.Parse(MonoSingleton<Strings>.Instance.GOLD_1000);
			// If UseGold fails, the popup stays open and the flag stays unset.
			if(!MonoSingleton<StartMain>.Instance.UseGold(mGold)) return;
			
			DateMarble_Event.mNextPrevFlag = true;
			MonoSingleton<Popup>.Instance.ClosePopUP(false);
		}
	}
	
}
