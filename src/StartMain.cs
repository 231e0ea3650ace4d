/*
 * Scene-wide controller that sets sleep, frame rate and scene manager hooks at startup, then
 * fetches the server time and keeps it ticking once a second. It reacts to ad plugin events: once
 * ads are ready it pushes the splash scene, and a finished video ad either pays gold or raises a
 * step flag. On each scene change it picks the banner type and the title bar layout, then fades
 * the bar in. It also spends gold and plays music and effects whose clips are loaded on demand
 * from asset bundles, found by name fragments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StartMain : MonoSingleton<StartMain>
{
    public Popup popup;
    public GameObject gObjBlack;
    public TitleView titleView;
    public Camera mMainCamera;
    public GameObject gObjClickParticle;
    public GoldEvent_Event mGoldEventEvent;
	/// <summary>
	/// Kinds of stats SendIgworkStats can forward; each value maps to one send call.
	/// </summary>
	public enum IGWORK_STATS_TYPE
	{
		RETENTION,
		FIRST_TIME_EXPERIENCE,
	}

    #region ADVERTISE

    /// <summary>
    /// Maps a bundle name such as background or sound to its loaded AssetBundle;
    /// findAssetBundleObject reads it with the same key it uses on the name table.
    /// </summary>
    public Hashtable mAssetBundleTable = new Hashtable();
    /// <summary>
    /// Maps the same bundle names to an object array of asset names, which findAssetBundleObject
    /// searches by substring.
    /// </summary>
    public Hashtable mAssetBundleNameTable = new Hashtable();
    /// <summary>
    /// Name of the last track asked for, kept even while music is muted so a sound-option restart
    /// can replay it.
    /// </summary>
    public string mBgmName = string.Empty;
    /// <summary>
    /// Last effect started by playEffect; the next playEffect stops it first, so only one such
    /// effect runs at a time.
    /// </summary>
    public string mEffectName = string.Empty;
	public static System.Random random=new System.Random();

	/// <summary>
	/// Server clock as text in yyyy-MM-dd HH:mm:ss form once a reply has arrived; empty until then.
	/// </summary>
	public static string serverTime = string.Empty;
	/// <summary>
	/// Static so a second instance or a scene reload does not start another fetch; cleared on pause
	/// so that resuming fetches a fresh time.
	/// </summary>
	public static bool serverTimeFlag = false;
	public string ASSET_DOWN_URL = string.Empty;

    public static bool mIsDateMarble = false;
    public static string USER_NAME = string.Empty;

    void Awake()
    {
        ASSET_DOWN_URL = "http://assets.example/bundles/Android/";

		// Only an Awake that finds the flag clear starts a fetch; the reply is handled in
		// bindServerTime.
		if (!serverTimeFlag) 
		{
			serverTimeFlag = true; 
			StartCoroutine (MonoSingleton<WWWNetwork>.Instance.getServerTime (bindServerTime));
		}
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Unity ignores targetFrameRate while vSyncCount is non-zero, so vsync is turned off first
        // for the 40 fps cap to apply.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 40;

        // Cached in a static so other code can read the saved player name without a prefs lookup.
        USER_NAME = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsString(MonoSingleton<PlayerPrefsManager>.Instance.USER_NAME);

        // The scene manager's fade, exit and change hooks must be wired before any scene change,
        // which is why this runs in Awake, ahead of the ad init in Start.
        sceneManagerInit();
        SPTwitter.Instance.Init();

    }

    void Update()
    {

        // Taps are ignored while a scene is loading.
        if (MonoSingleton<SceneManager>.Instance.mIsLoading) return;

        if (Input.GetMouseButtonUp(0))
        {
            // Converts the release point to world space; the particle is instantiated without a
            // parent, so setting its localPosition places it at that world point.
            Vector3 clickPos = mMainCamera.ScreenToWorldPoint(Input.mousePosition);
            GameObject clickEffect = Instantiate(gObjClickParticle) as GameObject;
            clickEffect.transform.localPosition = clickPos;
        }

	}

    #region BECOMEAD

    public void initAdCompleteCallBack()
    {
       
        // Shows the main-menu banner when the last scene was the intro main scene and the in-game
        // banner otherwise, the same choice sceneChanged makes.
        if ("scene_intro_main".Equals(MonoSingleton<SceneManager>.Instance.lastSceneName()))
        {
            BecomeAdPlugin.Instance.showBannerMain(BC21ADLib.IsClosedADFront, BC21ADLib.IsActiveADMid);
        }
        else
        {
            BecomeAdPlugin.Instance.showBannerInGame(BC21ADLib.IsClosedADFront, BC21ADLib.IsActiveADMid);
        }
    }

    #endregion

    #region SCENE_MANAGER
    private void sceneManagerInit()
    {
        // The scene manager calls back into these methods, so fades, exit and scene-change
        // handling all run on this object.
        MonoSingleton<SceneManager>.Instance.onFadeIn = new SceneManager.OnFadeInOut(fadeIn);
        MonoSingleton<SceneManager>.Instance.onFadeOut = new SceneManager.OnFadeInOut(fadeOut);
        MonoSingleton<SceneManager>.Instance.onExit = new SceneManager.OnNotification(exit);
        MonoSingleton<SceneManager>.Instance.onSceneChanged = new SceneManager.OnSceneChanged(sceneChanged);
    }
    #endregion

	// Use this for initialization
	void Start()
    {

        // OnEnable runs before Start in Unity, so initAdComplete is already subscribed by the time
        // this init reports back.
        BecomeAdPlugin.Instance.initAd("BECOME_AD_APP_KEY", "ADMOB_AD_UNIT_ID", BecomeAdPlugin.DOMAIN_JALTEVIO);
        IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.showPopUp("notice_event");
    }
    void OnEnable()
    {
        
        // Handlers are added here and removed in OnDisable, so a disabled or destroyed instance
        // receives no plugin events.
        BecomeAdPlugin.InitAdComplete += initAdComplete;
        BecomeAdPlugin.EventSucceed_Twitter += EventSucceed_Twitter;
        BecomeVideoAds.Instance.BecomeVideoAdsFinished += Event_VideoAdFinished;
    }

    void OnDisable()
    {
        BecomeAdPlugin.InitAdComplete -= initAdComplete;
        BecomeAdPlugin.EventSucceed_Twitter -= EventSucceed_Twitter;
        BecomeVideoAds.Instance.BecomeVideoAdsFinished -= Event_VideoAdFinished;
    }

    void initAdComplete(bool flag)
    {
        // Sets up the banner library for a 720x1280 portrait layout before pushing the splash
        // scene; this runs whatever the flag's value is.
        BC21ADLib.Init(BC21ADLib.Domain._JALTEVIO, BC21ADLib.Orientation.portrait, new Vector2(720, 1280));
        MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_PUSH, "scene_splash");
    }

    void EventSucceed_FaceBook(string response)
    {
        Debug.LogError("[B21Plugin] 페이스북 보상");
    }

    void EventSucceed_Twitter(string response)
    {
        Debug.LogError("[B21Plugin] 트위터 보상");
    }

    void Event_VideoAdFinished()
    {
        Debug.LogError("[B21Plugin] 동영상광고 보상");

        //동영상 광고 연속성 정보
        if (BecomeVideoAds.Instance.isMultiAd)
        {
            // Read, increment and write back, so each finished ad in a multi-ad run adds one to
            // VIDEO_AD_COUNT.
            int videoAdCount = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.VIDEO_AD_COUNT);
            videoAdCount++;
           
            MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.VIDEO_AD_COUNT, videoAdCount);
        }
        //다음 광고체크 시간셋팅 공통
		// Without a server time (the fetch failed) no next check time is stored, but the reward
		// below is still paid.
		DateTime currentTime;
		bool serverTimeKnown = DateTime.TryParse(StartMain.serverTime, out currentTime);
		DateTime addTime = currentTime.AddDays(1);
		// Formatting only the date and parsing it back drops the time of day, so a server time of
		// 15:30:00 gives midnight of the next day as the next check time.
		DateTime tommorowTime = DateTime.Parse (addTime.ToString ("yyyy-MM-dd"));
        if (serverTimeKnown)
            MonoSingleton<PlayerPrefsManager>.Instance.setPrefsString(MonoSingleton<PlayerPrefsManager>.Instance.VIDEO_AD_KEY, tommorowTime.ToString("yyyy-MM-dd HH:mm:ss"));
        
        //즉시 동영광고
        if (!BecomeVideoAds.Instance.isMultiAd)
        {
            //광고 즉시 보상
            string message = string.Format(Localization.Get("COMMON_GET-GOLD"), 200);
            // Fills 200 into the localized message's format slot and shows it, then adds the gold
            // and refreshes the label.
            MonoSingleton<Popup>.Instance.OpenPopUP("Notice", message, null, null, false);
            MonoSingleton<PlayerPrefsManager>.Instance.setPrefsGold(200);
            //골료 뷰
            StartMain.Instance.titleView.viewGoldUI();
        }
        else
        {
            
            // Multi-ad runs add no gold on this path; they only set this static flag.
            DateMarble_Event.mNextPrevFlag = true;
        }
    }

    void eventReward(int type)
    {

        // Builds the key from the GOLD_EVENT prefix, an underscore and the type, so type 2 gives
        // that prefix followed by _2; the reward is 300 gold once per type, and once the key is
        // true later calls do nothing.
        string eventKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}", MonoSingleton<PlayerPrefsManager>.Instance.GOLD_EVENT, type).ToString();

        if (!MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(eventKey))
        {
            int eventGoldValue = 300;
            MonoSingleton<PlayerPrefsManager>.Instance.setPrefsGold(eventGoldValue);
            titleView.viewGoldUI();
            MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(eventKey, true);
            mGoldEventEvent.checkBtn();
            string message = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("ゴールド {0}を受け取りました.", eventGoldValue).ToString(); 
            BecomeAdPlugin.Instance.showToast(message);
        }
    }

    void exit()
    {
        BC21ADLib.ReqADEnd();       //뱅프로 지면광고 하기 위한 로그 입니.
    }

    void sceneChanged(string newSceneName)
    {
        // Loading and intro scenes hide the banner and switch the title bar off at once with no
        // fade; every other scene gets a banner and a title bar fade-in.
        if ("scene_intro".Equals(newSceneName) || "scene_load_asset".Equals(newSceneName))
        {
			BecomeAdPlugin.Instance.hideBanner();
            titleView.gameObject.SetActive(false);
        }
        else
        {
			if ("scene_intro_main".Equals(newSceneName))
            {
                BecomeAdPlugin.Instance.showBannerMain(BC21ADLib.IsClosedADFront, BC21ADLib.IsActiveADMid);
            }
            else
            {
                BecomeAdPlugin.Instance.showBannerInGame(BC21ADLib.IsClosedADFront, BC21ADLib.IsActiveADMid);
            }

            if ("scene_intro_main".Equals(newSceneName))
            {
                // Intro main shows only the event and option buttons.
                titleView.setViewObject(false, false, false, true, true);
            }
            else if ("scene_home".Equals(newSceneName) || "scene_episode".Equals(newSceneName)
            || "scene_date_marble".Equals(newSceneName))
            {
                // Back, free and gold are shown; because freeFlag is true, setViewObject hides the
                // option button whatever the last argument says and moves gold to x 230.
                titleView.setViewObject(true, true, true, false, true);
            }
            else if ("scene_everyday".Equals(newSceneName) || "scene_album".Equals(newSceneName)
                || "scene_episode_select".Equals(newSceneName)
                 || "scene_prologue".Equals(newSceneName) || "scene_ending_select".Equals(newSceneName))
            {
                // Only the back button; with freeFlag false, option follows its false argument.
                titleView.setViewObject(true, false, false, false, false);
            }

            // Scenes in none of these lists keep the layout the previous scene set, but the bar
            // still fades in.
            StartCoroutine(titleBarOnOff(true));
        }
    }

    public void onClickBackBtn()
    {
        // Ignored while loading; otherwise it only raises both back flags on the scene manager,
        // and nothing navigates here.
        if (MonoSingleton<SceneManager>.Instance.mIsLoading) return;

        MonoSingleton<SceneManager>.Instance.mAlbumBackPressed = true;
        MonoSingleton<SceneManager>.Instance.mBackPressed = true;
    }

    void OnApplicationPause(bool pause)
    {
		// Pausing clears the flag and stops the one-second clock, so serverTime stays frozen in
		// the background and resuming starts a new fetch instead of keeping the stale value.
		if(pause)
		{
			
			serverTimeFlag = false;
			CancelInvoke("serverTimeClock");
		}
		else
		{
			if(!serverTimeFlag)
			{
				
				serverTimeFlag = true;
				StartCoroutine (MonoSingleton<WWWNetwork>.Instance.getServerTime (bindServerTime));
			}
		}
    }

    /// <summary>
    /// Has the popup callback shape (bool, object) and quits only when the player confirmed.
    /// </summary>
    public void gameEnd(bool bOK, object caller)
    {
        if (bOK)
        {
	
		    Application.Quit();


        }
    }

    public IEnumerator titleBarOnOff(bool onOffFlag)
    {
        // Fades the title bar in or out over 0.5 seconds and waits for it; the active state set
        // afterwards matches where the fade ends.
        if (onOffFlag)
        {
            yield return StartCoroutine(fadeIn(titleView.gameObject, 0.5f));
            titleView.gameObject.SetActive(true);
        }
        else
        {
            yield return StartCoroutine(fadeOut(titleView.gameObject, 0.5f));
            titleView.gameObject.SetActive(false);
        }
    }

    public bool UseGold(int itemPrice)
    {
        // With 150 gold a price of 200 fails, returns false and offers the gold shop popup; with
        // 200 gold it succeeds and leaves 0.
        if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsGold() < itemPrice)
        {
            string message = Localization.Get("COMMON_NOT-ENOUGH-GOLD");
            MonoSingleton<Popup>.Instance.OpenPopUP("Notice", message, new Popup.CALLBACK(openBuyGoldPopup), null, false);

            return false;
        }
        // Rewards call setPrefsGold with positive amounts, so the price is passed negated here to
        // spend it.
        MonoSingleton<PlayerPrefsManager>.Instance.setPrefsGold(-itemPrice);
        titleView.viewGoldUI();
        return true;
    }

    public IEnumerator fadeIn(GameObject obj = null, float duration = 0.5f)
    {
        GameObject tempObj = null;
        // A null object means the full-screen black overlay; the object is activated before the
        // tween so the alpha rise is visible, and the wait lets callers yield until the fade is
        // done.
        if (obj != null)
        {
            tempObj = obj;
        }
        else
        {
            tempObj = gObjBlack;
        }

        tempObj.SetActive(true);
        TweenAlpha.Begin(tempObj, duration, 1f);
        yield return new WaitForSeconds(duration);
    }

    public IEnumerator fadeOut(GameObject obj = null, float duration = 0.5f)
    {
        GameObject tempObj = null;
        if (obj != null)
        {
            tempObj = obj;
        }
        else
        {
            tempObj = gObjBlack;
        }

        // Deactivation waits until alpha has reached zero, otherwise the object would vanish
        // before it faded.
        TweenAlpha.Begin(tempObj, duration, 0f);
        yield return new WaitForSeconds(duration);
        tempObj.SetActive(false);
    }

	public void bindServerTime(string packet)  
	{
		
		// Parses the JSON reply, stores msgcode and msg on WWWNetwork, and copies servertime from
		// the first Item entry only when msgcode is 10000.
		JSONObject rootObj = new JSONObject(packet);
		if(rootObj == null)
		{
			Debug.LogError("Failed Result:" + packet);
			return;
		}
		
		JSONObject itemArray = rootObj ["Item"] [0];
		
		
		MonoSingleton<WWWNetwork>.Instance.MsgCode = int.Parse(MonoSingleton<WWWNetwork>.Instance.GetJsonField(rootObj, "msgcode"));
		MonoSingleton<WWWNetwork>.Instance.Msg= MonoSingleton<WWWNetwork>.Instance.GetJsonField(rootObj, "msg");
		
		// Any other code leaves serverTime and any running clock unchanged.
		if (MonoSingleton<WWWNetwork>.Instance.MsgCode != 10000)
			return;
		string strTime = itemArray["servertime"].str;
		serverTime = strTime;
		// Starts a one-second clock that keeps serverTime current between fetches; a clock from an
		// earlier reply is stopped first.
		CancelInvoke("serverTimeClock");
		InvokeRepeating("serverTimeClock", 0, 1);
	}
	
	public void serverTimeClock()
	{
		// Called each second by InvokeRepeating; it parses, adds one second and writes back in the
		// same format, so 23:59:59 rolls over to 00:00:00 of the next day.
		DateTime serverTimeVer = DateTime.Parse (serverTime).AddSeconds (1);
		serverTime = serverTimeVer.ToString ("yyyy-MM-dd HH:mm:ss");
	}

    private void openBuyGoldPopup(bool bOK, object caller)
    {
        // Runs for either button of the not-enough-gold popup; it sets BuyGold_Event.mGoldFailFlag
        // before opening the shop.
        BuyGold_Event.mGoldFailFlag = true;
        MonoSingleton<Popup>.Instance.OpenPopUP("BuyGold", null, null, null, false);
    }

    public void goldFailOpenOfferwall(bool bOK, object caller)
    {
    }

    public void playBgm(string bgmName, bool soundOptionFlag = false)
    {
        // With soundOptionFlag it ignores bgmName and the mute pref and restarts mBgmName;
        // otherwise it acts only when the name changes, so asking again for the current track does
        // nothing.
        if (soundOptionFlag)
        {
            AudioController.StopMusic();
            setAudioClip("Bgm", mBgmName);
            AudioController.PlayMusic(mBgmName);
            return;
        }

        if (!mBgmName.Equals(bgmName))
        {
            // The name is recorded even when music is muted, so a later restart plays the right
            // track. A true BGM_MUTE pref means muted.
            mBgmName = bgmName;

            if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.BGM_MUTE))
            {
                return;
            }
            AudioController.StopMusic();
            setAudioClip("Bgm", bgmName);
            AudioController.PlayMusic(bgmName);
        }
    }
    public void playSingleffect(string effectName)
    {
        // Plays an effect without touching mEffectName, so it neither stops playEffect's sound nor
        // is stopped by it.
        if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.EFFECT_MUTE))
        {
            return;
        }

        setAudioClip("Effect", effectName);
        AudioController.Play(effectName);
    }
    public void playEffect(string effectName, bool dateFlag = false, float startTime = 0f, float endTime = 0f)
    {

        // dateFlag, startTime and endTime are not read in this method.
        if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.EFFECT_MUTE))
        {
            return;
        }

        // Stops the effect from the previous call before recording the new one.
        if (!string.Empty.Equals(mEffectName))
        {
            AudioController.Stop(mEffectName);
        }
        mEffectName = effectName;

        setAudioClip("Effect", effectName);
        AudioController.Play(effectName);
    }

    /// <summary>
    /// 오디오 클립을 넣어 주는 곳
    /// </summary>
    /// <param name="categoryName"></param>
    /// <param name="audioClipName"></param>
    public void setAudioClip(string categoryName, string audioClipName)
    {
        // Clips come from the sound asset bundle; when none matches, nothing is added and the
        // category stays as it was.
        AudioClip audioClip = findAudioClip(audioClipName);

        if (audioClip != null)
        {
            AudioCategory category = AudioController.GetCategory(categoryName);

            // A category with no items yet takes the clip directly; otherwise it is added only
            // when no item has that name, so repeat calls make no duplicate entries.
            if (category.AudioItems == null)
            {
                addAudioClip(audioClip, category);
            }
            else if (!findSoundName(category, audioClipName))
            {
                addAudioClip(audioClip, category);
            }
        }


    }
    /// <summary>
    /// 이미 추가된 노래인가 체크해 줌
    /// </summary>
    /// <param name="category"></param>
    /// <param name="audioClipName"></param>
    /// <returns></returns>
    bool findSoundName(AudioCategory category, string audioClipName)
    {
        // Linear, case-sensitive name comparison over the category's items.
        for (int i = 0; i < category.AudioItems.Length; i++)
        {
            if (category.AudioItems[i].Name.Equals(audioClipName))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 찾아낸 AudioClip를 AudioCategory에 추가해 줌
    /// </summary>
    /// <param name="audioClip"></param>
    /// <param name="category"></param>
    void addAudioClip(AudioClip audioClip, AudioCategory category)
    {
        AudioItem item = new AudioItem();

        item.Name = audioClip.name;
        // Only the Bgm category loops, so music repeats while effects play once.
        if ("Bgm".Equals(category.Name))
        {
            item.Loop = AudioItem.LoopMode.LoopSubitem;
        }
        // Each item gets a single sub-item that wraps the clip.
        item.subItems = new AudioSubItem[1];
        AudioSubItem subItem = new AudioSubItem();
        subItem.Clip = audioClip;
        item.subItems[0] = subItem;

        AudioController.AddToCategory(category, item);
    }
    public void endPlayEffect()
    {
        // Stops every sound, music included, not just effects.
        AudioController.StopAll();
    }

	public void SendIgworkStats(IGWORK_STATS_TYPE stateType, string sendDataString)
	{
		// Forwards the string to the stats call that matches the type; any other value sends
		// nothing.
		switch(stateType)
		{
		case IGWORK_STATS_TYPE.RETENTION:
			FenrivikOfferwall.Instance.sendRetention(sendDataString);
			break;			
		case IGWORK_STATS_TYPE.FIRST_TIME_EXPERIENCE:
			FenrivikOfferwall.Instance.sendFirstTimeExperience(sendDataString);
			break;
		}
	}

    //INAZUMA CG  찾기 
    /// <summary>
    /// objName : cg 찾고 싶은 뒷부분 주소
    /// type : Cg type
    /// </summary>
    public System.Object findAssetBundleObject(string objName, int type)
    {
        // The type code picks the bundle, a required name fragment and the asset type: 0
        // background, 1 everyday, 2 illust and 3 minicut as sprites, 4 sound as an audio clip; any
        // other type leaves bundleName empty and assetType null.
        object obj = null;
        string bundleName = string.Empty;
        string contain = string.Empty;
        Type assetType = null;

        switch(type)
        {
                
            case 0:
                bundleName = "background";
                contain = "bg_";
                assetType = typeof(Sprite);
                break;
            case 1:
                bundleName = "everyday";
                contain = "cut_";
                assetType = typeof(Sprite);
                break;
            case 2:
                bundleName = "illust";
                contain = "illust_";
                assetType = typeof(Sprite);
                break;
            case 3:
                bundleName = "minicut";
                contain = "minicut_";
                assetType = typeof(Sprite);
                break;
            case 4:
                bundleName = "sound";
                contain = "mp3";
                assetType = typeof(AudioClip);
                break;
        }

        //bundle 리스트 검색.
		object[] bundleList = mAssetBundleNameTable[bundleName] as object[];
		string selectAssetbundle = null;
		if(bundleList != null)
        {
			for (int i = 0; i < bundleList.Length; i++)
			{
				// The first name containing both the fragment and objName wins; both are substring
				// tests, so an objName of 01 also matches a name holding 010.
				if ( bundleList[i].ToString().Contains(contain) && bundleList[i].ToString().Contains(objName))
				{
					selectAssetbundle = bundleList[i].ToString();
					break;
				}
			}
        }

        // No match, or no name list for that bundle, returns null, and the wrappers below pass
        // that null on through their as casts.
        if (selectAssetbundle != null)
        {
            AssetBundle asset = mAssetBundleTable[bundleName] as AssetBundle;
            // Loads the full matched name from the bundle stored under the same key as the name
            // list.
            obj = asset.LoadAsset(selectAssetbundle, assetType);
        }
        return obj;
    }

    public Sprite findBackground(string spriteName)
    {
        // Each wrapper fixes the type code; a result of another type also comes back as null
        // through the as cast.
        return findAssetBundleObject(spriteName, 0) as Sprite;
    }

    public Sprite findEveryDay(string spriteName)
    {
        return findAssetBundleObject(spriteName, 1) as Sprite;
    }

    public Sprite findIllustSprite(string spriteName)
    {
        return findAssetBundleObject(spriteName, 2) as Sprite;
    }

    public Sprite findMinicut(string spriteName)
    {
        return findAssetBundleObject(spriteName, 3) as Sprite;
    }

    public AudioClip findAudioClip(string audioName)
    {
        return findAssetBundleObject(audioName, 4) as AudioClip;
    }
    #endregion
}
