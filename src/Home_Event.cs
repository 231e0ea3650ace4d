/*
 * Runs the home screen: it picks which episode entry to show, lets the player buy, equip and strip
 * outfit items for the girl and for each man, and shares a screenshot to Twitter for a gold
 * reward. All ownership and equip state lives in PlayerPrefsManager under composed keys.
 * GIRL_ITEM_{set}_{slot} and MAN_ITEM_{man}_{item} mark purchases, GIRL_ITEM_ON_{slot} holds the
 * set worn in a slot (0 for none), and MAN_ITEM_ON_{man} holds the man's worn item. OnClick routes
 * every button by its GameObject name. Buy, equip and strip paths write prefs and then refresh the
 * views from prefs. Each list entry has its price, put_on or strip child active, and OnClick reads
 * which one to decide what a tap means.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class Home_Event : Scene
{
	/// <summary>
	/// Values double as indices into m_ItemConsumeUnit, m_TwitterButton and m_ScreenShot, so MyItem
	/// is 0 and ManItem is 1; Unknown is only the starting value before an upload button is
	/// pressed.
	/// </summary>
	public enum eTwitterType : int
	{
		MyItem,

		ManItem,

		Unknown
	}
	
	/// <summary>
	/// Set number of the premium set; its items skip the gold price check and read the premium
	/// charm table.
	/// </summary>
	private const int PREMIUM_SET_ITEM = 6;
	
	private const int GIRL_ITEM_REWARD_GOLD = 200;
	
	private const int GIRL_SET_ITEM_REWARD_GOLD = 1000;

	private const int BOY_ITEM_REWARD_GOLD = 200;
	
	/// <summary>
	/// Item number of the whole-set entry in each girl set; numbers 1 to 5 are the individual
	/// slots.
	/// </summary>
	private const int SET_ITEM = 6;
	
	/// <summary>
	/// Current item tab, kept in the range 1 to 3 by the TabUp and TabDown handling; 2 is the
	/// middle tab.
	/// </summary>
	private int mItemTabNo = 2;
	
	/// <summary>
	/// Tab the tab-group animation last moved to; openItemTab compares it with the target to choose
	/// an animation, so it must follow every tab change.
	/// </summary>
	private int mPrevTabNo = 2;

	/// <summary>
	/// Man whose purchase popup is open; set in buyManItemCallBack before the popup shows, and read
	/// by OnPopupManClose to show that man again.
	/// </summary>
	private int m_manNo;
	
	public AnswerPopupUI mAnswerPopupUI;
	
	public GameObject gObjGirl;
	
	public GameObject[] gObjMans;
	
	public GameObject gObjSetPopupGirl;
	
	public GameObject gObjSetPopupManPanel;
	
	public GameObject[] gObjSetPopupMans;
	
	public GameObject[] gObjGirlItems;
	
	public GameObject[] gObjManItems;
	
	public UISlider uSliderCharm;
	
	public GameObject gObjCharmPanel;
	
	public GameObject gObjAnswerPanel;
	
	public GameObject gObjStory;
	
	public GameObject gObjVacation;
	
	public GameObject gObjFestival;
	
	public GameObject gObjTabGroup;

    public Popup_PremiumSet_Uniform m_PremiumSet; 
    public GameObject m_PopupRoot;
	
	private int mEpisodeNo;
	
	public UIToggle[] mTabs;

	//--------------------------------------------------------------------------------------------------
	public static bool mOpenManLookTab = false;
	/// <summary>
	/// Set when the player accepts the review prompt; the reward is paid on the next resume from
	/// pause.
	/// </summary>
	private bool reviewRewardFlag = false;

    public AttendRewardPop m_AttendRewardPopup;
    
    public Home_MyItem m_myItemInfoPop;
    public Home_ManItem m_ManItemInfoPop;
	/// <summary>
	/// Static, so one successful login serves every later share in this run of the app.
	/// </summary>
	private static bool IsTwitterAuntifivated = false;
    public screenShot[] m_ScreenShot ;
    public GameObject m_GoldPackBtn;
    private bool m_IsAddEvent = false;

    public GameObject[] m_TwitterButton;
    public ItemUnit[] m_ItemConsumeUnit;
        
    /// <summary>
    /// Which share is in progress; OnTwitterAuth and OnTwitterPost arrive later and use it to pick
    /// the button, the screenshot and the reward.
    /// </summary>
    private eTwitterType m_TwitterUploadType = eTwitterType.Unknown;
    private int m_GirldSetNo;

    /// <summary>
    /// Item number of the last girl purchase; a whole set here makes the MyItem share reward five
    /// times larger.
    /// </summary>
    private int m_GirlItemNo;

    private Hashtable table;
    
	/// <summary>
	/// Builds the screen from saved prefs before any episode-specific step. The girl's look, the
	/// item list and the charm slider are drawn first, then the gold-pack button, the gold display
	/// and the premium popup check.
	/// </summary>
	void Start ()
	{
		table = new Hashtable();
        
		// sound..
		MonoSingleton<StartMain>.Instance.playBgm( "01_myroom" );

		// Read once here; OnClick's Story branch also depends on it.
		mEpisodeNo = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt( MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_NO );
        
		// mainセット
		girlLookChange();
        
		// アイテムViewセット
		setGirlItemData();
        
		// 能力値-計算
		checkCharm();

		CheckGoldPackPop ();

		//GoldPopupの更新
		MonoSingleton<StartMain>.Instance.titleView.viewGoldUI();

		CheckPremiumPopupShow();

		// シーン遷移の為に、タブを元に戻す
		if(mOpenManLookTab)
		{
			// Cleared at once so a later plain visit opens on the default tab.
			mOpenManLookTab = false;

			mItemTabNo = 1;
			// アイテムTabOpen
			mTabs[1].value = true;	//android
			openItemTab(mItemTabNo);
		}
        
		// Only one of these episode branches runs; other episode numbers get no extra step.
		if(mEpisodeNo == 2 || mEpisodeNo == 8)
		{
			BC21ADLib.ReqADMid( BC21ADLib.AniType.none );
		}
		// 始業式の場合
		else if(mEpisodeNo == 4)
		{
			// REVIEW_KEY is set only after the reward is paid, so a declined prompt appears again
			// on the next visit during this episode.
			if(!MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.REVIEW_KEY ))
			{
				if( BecomeAdPlugin.Instance.isUseBecomeAd() )
				{
					string sCompensation = Localization.Get("REVIEW");
					MonoSingleton<Popup>.Instance.OpenPopUP("Notice", sCompensation, reviewRewardCallBack, null, true);
				}
			}
		}
		// ---------------------------------------------------------------------
		// 夏休みの場合
		else if(mEpisodeNo == 6)
		{
			// フラグ：イントロ
			if(!MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean (MonoSingleton<PlayerPrefsManager>.Instance.VACATION_END))
			{
				// 画像の変更
				gObjStory.SetActive(false);
				// Until VACATION_END is set, the vacation entry replaces the story entry; the tip
				// shows only once the prologue has been played.
				gObjVacation.SetActive(true);

				// フラグ：イントロ終了
				if(MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean (MonoSingleton<PlayerPrefsManager>.Instance.VACATION_PROLOGUE_END))
				{
					MonoSingleton<Popup>.Instance.OpenPopUP ("Tip");
				}
			}
			// フラグ：14日
			else
			{
				// 画像の変更
				gObjStory.SetActive(true);
				gObjVacation.SetActive(false);
				
				// フラグ：魅力ポップアップ
				if(!MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean (MonoSingleton<PlayerPrefsManager>.Instance.VACATION_CHARM_POPUP))
				{
					// The flag is saved before the popup opens, so the charm popup shows once per
					// save.
					MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean (MonoSingleton<PlayerPrefsManager>.Instance.VACATION_CHARM_POPUP, true);
					
					// 魅力ポップアップ
					openCharmPopup();
				}
			}
		}
		// ---------------------------------------------------------------------
		// フェスの場合
		else if(mEpisodeNo == 9)
		{
			// フラグ：初回報酬
			bool firstReward = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean (MonoSingleton<PlayerPrefsManager>.Instance.FESTIVAL_FIRST_REWARD);
			
			// 今回もらったかどうか
			if(!firstReward)
			{
				// 画像の変更
				if(MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean (MonoSingleton<PlayerPrefsManager>.Instance.FESTIVAL_START)
				&& !MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean (MonoSingleton<PlayerPrefsManager>.Instance.FESTIVAL_END))
				{
					// While the festival is running and its first reward isn't taken, the festival
					// entry replaces the story entry.
					string desc = Localization.Get("EPISODE_FESTIVAL_AWARD-DESC");
					MonoSingleton<Popup>.Instance.OpenPopUP("FestivalStart", desc);

					gObjStory.SetActive(false);
					gObjFestival.SetActive(true);
				}
				// 終わっていない場合、フェスの楽しみ方に遷移
				else if(!MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean (MonoSingleton<PlayerPrefsManager>.Instance.FESTIVAL_END))
				{
                    // Festival not yet started: jump straight into the festival episode scene.
                    // Once FESTIVAL_END is set, neither branch runs.
                    Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.FESTIVAL;					
                    MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_PUSH, "scene_episode", null, 0.5f);
				}				
			}
		}
	}
    
    public void SetGoldPackPopBtnVisible( bool _isVisible )
    {
        m_GoldPackBtn.SetActive(_isVisible);
    }

    private void CheckPremiumPopupShow()
    {
        // The popup is always created and decides for itself whether to show; when
        // OpenPopUp(false, this) returns false the copy is destroyed, so no hidden instance stays
        // behind.
        Popup_PremiumSet_Uniform t_obj = OpenUniformPremiumPop(false);
        if (!t_obj.OpenPopUp(false, this))
        {
            Destroy(t_obj.gameObject);
        }
    }

    private Popup_PremiumSet_Uniform OpenUniformPremiumPop(bool _ShowDirect)
    {
        Popup_PremiumSet_Uniform t_obj = Instantiate(m_PremiumSet.gameObject).GetComponent<Popup_PremiumSet_Uniform>();
        // Assigning transform.parent keeps world scale, so the local scale is reset to one to keep
        // the prefab's size under the root.
        t_obj.transform.parent = m_PopupRoot.transform;
        t_obj.transform.localScale = Vector3.one;

        // With _ShowDirect false, the caller decides whether to open it.
        if (_ShowDirect)
            t_obj.OpenPopUp(true, this);

        return t_obj;
    }



    private void CheckAttend()
    {
        m_AttendRewardPopup.OpenPopup();
    }

    public void OnGoldPackage()
    {
        MonoSingleton<StartMain>.Instance.titleView.OpenPremiumGoldPackPop(true);
    }

    /// <summary>
    /// Hides the gold-pack button once the "BuyGoldPack" pref is set; OnGoldPackGetSucess hides it
    /// at once after a purchase.
    /// </summary>
    public void CheckGoldPackPop()
    {
        SetGoldPackPopBtnVisible(!MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean("BuyGoldPack"));
    }

    void OnApplicationPause(bool pause) {
        if (pause)
        {
            
        }
        else 
        {
            // Resuming after the review link was opened pays the reward; clearing the flag first
            // means only one payment per accepted prompt.
            if (reviewRewardFlag) 
            {
                reviewRewardFlag = false;
                StartCoroutine (DelayReviewReward ());
            }
        }
    }

	void reviewRewardCallBack(bool bOK, object caller)
	{
		if(bOK)
		{
			// Only an accepted prompt arms the reward; it is paid on the next resume, not here.
			reviewRewardFlag = true;
			Application.OpenURL("https://ref.ad-brix.com/v1/referrallink?ak=YOUR_APP_KEY&ck=YOUR_CAMPAIGN_KEY");
		}
	}

	IEnumerator DelayReviewReward()
	{
		// Short delay after resume before touching prefs and popups.
		yield return new WaitForSeconds(0.5f);
		
		int giveCash = 500;
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsGold(giveCash);
		MonoSingleton<StartMain>.Instance. titleView.viewGoldUI();
		
		string toastString = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(Localization.Get("COMMON_GET-GOLD"), giveCash).ToString();
		MonoSingleton<Popup>.Instance.OpenPopUP("Notice", toastString);
		
		// Saving REVIEW_KEY stops Start from asking again.
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.REVIEW_KEY , true);
	}

	/// <summary>
	/// Dispatches on the tapped object's name, so renaming a button in the scene changes which
	/// branch runs; the number parts are read with int.Parse, which throws on a malformed name.
	/// </summary>
	public override void OnClick(GameObject gui)
    {
		if("Story".Equals(gui.name))
		{
			SceneManager.ACTION action;
			string nScene = string.Empty;
			
			// Past episode 10, the story button leads to endings. ENDING_EPISODE_START below 0
			// means no route is picked yet, 0 plays the bad ending, and a positive value plays
			// that man's happy ending.
			if(mEpisodeNo > 10)
			{
				int nSelectMan = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.ENDING_EPISODE_START);
				action = SceneManager.ACTION.ACTION_PUSH;
				
				// ルート選択画面に行く場合
				if(nSelectMan < 0)
				{
                    nScene = "scene_ending_select";
                }
				// バッドエンディングエピソードの場合よりも
				else
				{
					nScene = "scene_episode";
					Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.ENDING;
					Episode_Event.mDataManNo    = nSelectMan;
					
					bool blNowHappyFlag = false;
					
					// E.g. nSelectMan 2 gives a happy ending for man 2, while 0 gives a bad ending
					// with mDataManNo 0.
					if(nSelectMan > 0)
					{
						blNowHappyFlag = true;
					}
					
					Episode_Event.mHappyEndingFlag = blNowHappyFlag;
				}
			}
			else
			{
				action        = SceneManager.ACTION.ACTION_PUSH;
                nScene = "scene_episode_select";
            }
			
			MonoSingleton<SceneManager>.Instance.action(action, nScene, null, 0.5f);
		}
		else if("Vacation".Equals(gui.name))
		{
			// プロローグロード
			if(!MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean (MonoSingleton<PlayerPrefsManager>.Instance.VACATION_PROLOGUE_END))
			{
				Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.VACATION_PROLOGUE;
			}
			// エピロード
			else
			{				
				Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.VACATION;
			}
			
			// シーン遷移
            MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_PUSH, "scene_episode", null, 0.5f);
		}
		else if("Festival".Equals(gui.name))
		{
			// シーン遷移
			Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.FESTIVAL;
            MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_PUSH, "scene_episode", null, 0.5f);
		}
		else if("Charm".Equals(gui.name))
		{
			// 魅力ポップアップ
			openCharmPopup();
		}
		else if(gui.name.IndexOf("item_") >= 0)
		{
			// E.g. "item_3_2" splits into "item", "3" and "2", giving set 3, slot 2; "item_3_6" is
			// set 3's whole-set entry.
			int setNo  = int.Parse(gui.name.Split('_')[1]);
			int itemNo = int.Parse(gui.name.Split('_')[2]);
			
			// 購入ボタンの場合
			if(gui.transform.FindChild("btn").FindChild("price").gameObject.activeSelf)
			{
				// プレミアムセット
				if(setNo == PREMIUM_SET_ITEM)
				{
                    // Premium items go through their own popup instead of the BuyLook popup.
                    OnOpenPremiumUniformSet();
					return;
				}
                // フェスアイテム
                else if(setNo == 5)
                {
                    // Set 5 can't be bought here; only a notice shows.
                    string desc = Localization.Get("WARDROBE_FESTIVAL-CLOTH-DESC");
                    MonoSingleton<Popup>.Instance.OpenPopUP("Notice", desc);
                    return;
                }
				// セットアイテムの購入時、個別アイテムを購入済みの場合は購入不可
				else if(itemNo == SET_ITEM && checkSetItem(setNo))
				{
					// The whole set can't be bought once any of its single items is owned (see
					// checkSetItem).
					string desc = Localization.Get("SETITEM-DESC");
					MonoSingleton<Popup>.Instance.OpenPopUP("Notice", desc);
					return;
				}
				// ポップアップOpen
				else
				{
					// The set and slot travel through the popup as its caller object and come back
					// in buyGirlItemCallBack.
					Hashtable reqData = new Hashtable();
					reqData.Add("setNo", setNo);
					reqData.Add("itemNo", itemNo);
					MonoSingleton<Popup>.Instance.OpenPopUP("BuyLook", null, buyGirlItemCallBack, reqData);
				}
			}
			// 装備ボタンの場合
			else if(gui.transform.FindChild("btn").FindChild("put_on").gameObject.activeSelf)
			{
				// セットアイテムの場合
				if(itemNo == SET_ITEM)
				{
					// Wearing the whole set puts set setNo on all five slots.
					setEquipAndStripItem(1, setNo);
					return;
				}
				
                equipGirlItem(setNo, itemNo);
			}
			// 脱着ボタンの場合
			else if(gui.transform.FindChild("btn").FindChild("strip").gameObject.activeSelf)
			{
				// セットアイテムの場合
				if(itemNo == SET_ITEM)
				{
					// Stripping the whole set clears all five slots, whatever set each one holds.
					setEquipAndStripItem(2);
                    return;
				}
				
				stripGirlItem(itemNo);
			}
		}
		else if("TabUp".Equals(gui.name) || "TabDown".Equals(gui.name))
		{
			if("TabUp".Equals(gui.name))
			{
				// Clamped to 1..3, so TabUp on tab 1 leaves it at 1, and the check below returns
				// without animating.
				mItemTabNo --;
				if(mItemTabNo < 1)
				{
					mItemTabNo = 1;
				}
			}
			else if("TabDown".Equals(gui.name))
			{
				mItemTabNo ++;
				if(mItemTabNo > 3)
				{
					mItemTabNo = 3;
				}
			}

			if(mPrevTabNo == mItemTabNo)
			{
				return;
			}
            
			// アニメーションを再生
			openItemTab(mItemTabNo);
		}
		// 男性キャラクターのタブ
		else if("Tab2".Equals(gui.name))
		{
			// Shows man 1's items and look; the tab animation runs only if the man tab isn't
			// already open.
			setManItemData(1);
			manLookChange(1);

			if(mPrevTabNo == 1)
			{
				return;
			}

			mItemTabNo = 1;
			openItemTab(mItemTabNo);
		}
		// 男性キャラクターのタブを変更した場合
		else if(gui.name.IndexOf("SubTab") >= 0)
		{
			// Takes only the last character, so "SubTab3" selects man 3 and man numbers must be
			// one digit.
			int manNo = int.Parse(gui.name.Substring(gui.name.Length -1, 1));
			setManItemData(manNo);
			manLookChange(manNo);
		}
		
		else if(gui.name.IndexOf("itemman_") >= 0)
		{
			// E.g. "itemman_2_1" gives man 2, item 1. Items below 3 are looks, and 3 is the answer
			// image.
			int manNo  = int.Parse(gui.name.Split('_')[1]);
			int itemNo = int.Parse(gui.name.Split('_')[2]);
			
			if(gui.transform.FindChild("btn").FindChild("price").gameObject.activeSelf)
			{
				Hashtable reqData = new Hashtable();
				reqData.Add("manNo",  manNo);
				reqData.Add("itemNo", itemNo);
				
				// 服画像以外の場合
				if(itemNo < 3)
				{
                    MonoSingleton<Popup>.Instance.OpenPopUP("BuyManItemLook", null, buyManItemCallBack, reqData);    
                    // Only looks fill the item info popup; answer images use a separate popup.
                    m_ManItemInfoPop.SetItemInfo( manNo, itemNo );
				}
				// 回答画像の場合
				else
				{
                    MonoSingleton<Popup>.Instance.OpenPopUP("BuyManItemAnswer", null, buyManItemCallBack, reqData);
				}
			}
			else if(gui.transform.FindChild("btn").FindChild("put_on").gameObject.activeSelf)
			{
				// 服画像以外の場合
				if(itemNo < 3)
				{
					// アイテム着脱
					equipManItem(manNo, itemNo);
				}
			}
			else if(gui.transform.FindChild("btn").FindChild("strip").gameObject.activeSelf)
			{
				// 服画像以外の場合
				if(itemNo < 3)
				{
					// アイテム着脱
					stripManItem(manNo);
				}
			}
		}
		// 魅力ポップアップを閉める
		else if("charm_close".Equals(gui.name))
		{
			gObjCharmPanel.SetActive(false);
		}
		// 回答画像を購入
		else if("buy_answer".Equals(gui.name))
		{
			// 魅力ポップアップを閉める
			gObjCharmPanel.SetActive(false);
            
			// パネルのアニメーション
			TweenAlpha tween = gObjAnswerPanel.transform.FindChild("bg").GetComponent<TweenAlpha>();
			// Tweens restart from their first frame so the panel animates in each time it opens.
			tween.ResetToBeginning();
			tween.PlayForward();
            
			TweenScale tweenScale1 = gObjAnswerPanel.transform.FindChild("boxGroup").GetComponent<TweenScale>();
			tweenScale1.ResetToBeginning();
			tweenScale1.PlayForward();
            
			// 表示
			gObjAnswerPanel.SetActive(true);
		}
		// ltemタブを移動する
		else if("buy_look".Equals(gui.name))
		{
			// 魅力ポップアップを閉める
			gObjCharmPanel.SetActive(false);
            
			// アイテムTabOpen
			mTabs[0].value = true;
			// Moves the tab group to tab 1 after the girl's item toggle is selected.
			mItemTabNo = 1;
			openItemTab(mItemTabNo);
		}
		// 回答画像を購入ポップアップ
		else if(gui.name.IndexOf("popup_answer_") >= 0)
		{
			// E.g. "popup_answer_2" splits into "popup", "answer" and "2", giving man 2; the item
			// is always 3, the answer image.
			int manNo = int.Parse(gui.name.Split('_')[2]);
			
			Hashtable reqData = new Hashtable();
			reqData.Add("manNo", manNo);
			reqData.Add("itemNo", 3);
			
            MonoSingleton<Popup>.Instance.OpenPopUP("BuyManItemAnswer", null, buyManItemCallBack, reqData);
		}
		// 回答画像を購入閉じる
		else if("answer_close".Equals(gui.name))
		{
			gObjAnswerPanel.SetActive(false);
		}

	}
	
    public void OnOpenPremiumUniformSet()
    {
        OpenUniformPremiumPop(true);
    }

	private void openCharmPopup()
	{
		// 魅力ポップアップ
		TweenAlpha tween = gObjCharmPanel.transform.FindChild("bg").GetComponent<TweenAlpha>();
		tween.ResetToBeginning();
		tween.PlayForward();
        
		TweenScale tweenScale = gObjCharmPanel.transform.FindChild("boxGroup").GetComponent<TweenScale>();
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
		
		gObjCharmPanel.SetActive(true);
	}
	
	/// <summary>
	/// Picks the animation from the previous and target tabs: e.g. going from 2 to 1 plays
	/// "ItemTabMiddleFromTop". A target equal to the previous tab leaves the name empty.
	/// </summary>
	private void openItemTab(int tabNo)
	{
		string sAnimation = string.Empty;
		
		switch(mPrevTabNo)
		{
		case 1:
			switch(tabNo){
			case 2:
				sAnimation = "ItemTabTopFromMiddle";
				break;
			case 3:
				sAnimation = "ItemTabTopFromButtom";
				break;
			default:
				break;
			}
			break;
		case 2:
			switch(tabNo){
			case 1:
				sAnimation = "ItemTabMiddleFromTop";
				break;
			case 3:
				sAnimation = "ItemTabMiddleFromButtom";
				break;
			default:
				break;
			}
			break;
		case 3:
			switch(tabNo){
			case 1:
				sAnimation = "ItemTabBottomFromTop";
				break;
			case 2:
				sAnimation = "ItemTabBottomFromMiddle";
				break;
			default:
				break;
			}
			break;
		default:
			break;
		}
		// Recorded before playing, so the next call animates from this tab.
		mPrevTabNo = tabNo;
		gObjTabGroup.GetComponent<Animation>().Play(sAnimation);
	}
    
	// 購入時は、コールバック
	private void buyGirlItemCallBack(bool bOK, object caller)
	{
		if(bOK) 
		{
			// reqData is the Hashtable built in OnClick; its values were boxed ints and are
			// unboxed back here.
			Hashtable reqData = caller as Hashtable;
			int setNo  = (int)reqData["setNo"];
			int itemNo = (int)reqData["itemNo"];
            
			// アイテムを購入
			buyGirlItem(setNo, itemNo);
		}
    }
	
	// 購入時は、コールバック
	private void buyManItemCallBack(bool bOK, object caller)
	{
		if(bOK)
		{
			Hashtable reqData = caller as Hashtable;
			// Stored in the field, not a local, so OnPopupManClose later knows which man to show
			// again.
			m_manNo = (int)reqData["manNo"];
			int  itemNo = (int)reqData["itemNo"];
            
			buyManItem(m_manNo, itemNo);
		}
	}
	
	// 能-計算
	public void checkCharm()
	{
		int preCharm = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.LOOK_CHARM_SCORE);

		// The slider fraction is the score over GIRL_MAX_CHARM; e.g. 250 of 1000 gives 0.25.
		float fCount = ((float)preCharm / (float)MonoSingleton<Strings>.Instance.GIRL_MAX_CHARM) * 100.0f / 100.0f;

		uSliderCharm.value = fCount;
	}
	
	/// <summary>
	/// アイテムを購入
	/// </summary>
	/// <param name="setNo">Set no.</param>
	/// <param name="itemNo">Item no.</param>
	public void buyGirlItem(int setNo, int itemNo)
	{
		// セット商品とプレミアム除いた場合、価格確認
		if(setNo != PREMIUM_SET_ITEM)
		{
			// Prices are indexed by item number alone, so every non-premium set charges the same
			// for a slot; item 6 reads the sixth entry, the set price.
			int girlItemPrice = int.Parse(MonoSingleton<Strings>.Instance.GIRL_ITEM_GOLD[itemNo - 1]);
			bool buy = MonoSingleton<StartMain>.Instance.UseGold(girlItemPrice);
			
			// お金はもらうことができない場合、Actions中止
			if(!buy) return;
		}
        
		if(itemNo == SET_ITEM)
		{
            MonoSingleton<StartMain>.Instance.SendIgworkStats( StartMain.IGWORK_STATS_TYPE.RETENTION, MonoSingleton<Strings>.Instance.GIRL_SET_ITEM_NAME[setNo - 1] );
            
			// A set purchase grants slots 1 to 5 one by one; each adds its own charm and is
			// equipped.
			for(int i = 1; i <= 5; i++)
			{
				bindBuyGrilItem(setNo, i);
			}
		}
		else
		{
            MonoSingleton<StartMain>.Instance.SendIgworkStats( StartMain.IGWORK_STATS_TYPE.RETENTION, MonoSingleton<Strings>.Instance.GIRL_ITEM_NAME[setNo-1][itemNo-1] );
            
			bindBuyGrilItem(setNo, itemNo);
		}
        
		// アイテムボックスポップアップを表示
		StartCoroutine (openSetPopup(0));

        // Kept for the share reward: OnTwitterPost multiplies by five when m_GirlItemNo is the set
        // entry.
        m_GirldSetNo = setNo;
        m_GirlItemNo = itemNo;

        m_myItemInfoPop.SetItemInfo(setNo, itemNo);
    }
    
	// どんなアイテムでもセット商品を購入している場合は、真実を返す
	private bool checkSetItem(int setNo)
	{
		// Returns true if any one single item of the set is owned; OnClick uses this to block
		// buying the whole set.
		for(int i = 1; i <= 5; i++)
		{
			string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}_{2}", MonoSingleton<PlayerPrefsManager>.Instance.GIRL_ITEM, setNo, i).ToString();
			
			if(MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean (key))
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Marks the item owned, adds its charm and then equips it; the premium set reads its own charm
	/// table.
	/// </summary>
	void bindBuyGrilItem(int setNo, int itemNo)
	{
		string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}_{2}", MonoSingleton<PlayerPrefsManager>.Instance.GIRL_ITEM, setNo, itemNo).ToString();
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(key, true);
		
		int preCharm = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.LOOK_CHARM_SCORE);
		
		if(setNo == PREMIUM_SET_ITEM)
		{
			preCharm = preCharm + int.Parse(MonoSingleton<Strings>.Instance.GIRL_PREMIUMITEM_CHARM[itemNo - 1]);
		}
		else
		{
			preCharm = preCharm + int.Parse(MonoSingleton<Strings>.Instance.GIRL_ITEM_CHARM[itemNo - 1]);
		}
		
		// Clamped so the score never passes GIRL_MAX_CHARM; with a maximum of 1000, 950 plus 100
		// is saved as 1000.
		preCharm = Math.Min(preCharm, MonoSingleton<Strings>.Instance.GIRL_MAX_CHARM);
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.LOOK_CHARM_SCORE, preCharm);
		
		// 能力値-計算
		checkCharm();
		
		// アイテム着脱
		equipGirlItem(setNo, itemNo);
	}
	
	/// <summary>
	/// The key is per slot and holds the set number, so equipping set 3's slot 2 writes 3 under
	/// GIRL_ITEM_ON_2 and replaces whatever set was in that slot.
	/// </summary>
	public void equipGirlItem(int setNo, int itemNo)
	{
		// どんなアイテムを装備しているのか
		string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}", MonoSingleton<PlayerPrefsManager>.Instance.GIRL_ITEM_ON, itemNo).ToString();
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(key, setNo);
		
		// 画像の変更
		girlLookChange();
		
		setGirlItemData();
	}
	
	private void stripGirlItem(int itemNo)
	{
		// どんなアイテムを装備しているのか
		string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}", MonoSingleton<PlayerPrefsManager>.Instance.GIRL_ITEM_ON, itemNo).ToString();
		// 0 means no set in the slot; girlLookChange turns it into look 1.
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(key, 0);
        
		// 画像の変更
		girlLookChange();
		
		setGirlItemData();
	}
	
	/// <summary>
	/// そして、装着
	/// </summary>
	/// <param name="setNo">Set no.</param>
	private void setEquipAndStripItem(int type, int setNo = 1)
	{
		for(int i = 1; i <= 5; i++)
		{
			// 着た場合
			if(type == 1)
			{
				equipGirlItem(setNo, i);
			}
			// 脱いだ場合
			else if(type == 2)
			{
				stripGirlItem(i);
			}
			
		}
	}
	
	/// <summary>
	/// Turns each slot's saved set number into a look index by adding one: e.g. set 3 in slot 2
	/// gives clothesTopNo 4, and a stored 0 gives 1. Slots map 1 to accessory, 2 to top, 3 to
	/// pants, 4 to makeup and 5 to hair, and the main girl and the popup girl get the same values.
	/// </summary>
	public void girlLookChange()
	{
		int makeupNo       = 1;
		int hairNo         = 1;
		int clothesTopNo   = 1;
		int clothesPantsNo = 1;
		int accessoryNo    = 1;
		
		for(int i= 1; i <= 5; i++)
		{
			string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}", MonoSingleton<PlayerPrefsManager>.Instance.GIRL_ITEM_ON, i).ToString();
			int itemNo = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(key) + 1;
            
			switch(i)
			{
			case 1:
				accessoryNo    = itemNo;
				break;
			case 2:
				clothesTopNo   = itemNo;
				break;
			case 3:
				clothesPantsNo = itemNo;
				break;
			case 4:
				makeupNo       = itemNo;
				break;
			case 5:
				hairNo         = itemNo;
				break;
			default:
				break;
			}
		}
		
		// ポップアップ画像
		gObjSetPopupGirl.transform.FindChild("Girl").GetComponent<Girl>().characterSetting(
			makeupNo,
			hairNo,
			clothesTopNo,
			clothesPantsNo,
			accessoryNo
			);
		// 本体
		gObjGirl.GetComponent<Girl>().characterSetting(
			makeupNo,
			hairNo,
			clothesTopNo,
			clothesPantsNo,
			accessoryNo
			);
	}

	/// <summary>
	/// Called by the billing event hooked in OnEnable, so the button hides without waiting for the
	/// pref check.
	/// </summary>
	private void OnGoldPackGetSucess()
	{
		SetGoldPackPopBtnVisible (false);
	}
	void OnEnable()
	{
        if(!m_IsAddEvent)
        {
            // The flag makes sure the handlers are added at most once while enabled; OnDisable
            // removes them and clears it.
            m_IsAddEvent = true;

            SA_Singleton<SPTwitter>.Instance.OnAuthCompleteAction += OnTwitterAuth;

            SA_Singleton<SPTwitter>.Instance.OnPostingCompleteAction += OnTwitterPost;

            FenrivikBilling.Action_GoldPackGetSucceed += OnGoldPackGetSucess;
        }
	}


    /// <summary>
    /// Removes the same three handlers OnEnable adds, so a disabled screen gets no callbacks.
    /// </summary>
    void OnDisable () {

		m_IsAddEvent = false;
		FenrivikBilling.Action_GoldPackGetSucceed -= OnGoldPackGetSucess;
        SA_Singleton<SPTwitter>.Instance.OnAuthCompleteAction -= OnTwitterAuth;

        SA_Singleton<SPTwitter>.Instance.OnPostingCompleteAction -= OnTwitterPost;
	}


    void OnTwitterPost( TWResult res ) 
    {
        Debug.Log( "OnTwitterPost : " + res.IsSucceeded );
        // On success the reward is paid and the share button stays hidden, so the same share isn't
        // rewarded twice during this visit.
        if( res.IsSucceeded)
		{
            // The reward comes from the ItemUnit for the share type; e.g. a value of 200 on a set
            // share becomes 1000.
            int _RewardGold = m_ItemConsumeUnit[(int)m_TwitterUploadType].m_RewardGoldValue;
            
            Debug.Log( "_RewardGold: " + _RewardGold );
            if(m_TwitterUploadType == eTwitterType.MyItem && m_GirlItemNo == SET_ITEM)
                _RewardGold = _RewardGold * 5;

            MonoSingleton<Popup>.Instance.OpenPopUP("Notice", string.Format(Localization.Get("COMMON_GET-GOLD"), _RewardGold));
            MonoSingleton<PlayerPrefsManager>.Instance.setPrefsGold( _RewardGold );
            
            MonoSingleton<StartMain>.Instance.titleView.viewGoldUI(); 
		}
        else 
        {
            // A failed post shows the button again so the player can retry.
            m_TwitterButton[(int)m_TwitterUploadType].SetActive(true);
            MonoSingleton<Popup>.Instance.OpenPopUP("Notice", Localization.Get("SHARE_TWITTER_FAIL"));
        }
    }

    void OnTwitterAuth( TWResult res )
    {
        Debug.Log("HomeEvent");

        Debug.Log( "OnTwitterAuth : "  + res.IsSucceeded );
        if( res.IsSucceeded)
        {
            // Saved before TwitterSend so the retry posts instead of asking for a login again.
            IsTwitterAuntifivated = true;
            TwitterSend();
        }
        else
        {
            // A failed or cancelled login shows the share button that TwitterSend hid again.
            m_TwitterButton[(int)m_TwitterUploadType].SetActive(true);
        }
    }

    public void OnMyItemTwitterUpload()
    {
        m_TwitterUploadType = eTwitterType.MyItem;
        int _RewardGold = m_ItemConsumeUnit[(int)m_TwitterUploadType].m_RewardGoldValue;
        TwitterSend();
    }

    public void OnManItemTwitterUpload()
    {
        m_TwitterUploadType = eTwitterType.ManItem;
        MonoSingleton<StartMain>.Instance.titleView.viewGoldUI(); 
        TwitterSend();
    }

    /// <summary>
    /// Hides the button first so a second tap can't start another share. Without a login, it only
    /// starts authentication, and OnTwitterAuth calls back here once that succeeds.
    /// </summary>
    private void TwitterSend()
    {
        m_TwitterButton[(int)m_TwitterUploadType].SetActive(false);
		if(!IsTwitterAuntifivated)
			SA_Singleton<SPTwitter>.Instance.AuthenticateUser();
		else
		{
            // The screenshot source matches the share type: index 0 for the girl, 1 for the man.
            Texture2D screenshot = m_ScreenShot[(int)m_TwitterUploadType].takeScreenShotTexture();
            screenshot.Apply();
			
            StringBuilder s = new StringBuilder();
            // The text is the localized share message for this type, followed by the localized
            // download-link text.
            s.Append(Localization.Get(m_ItemConsumeUnit[(int)m_TwitterUploadType].m_TwitterMentKey));
			s.Append(Localization.Get("DOWNLOAD-URL"));
			
            SA_Singleton<SPTwitter>.Instance.Post(s.ToString(), screenshot);
            UnityEngine.Object.Destroy(screenshot);
        }
    }
    
    /// <summary>
    /// Redraws every girl set panel from prefs, with panel i showing set i+1. Each slot entry shows
    /// strip when that slot wears this set, put_on when the item is owned but not worn, and the
    /// price when it isn't owned.
    /// </summary>
    public void setGirlItemData()
    {
        for(int i = 0; i < gObjGirlItems.Length; i++)
        {
            int itemKindNo = i + 1;
            int costomCount = 0;
            int customOnCount = 0;
            
            for(int j = 1; j <= 5; j++)
            {
                string itemObjName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("item_{0}_{1}", itemKindNo, j).ToString();
                // Slot entries sit under an "items" child, while the set entry below is a direct
                // child of the panel.
                GameObject itemObj = gObjGirlItems[i].transform.FindChild("items").FindChild(itemObjName).gameObject;
                
                string buyKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}_{2}", MonoSingleton<PlayerPrefsManager>.Instance.GIRL_ITEM, itemKindNo, j).ToString();
                if(MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(buyKey))
                {
                    costomCount++;
                    
                    string itemOnKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}", MonoSingleton<PlayerPrefsManager>.Instance.GIRL_ITEM_ON, j).ToString();
                    int girlItemOnNum = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(itemOnKey);
                    
                    if(itemKindNo == girlItemOnNum)
                    {
                        viewItemOnOff(itemObj, false, false, true);
                    }
                    else
                    {
                        viewItemOnOff(itemObj, false, true, false);
                    }
                }
                else
                {
                    viewItemOnOff(itemObj, true, false, false);
                }
            }
            
            // セットOn / Off
            string setItemObjName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("item_{0}_6", itemKindNo).ToString();
            GameObject setItemObj = gObjGirlItems[i].transform.FindChild(setItemObjName).gameObject;
            
            // The set entry becomes wearable only when all five slots of the set are owned, and
            // shows strip only when all five are worn from this set; e.g. four worn gives put_on.
            if(costomCount >= 5)
            {
                for(int girlItemCount = 1; girlItemCount <= 5; girlItemCount++)
                {
                    string girlItemOnKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}", MonoSingleton<PlayerPrefsManager>.Instance.GIRL_ITEM_ON, girlItemCount).ToString();
                    int girlItemOnNum = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(girlItemOnKey);
                    
                    if(itemKindNo == girlItemOnNum)
                    {
                        customOnCount++;
                    }
                }
                
                if(customOnCount >= 5)
                {
                    viewItemOnOff(setItemObj, false, false, true);
                }
                else
                {
                    viewItemOnOff(setItemObj, false, true, false);
                }
            }
            else
            {
                viewItemOnOff(setItemObj, true, false, false);
            }
        }
    }
	
	/// <summary>
	/// Looks (items 1 and 2) cost the GOLD_4000 price and the answer image (item 3) costs the
	/// GOLD_3000 price, both parsed from Strings.
	/// </summary>
	private void buyManItem(int manNo, int itemNo)
	{
		int buyPrice = int.Parse(MonoSingleton<Strings>.Instance.GOLD_4000);
		
		if(itemNo == 3)
		{
			buyPrice = int.Parse(MonoSingleton<Strings>.Instance.GOLD_3000);
		}
		
		bool buy = MonoSingleton<StartMain>.Instance.UseGold(buyPrice);
		
		// お金はもらうことができない場合、Actions中止
		if(!buy) return;
		
		string manItemKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}_{2}", MonoSingleton<PlayerPrefsManager>.Instance.MAN_ITEM, manNo, itemNo).ToString();
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(manItemKey, true);

		// A look opens the man popup and is worn at once; an answer image only confirms, closes
		// the answer panel and refreshes the list.
		if(itemNo < 3)
		{
            MonoSingleton<StartMain>.Instance.SendIgworkStats( StartMain.IGWORK_STATS_TYPE.RETENTION, MonoSingleton<Strings>.Instance
                .sbBuilder().AppendFormat("{0} {1}", MonoSingleton<Strings>.Instance.MAN_NAME[manNo - 1], MonoSingleton<Strings>.Instance.MAN_LOOK_NAME[itemNo]).ToString());
			// Hides this man on the main screen while his popup copy is shown; OnPopupManClose
			// reverses this using m_manNo.
			StartCoroutine (openSetPopup(manNo));
			
			// アイテム着脱
			equipManItem(manNo, itemNo);
		}
		else
		{
			MonoSingleton<Popup>.Instance.OpenPopUP("Notice", Localization.Get("COMMON_BUY-COMPLETE"));

			// 回答画像を購入ポップアップを閉める
			gObjAnswerPanel.SetActive(false);
            
			mAnswerPopupUI.checkAnswer();

			// Viewをupdate
			setManItemData(manNo);
		}
	}
	
	private void equipManItem(int manNo, int itemNo)
	{
		string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}", MonoSingleton<PlayerPrefsManager>.Instance.MAN_ITEM_ON, manNo).ToString();
		// Each man wears one item at a time; writing replaces the previous one.
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(key, itemNo);
		
		// 画像を交換する
		manLookChange(manNo);
		
		setManItemData(manNo);
	}
	
	private void stripManItem(int manNo)
	{
		// どんなアイテムを装備-
		string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}", MonoSingleton<PlayerPrefsManager>.Instance.MAN_ITEM_ON, manNo).ToString();
		// Item 0 is the man's default look, so stripping returns him to it.
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(key, 0);
		
		// 画像を交換する
		manLookChange(manNo);
		
		setManItemData(manNo);
	}
	
	/// <summary>
	/// manNo is 1-based and indexes gObjMans and gObjSetPopupMans at manNo - 1; both copies get the
	/// same item.
	/// </summary>
	private void manLookChange(int manNo)
	{
		// 装備アイテムを確認してください
		string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}", MonoSingleton<PlayerPrefsManager>.Instance.MAN_ITEM_ON, manNo).ToString();
		int itemNo = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(key);
		
		// 本体
		gObjMans[manNo - 1].GetComponent<Man>().characterSetting(manNo, itemNo, string.Empty);
		
		// ポップアップ画像
		gObjSetPopupMans[manNo - 1].GetComponent<Man>().characterSetting(manNo, itemNo, string.Empty);
	}
	
	/// <summary>
	/// Only the panel for manNo is rebuilt. Entry 0 is the default look and needs no purchase,
	/// entries 1 and 2 are looks shown like girl items, and entry 3, the answer image, toggles only
	/// price and put_on.
	/// </summary>
	private void setManItemData(int manNo)
	{
		for(int i = 0; i < gObjManItems.Length; i++)
		{
			if(manNo == (i + 1))
			{
				for(int j = 0; j < 4; j++)
				{
					string itemObjName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("itemman_{0}_{1}", manNo, j).ToString();
					GameObject itemObj = gObjManItems[i].transform.FindChild(itemObjName).gameObject;
					
					string buyKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}_{2}", MonoSingleton<PlayerPrefsManager>.Instance.MAN_ITEM, manNo, j).ToString();
					
					string itemOnKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}", MonoSingleton<PlayerPrefsManager>.Instance.MAN_ITEM_ON, manNo).ToString();
					int manItemOnNum = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(itemOnKey);
					
					// Entry 0 shows strip while worn and put_on otherwise.
					if(j == 0)
					{
						if(manItemOnNum == j)
						{
							viewItemOnOff(itemObj, false, false, true);
						}
						else
						{
							viewItemOnOff(itemObj, false, true, false);
						}
					}
					else if (j == 3)
					{
						if(MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(buyKey))
						{
							itemObj.transform.FindChild("btn").FindChild("price").gameObject.SetActive(false);
							itemObj.transform.FindChild("btn").FindChild("put_on").gameObject.SetActive(true);
						}
						else
						{
							itemObj.transform.FindChild("btn").FindChild("price").gameObject.SetActive(true);
							itemObj.transform.FindChild("btn").FindChild("put_on").gameObject.SetActive(false);
						}
					}
					else
					{
						if(MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(buyKey))
						{
							if(manItemOnNum == j)
							{
								viewItemOnOff(itemObj, false, false, true);
							}
							else
							{
								viewItemOnOff(itemObj, false, true, false);
							}
						}
						else
						{
							viewItemOnOff(itemObj, true, false, false);
						}
					}
				}
			}
		}
	}
    
	// ポップアップを閉める
	public void OnPopupGirlClose()
	{
		gObjSetPopupGirl.SetActive(false);
	}
	
	/// <summary>
	/// Relies on m_manNo from the last man purchase to bring that man back on the main screen, then
	/// hides every popup copy.
	/// </summary>
	public void OnPopupManClose()
	{
		gObjSetPopupManPanel.SetActive(false);
		
		gObjMans[m_manNo - 1].SetActive(true);
		
		for(int i = 0; i < gObjSetPopupMans.Length; i++)
		{
			gObjSetPopupMans[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// type 0 shows the girl's popup. A positive type is a man number: his main-screen figure is
	/// hidden and only his popup copy is shown.
	/// </summary>
	IEnumerator openSetPopup(int type)
	{
        // The popup appears 0.2 seconds after the purchase.
        yield return new WaitForSeconds(0.2f);
        GameObject tempObj = null;
		
		if(type == 0)
		{
			gObjSetPopupGirl.SetActive(true);
			tempObj = gObjSetPopupGirl;
		}
		else
		{
			gObjSetPopupManPanel.SetActive(true);
			
			tempObj = gObjSetPopupManPanel;
			
			gObjMans[type -1].SetActive(false);
			
			for(int i = 0; i < gObjSetPopupMans.Length; i++)
			{
				gObjSetPopupMans[i].SetActive(false);
			}
			
			gObjSetPopupMans[type - 1].SetActive(true);
		}

		yield return new WaitForSeconds(3f);
    }
	
	/// <summary>
	/// Sets the three button children of a list entry; callers in this screen pass a single true
	/// flag, and OnClick tests which child is active.
	/// </summary>
	private void viewItemOnOff(GameObject obj, bool buyFlag, bool putOnFlag, bool stripFlag)
	{
		obj.transform.FindChild("btn").FindChild("price").gameObject.SetActive(buyFlag);
	
		obj.transform.FindChild("btn").FindChild("put_on").gameObject.SetActive(putOnFlag);
	
		obj.transform.FindChild("btn").FindChild("strip").gameObject.SetActive(stripFlag);
	}
}
