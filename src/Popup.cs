/*
 * Shows named popup panels one over another and reports how each was closed. OpenPopUP maps the
 * name to an assigned GameObject and fills its labels and sprites from text or caller, depending
 * on the popup. It replays the fade and scale tweens, pushes a record of object, callback and
 * caller, and activates the panel. ClosePopUP pops the newest record, hides that panel and calls
 * its callback with the OK flag and stored caller, so popups close in reverse order of opening.
 * OnClick turns "yes" and "close" button clicks into ClosePopUP(true) and ClosePopUP(false).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Popup : EventManagerSingleTone<Popup> {

	/// <summary>
	/// bOK is true when closed through a "yes" button and false through "close". caller is whatever
	/// object was passed to OpenPopUP.
	/// </summary>
	public delegate void CALLBACK(bool bOK, object caller);

	/// <summary>
	/// Holds the panel resolved by the latest OpenPopUP, or null when that name matched nothing.
	/// ClosePopUP clears it only when it finds popupStack already empty.
	/// </summary>
	public GameObject checkGameobject;

	public GameObject Notice;
	public GameObject Tip;
	public GameObject Attend;
	public GameObject Option;
	
	public GameObject Coupon;
	public GameObject CouponReward;
	public GameObject GoldEvent;
	public GameObject KakaoYellow;
	
	public GameObject BuyGold;
	public GameObject BuyLook;
	public GameObject EpisodeSelect;
		
	public GameObject BuyManItemAnswer;
	public GameObject BuyManItemLook;
	
	public GameObject DateMarbleStart;
	public GameObject DateMarbleDice;
	public GameObject DateMarbleGold;
	public GameObject DateMarbleNextPrev; 
	
	public GameObject FestivalStart;
	public GameObject FestivalReward;
	
	/// <summary>
	/// Each entry holds the keys "gameObject", "callback" and "caller". OpenPopUP writes them and
	/// ClosePopUP reads them.
	/// </summary>
	private Stack<Hashtable> stack = new Stack<Hashtable>();

	public GameObject[] gObjCards;
	
	/// <summary>
	/// Pushed together with stack on every successful open. ClosePopUP pops it without reading the
	/// value.
	/// </summary>
	public Stack<GameObject> popupStack = new Stack<GameObject>();
	
	private void Start() {}

	/// <summary>
	/// The two name checks are independent, so a button with any other name does nothing here.
	/// </summary>
	public override void OnClick(GameObject gui) {
		if (gui.name.Equals("yes")) {
			ClosePopUP(true);
		}
		
		if (gui.name.Equals("close")) {
			ClosePopUP(false);
		}
	}
	
	public void ClosePopUP(bool bOK) {
		// With no open record, no panel is hidden and no callback runs, but the popupStack and
		// checkGameobject handling below still runs.
		if (stack.Count > 0) {
			Hashtable data = stack.Pop();

			GameObject gameObject = data["gameObject"] as GameObject;
			gameObject.SetActive(false);
			
			// The record is already popped here. A callback that opens another popup therefore
			// pushes it onto an up-to-date stack.
			CALLBACK callback = data["callback"] as CALLBACK;
			if (callback != null) {
				object caller = data["caller"];
				callback(bOK, caller);	
			}
		}

		// 스텍 팝
		if (popupStack.Count > 0) {
			popupStack.Pop();
		} else{
			// This is reached only when popupStack was already empty before this close.
			checkGameobject = null;
		}
		
	}
	
	/// <summary>
	/// The meaning of text and caller depends on the popup. Notice, FestivalStart,
	/// DateMarbleNextPrev and FestivalReward use text. BuyLook and the BuyManItem popups expect a
	/// Hashtable caller. EpisodeSelect, DateMarbleNextPrev and FestivalReward expect a boxed int
	/// caller. A caller of the wrong type makes the cast throw before anything is pushed.
	/// </summary>
	public void OpenPopUP(string objName, string text = null, CALLBACK callback = null, object caller = null, bool twoBtn = false) {
		checkGameobject = checkGameObject(objName);
		if (checkGameobject == null) {
			return ;		
		}
		
		// This is set for every popup whose name resolves, whatever its type.
		MonoSingleton<SceneManager>.Instance.mEpisodeFlag = true;
		
		if ("Notice".Equals(checkGameobject.name)) {
			// text 갱신
			if( text != null ) {
				checkGameobject.transform.FindChild("boxGroup").transform.FindChild("comment").GetComponent<UILabel>().text = text;
			}
			
			//	버튼 갯수 변경
			if (twoBtn) {
				checkGameobject.transform.FindChild("boxGroup").FindChild("btnGroup").FindChild("one").gameObject.SetActive(false);
				checkGameobject.transform.FindChild("boxGroup").FindChild("btnGroup").FindChild("two").gameObject.SetActive(true);
			}else {
				checkGameobject.transform.FindChild("boxGroup").FindChild("btnGroup").FindChild("one").gameObject.SetActive(true);
				checkGameobject.transform.FindChild("boxGroup").FindChild("btnGroup").FindChild("two").gameObject.SetActive(false);
			}
		}
		// itemBox
		else if ("BuyLook".Equals(checkGameobject.name)) {
			Hashtable param = caller as Hashtable;
			// These unboxing casts throw unless the Hashtable values are boxed ints.
			int setNo = (int)param["setNo"];
			int itemNo = (int)param["itemNo"];
						
			string spriteName = string.Empty;
			string itemName = string.Empty;
			
			// itemNo 6 selects a whole set, read from the set tables at setNo - 1. Any other item
			// reads the per-item tables at [setNo - 1][itemNo - 1]; for example, setNo 2 and
			// itemNo 3 read [1][2]. The charm and gold tables below are indexed by itemNo - 1 in
			// both cases, so a set reads index 5.
			if (itemNo == 6) { 
				checkGameobject.transform.FindChild("boxGroup").FindChild("itemBox").FindChild("set").gameObject.SetActive(true);
				spriteName = MonoSingleton<ImgDatas>.Instance.GIRL_SET_ITEM_SPRITE_NAME[setNo - 1];
				itemName = MonoSingleton<Strings>.Instance.GIRL_SET_ITEM_NAME[setNo - 1];
			} else {
				checkGameobject.transform.FindChild("boxGroup").FindChild("itemBox").FindChild("set").gameObject.SetActive(false);
				spriteName = MonoSingleton<ImgDatas>.Instance.GIRL_ITEM_SPRITE_NAME[setNo - 1][itemNo - 1];
				itemName = MonoSingleton<Strings>.Instance.GIRL_ITEM_NAME[setNo - 1][itemNo - 1];
			}
			
			checkGameobject.transform.FindChild("boxGroup").FindChild("itemBox").FindChild("item").GetComponent<UISprite>().spriteName = spriteName;
			checkGameobject.transform.FindChild("boxGroup").FindChild("itemBox").FindChild("item").GetComponent<UISprite>().MakePixelPerfect();
			
			checkGameobject.transform.FindChild("boxGroup").FindChild("itemBox").FindChild("name").GetComponent<UILabel>().text = itemName;
			// Fills the charm label from GIRL_ITEM_CHARM[itemNo - 1], using the shared builder
			// returned by sbBuilder.
			checkGameobject.transform.FindChild("boxGroup").FindChild("itemBox").FindChild("charm").GetComponent<UILabel>().text = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("(魅力度 +{0})", MonoSingleton<Strings>.Instance.GIRL_ITEM_CHARM[itemNo - 1]).ToString();
			checkGameobject.transform.FindChild("boxGroup").FindChild("itemBox").FindChild("price").FindChild("txt").GetComponent<UILabel>().text = MonoSingleton<Strings>.Instance.GIRL_ITEM_GOLD[itemNo - 1];
		}
		
		else if ("BuyManItemAnswer".Equals(checkGameobject.name)) {
			Hashtable param = caller as Hashtable;
			int manNo = (int)param["manNo"];
			
			GameObject answerItemBoxObj = checkGameobject.transform.FindChild("boxGroup").FindChild("answerItemBox").gameObject;
			// The sprite name is built from the man number; for example, manNo 4 gives
			// "profile_4".
			answerItemBoxObj.transform.FindChild("item").GetComponent<UISprite>().spriteName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("profile_{0}", manNo).ToString();
			answerItemBoxObj.transform.FindChild("name").GetComponent<UILabel>().text = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0} 解答用紙", MonoSingleton<Strings>.Instance.MAN_NAME[manNo - 1]).ToString();
			answerItemBoxObj.transform.FindChild("price").FindChild("txt").GetComponent<UILabel>().text = MonoSingleton<Strings>.Instance.GOLD_3000;
		}
		else if ("BuyManItemLook".Equals(checkGameobject.name)) {
			Hashtable param = caller as Hashtable;
			int manNo = (int)param["manNo"];
			int itemNo = (int)param["itemNo"];
			
			GameObject lookItemBoxObj = checkGameobject.transform.FindChild("boxGroup").FindChild("lookItemBox").gameObject;
			// The sprite suffix is itemNo + 1; for example, manNo 3 with itemNo 1 gives
			// "b3_item_2".
			lookItemBoxObj.transform.FindChild("item").GetComponent<UISprite>().spriteName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("b{0}_item_{1}", manNo, itemNo + 1).ToString();
			
			string sTemp = string.Empty;
			// Only itemNo 1 or 2 builds a text; any other value leaves the name label empty. For
			// item 1, the extra localized word is chosen by man-number pairs (1,6), (2,5) and
			// (3,4). Any other manNo passes an empty string.
			switch(itemNo) {
			case 1:	// 下着
				string underStr = string.Empty;
				switch(manNo) {
				case 1:
				case 6:
					underStr = Localization.Get("MAN_ITEM_1");
					break;
				case 2:
				case 5:
					underStr = Localization.Get("MAN_ITEM_2");
					break;
				case 3:
				case 4:
					underStr = Localization.Get("MAN_ITEM_3");
					break;
				}
				// MAN_LOOK_NAME is indexed by itemNo directly, while MAN_NAME uses manNo - 1.
				sTemp = string.Format(Localization.Get("MAN_ITEM_POPUP_1"), MonoSingleton<Strings>.Instance.MAN_NAME[manNo - 1], MonoSingleton<Strings>.Instance.MAN_LOOK_NAME[itemNo], underStr);
				break;
			case 2: // 水着
				sTemp = string.Format(Localization.Get("MAN_ITEM_POPUP_2"), MonoSingleton<Strings>.Instance.MAN_NAME[manNo - 1], MonoSingleton<Strings>.Instance.MAN_LOOK_NAME[itemNo]);
				break;
			}
			
			lookItemBoxObj.transform.FindChild("name").GetComponent<UILabel>().text = sTemp;
			lookItemBoxObj.transform.FindChild("price").FindChild("txt").GetComponent<UILabel>().text = MonoSingleton<Strings>.Instance.GOLD_4000;
		} 
		else if ("EpisodeSelect".Equals(checkGameobject.name)) {
			// caller must be a boxed 1-based man number. It fills both the profile sprite name and
			// the MAN_NAME lookup.
			int manNo = (int)caller;
			
			checkGameobject.transform.FindChild("boxGroup").FindChild("profile").GetComponent<UISprite>().spriteName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("profile_{0}", manNo).ToString();
			
			// The localized DATE_SELECT-BOY string is used as a format with the man's name as its
			// argument.
			checkGameobject.transform.FindChild("boxGroup").FindChild("comment1").GetComponent<UILabel>().text = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(Localization.Get("DATE_SELECT-BOY"), MonoSingleton<Strings>.Instance.MAN_NAME[manNo - 1]).ToString();
		}	
		else if ("DateMarbleNextPrev".Equals(checkGameobject.name)) {
			int flag = (int)caller;
			
			// Flag 1 shows "prev" and hides "next", and flag 2 does the reverse. Other values keep
			// whatever the panel showed last.
			switch(flag) {
			case 1:
				checkGameobject.transform.FindChild("boxGroup").FindChild("next").gameObject.SetActive(false);
				checkGameobject.transform.FindChild("boxGroup").FindChild("prev").gameObject.SetActive(true);
				break;
			case 2:
				checkGameobject.transform.FindChild("boxGroup").FindChild("next").gameObject.SetActive(true);
				checkGameobject.transform.FindChild("boxGroup").FindChild("prev").gameObject.SetActive(false);
				break;
			}
			
			// The comment label is overwritten even when text is null.
			checkGameobject.transform.FindChild("boxGroup").FindChild("comment").GetComponent<UILabel>().text = text;
		}
		else if ("FestivalStart".Equals(checkGameobject.name)) {
			// text 갱신
			if( text != null ) {
				checkGameobject.transform.FindChild("boxGroup").FindChild("comment").GetComponent<UILabel>().text = text;
			}
		}
		else if ("FestivalReward".Equals(checkGameobject.name)) {
			int flag = (int)caller;
			
			// Flag 1 shows the look-item box. Flags 2 and 3 show the gold box with a fixed label.
			// Any other value shows the gold box with an empty label.
			if( flag == 1 ) {
				checkGameobject.transform.FindChild("boxGroup").FindChild("lookItemBox").gameObject.SetActive(true);
				checkGameobject.transform.FindChild("boxGroup").FindChild("goldItemBox").gameObject.SetActive(false);
			}
			else {
				string str = string.Empty;
				if( flag == 2 ) {
					str = "300 ゴールド";
				}
				else if ( flag == 3 ) {
					str = "200 ゴールド";
				}
				checkGameobject.transform.FindChild("boxGroup").FindChild("goldItemBox").FindChild("name").GetComponent<UILabel>().text = str;
				checkGameobject.transform.FindChild("boxGroup").FindChild("lookItemBox").gameObject.SetActive(false);
				checkGameobject.transform.FindChild("boxGroup").FindChild("goldItemBox").gameObject.SetActive(true);
			}
			checkGameobject.transform.FindChild("boxGroup").FindChild("comment").GetComponent<UILabel>().text = text;
		}
		
		// Both tweens are rewound before playing, so a reused panel animates from its start state
		// every time. Each popup needs a "bg" child with a TweenAlpha and a "boxGroup" child with
		// a TweenScale.
		TweenAlpha tAlpha = checkGameobject.transform.FindChild("bg").GetComponent<TweenAlpha>();
		tAlpha.ResetToBeginning();
		tAlpha.PlayForward();
		
		TweenScale tScale = checkGameobject.transform.FindChild("boxGroup").GetComponent<TweenScale>();
		tScale.ResetToBeginning();
		tScale.PlayForward();
		
		// The record is stored even when callback is null. ClosePopUP then only hides the panel.
		Hashtable data = new Hashtable ();
		data.Add("gameObject", checkGameobject);
		data.Add("callback", callback);
		data.Add("caller", caller);
		stack.Push(data);
		
		// 스택
		popupStack.Push(checkGameobject);
		// Activation comes last, after the content, tweens and records are all set.
		checkGameobject.SetActive(true);
	}
	
	/// <summary>
	/// Matches exact, case-sensitive names to the assigned fields. It returns the field even if
	/// that field is unassigned. Unknown names return null, which makes OpenPopUP return early.
	/// </summary>
	private GameObject checkGameObject(string objName) {

		if ("Notice".Equals(objName)) { return Notice; }
		if ("Tip".Equals(objName)) { return Tip; }
		if ("Attend".Equals(objName)) { return Attend; }
		if ("Option".Equals(objName)) { return Option; }
		if ("Coupon".Equals(objName)) { return Coupon; }
		if ("CouponReward".Equals(objName)) { return CouponReward; }
		if ("GoldEvent".Equals(objName)) { return GoldEvent; }
		if ("KakaoYellow".Equals(objName)) { return KakaoYellow; }
		
		if ("BuyGold".Equals(objName)) { return BuyGold; }
		if ("BuyLook".Equals(objName)) { return BuyLook; }
		
		if ("EpisodeSelect".Equals(objName)) { return EpisodeSelect; }
		
		if ("BuyManItemAnswer".Equals(objName)) { return BuyManItemAnswer; }
		if ("BuyManItemLook".Equals(objName)) { return BuyManItemLook; }
		
		if ("DateMarbleStart".Equals(objName)) { return DateMarbleStart; }
		if ("DateMarbleDice".Equals(objName)) { return DateMarbleDice; }
		if ("DateMarbleGold".Equals(objName)) { return DateMarbleGold; }
		if ("DateMarbleNextPrev".Equals(objName)) { return DateMarbleNextPrev; }
		
		if ("FestivalStart".Equals(objName)) { return FestivalStart; }
		if ("FestivalReward".Equals(objName)) { return FestivalReward; }
		
		return null;
	}
}
