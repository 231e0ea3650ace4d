/*
 * Runs the free-gold screen, which has ad buttons plus share and follow buttons that each pay gold
 * once. A follow button opens a page and sets a flag. When the app resumes from pause, DelayGive
 * grants the gold and records the matching GOLD_EVENT_n pref, which checkBtn reads to swap the
 * join button for a success marker. The share via SPTwitter authenticates first and then posts,
 * and its callbacks are subscribed only while the object is enabled. A separate pref marks that
 * share as rewarded.
 */
using UnityEngine;
using System.Collections;

public class GoldEvent_Event : EventManager
{
	private const int TWITTER_REWARD_GOLD = 300;
	private const string TWITTER_REWARD_PREF = "GOLD_EVENT_TWITTER_SHARE";

	/// <summary>
	/// This is static, so a successful authentication is remembered by every instance for the rest
	/// of the session.
	/// </summary>
	private static bool IsTwitterAuntifivated = false;

	public GameObject[] items;
	
	private bool facebookFlag;
	private bool kakaoStoryFlag;
	private bool twitterFlag;

	public GameObject m_AlreadyShareObj;

	void OnTwitterAuth(TWResult res)
	{
		Debug.Log ("GoldEvent");
		Debug.Log ("OnTwitterAuth : " + res.IsSucceeded);
		if (res.IsSucceeded) {
			// After a successful sign-in the post is sent straight away, so one click covers both
			// steps.
			IsTwitterAuntifivated = true;
			TwitterSend();
		}
	}

	void Start()
	{
		m_AlreadyShareObj.SetActive(MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean (TWITTER_REWARD_PREF));
	}

	void OnTwitterPost(TWResult res)
	{
		Debug.Log ("OnTwitterPost : " + res.IsSucceeded);
		if (res.IsSucceeded) {
			string content = string.Format(Localization.Get("COMMON_GET-GOLD"), TWITTER_REWARD_GOLD) ;
			
			MonoSingleton<Popup>.Instance.OpenPopUP("Notice" , content , null ,null , false);
			
			// The pref set just below makes CheckSendTwitter skip later posts, so this reward is
			// paid once.
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsGold( TWITTER_REWARD_GOLD );

			MonoSingleton<StartMain>.Instance.titleView.viewGoldUI();
			
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(TWITTER_REWARD_PREF , true );
			
			m_AlreadyShareObj.SetActive(true);
		}
		else
		{
			MonoSingleton<Popup>.Instance.OpenPopUP("Notice" , Localization.Get("SHARE_TWITTER_FAIL") , null ,null , false);
		}
	}

	void OnEnable()
	{
		checkBtn();

		// These handlers are added here and removed in OnDisable, so a disabled screen does not
		// react to SPTwitter results.
		SA_Singleton<SPTwitter>.Instance.OnAuthCompleteAction += OnTwitterAuth;
		SA_Singleton<SPTwitter>.Instance.OnPostingCompleteAction += OnTwitterPost;
	}

	void OnDisable()
	{
		SA_Singleton<SPTwitter>.Instance.OnAuthCompleteAction -= OnTwitterAuth;
		SA_Singleton<SPTwitter>.Instance.OnPostingCompleteAction -= OnTwitterPost;
	}

	void OnApplicationPause(bool pause)
	{
		if(pause)
		{
		}
		else
		{
			// Opening a page pauses the app. On resume, each set flag is cleared before its reward
			// starts, so a second resume does not pay again. Key numbers 5, 4 and 3 match the
			// join_ button numbers.
			if(kakaoStoryFlag )
			{
				kakaoStoryFlag = false;
				StartCoroutine(DelayGive(5));
			}
			
			if(twitterFlag)
			{
				twitterFlag = false;
				StartCoroutine(DelayGive(4));
			}
			
			if(facebookFlag )
			{
				facebookFlag = false;
				StartCoroutine(DelayGive(3));
			}		
    }
  }
  
  public override void OnClick(GameObject gui)
  {
    if(gui.name.IndexOf("free") >=0)
    {
      // The last character of the name picks the ad source, and only 1 to 3 have an effect.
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
    else if(gui.name.IndexOf("join_") >=0)
    {
      // Buttons 1 and 2 share. Buttons 3 to 5 open a page and set the flag that OnApplicationPause
      // turns into a reward.
      int key = int.Parse(gui.name.Split(new char[]{'_'})[1]); 
      switch(key)
      {
      case 1:       
        FenrivikSNS.instance.sendFacebook();
        break;
      case 2:
        CheckSendTwitter();
        break;
      case 3:
        facebookFlag = true; 
        Application.OpenURL("https://www.facebook.com/examplestudio");
        break;
      case 4:
        twitterFlag = true;     
        Application.OpenURL("https://twitter.com/examplestudio");
        break;
      case 5:
        kakaoStoryFlag = true ;      
        Application.OpenURL("https://story.kakao.com/ch/examplestudio");
        break;
      }
    }
  }
  
  private void CheckSendTwitter()
  {
    // Once the share reward is recorded, the button does nothing.
    if(! MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(TWITTER_REWARD_PREF))
    {
      TwitterSend();
    }
    
  }

	private void TwitterSend()
	{
		if(!IsTwitterAuntifivated) 
		{
			SA_Singleton<SPTwitter>.Instance.AuthenticateUser();
		}else 
		{
			SA_Singleton<SPTwitter>.Instance.Post(Localization.Get("TWEETER_MENT"));
		}

	}

  
  public void checkBtn()
	{
		for(var i = 0 ; i < items.Length ; i++)
		{
			// Item i is tied to the pref GOLD_EVENT_(i+1), the same key DelayGive writes for its
			// keyNo. The items therefore have to be ordered by join number.
			string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat(
				"{0}_{1}"
				, MonoSingleton<PlayerPrefsManager>.Instance.GOLD_EVENT
				, (i+1) ).ToString();
			
			if(MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(key))
			{
				string joinStr = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("join_{0}" , ( i + 1 ) ).ToString();
				// Each item needs children named join_(i+1) and success.
				items[i].transform.FindChild(joinStr).gameObject.SetActive(false);
				items[i].transform.FindChild("success").gameObject.SetActive(true);
			}		
		}
	}
	
	private IEnumerator DelayGive(int keyNo)
	{
		// Waits 0.2 seconds after resume before granting the gold. The amount is
		// TWITTER_REWARD_GOLD, which is 300, for every follow button.
		yield return new WaitForSeconds( 0.2f );
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsGold( TWITTER_REWARD_GOLD );
		MonoSingleton<StartMain>.Instance.titleView.viewGoldUI();
		
		string eventKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat( "{0}_{1}" , MonoSingleton<PlayerPrefsManager>.Instance.GOLD_EVENT , keyNo).ToString();
		
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean( eventKey , true );
		
		checkBtn();
		
		BecomeAdPlugin.Instance.showToast("ゴールド 300を受け取りました.");
	}
}
