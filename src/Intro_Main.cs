/*
 * Runs the main title scene. Awake seeds first-play prefs. Start plays music, stores the
 * asset-version check result in the static mCheckAssetBundle, resets the video-ad count once its
 * stored time has passed, and requests ads. Button clicks go through checkNextScene, which either
 * pushes the asset-loading scene or downloads bundles itself before pushing the chosen scene. Date
 * checks compare prefs strings against StartMain.serverTime, both read with DateTime.Parse. When
 * m_IsUseTestButton is set, OnGUI draws debug buttons that advance the episode, add gold or show a
 * video ad.
 */
using UnityEngine;
using System.Collections;
using System;

public class Intro_Main : Scene
{
    /// <summary>
    /// Static, so the result from Start stays readable by checkNextScene; true routes every click
    /// to "scene_load_asset" instead of downloading here.
    /// </summary>
    public static bool mCheckAssetBundle = false;
	public bool m_IsUseTestButton = false;

	void OnGUI()
	{
		if (m_IsUseTestButton == true) 
		{
			GUILayout.BeginArea(new Rect(0, 50, 400, 1280));
			if (GUILayout.Button("다음 에피소드", GUILayout.Width(100), GUILayout.Height(100))) 
			{
				int episodeNo = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_NO);
				episodeNo = episodeNo + 1;

				// Caps the episode at 11: a stored 10 becomes 11, and a stored 11 becomes 12 and
				// is clamped back to 11.
				if (episodeNo >= 11)
				{
					episodeNo = 11;
				}

				MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt (MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_NO, episodeNo);
			}

			if (GUILayout.Button("골드 +10000", GUILayout.Width(100), GUILayout.Height(100))) 
			{	
				MonoSingleton<PlayerPrefsManager>.Instance.setPrefsGold (10000);
				// The gold change is saved first, then the title view is refreshed so it shows the
				// new total.
				MonoSingleton<StartMain>.Instance.titleView.viewGoldUI ();
			}

			if (GUILayout.Button("비디오 광고", GUILayout.Width(100), GUILayout.Height(100))) 
			{
                BecomeVideoAds.Instance.showUnityAd(false);
			}
			GUILayout.EndArea ();
		}
	}

    void Start () 
	{
        MonoSingleton<StartMain>.Instance.playBgm ("00_main", false);
		mCheckAssetBundle = AssetBundleManager.checkAssetVersion();

		checkVideoAdCount ();

        // Front and icon ads are requested only after a successful plugin init, but the banner
        // call runs either way with the current front-closed and mid-active flags.
        if (BecomeAdPlugin.Instance.isInitSuccess)
        {
            BC21ADLib.ReqADFront(MonoSingleton<StartMain>.Instance.initAdCompleteCallBack);
            BC21ADLib.ReqADIcon(true);
        }
        BecomeAdPlugin.Instance.showBannerMain(BC21ADLib.IsClosedADFront, BC21ADLib.IsActiveADMid);
	}

	void Awake()
	{
		// Runs once per install: FIRST_PLAY stays false until set here, and the marker position
		// and ending start are initialised to -1 at the same time.
		if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.FIRST_PLAY) == false) 
		{
            MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.FIRST_PLAY, true);
            MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.DATE_MARBLE_MARKER_POSITION, -1);
            MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.ENDING_EPISODE_START, -1);
		}
	}

    public override void OnClick(GameObject gui)
    {
        // Dispatches on the clicked object's name; any other name does nothing.
        if ("everyday".Equals(gui.name))
        {
			StartCoroutine (checkNextScene ("scene_everyday") );
        }
        else if ("gotoSchool".Equals(gui.name))
        {
			int episodeNo = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt (MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_NO);

			string next_SceneName = string.Empty;

			// An episode of 0 or less (nothing saved yet) starts the prologue; any progress goes
			// straight to home.
			if (episodeNo > 0) 
			{
				next_SceneName = "scene_home";
			} 
			else 
			{
				next_SceneName = "scene_prologue";
			}
            
			StartCoroutine (checkNextScene (next_SceneName) );
        }
		else if ("album".Equals(gui.name))
		{
			StartCoroutine (checkNextScene ("scene_album") );
		}
    }

	IEnumerator checkNextScene(string sceneName)
	{
		BC21ADLib.HideADIcon();

		// The true branch leaves downloading to "scene_load_asset". Otherwise this coroutine waits
		// for every bundle, with nextSceneFlag false so LoadAssetBundle does not replace the scene
		// itself. It then clears mIsLoading, which DownloadAB set, and pushes the requested scene.
		if (mCheckAssetBundle == true) 
		{
			MonoSingleton<SceneManager>.Instance.action (SceneManager.ACTION.ACTION_PUSH, "scene_load_asset", null, 0.5f);
		} 
		else 
		{
			yield return StartCoroutine (MonoSingleton<LoadAssetBundle>.Instance.StartDownLoad (false));
			MonoSingleton<SceneManager>.Instance.mIsLoading = false;
			MonoSingleton<SceneManager>.Instance.action (SceneManager.ACTION.ACTION_PUSH, sceneName, null, 0.5f);
		}
	}

	private void checkAttend()
	{
		// An empty stored value means no attendance has been claimed yet, so the popup opens at
		// once.
		string prefsKeyValue = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsString (MonoSingleton<PlayerPrefsManager>.Instance.ATTEND_KEY);

		// 1일 출석체크 저장값이 없을경우
		if (string.Empty.Equals(prefsKeyValue))
		{
			MonoSingleton<Popup>.Instance.OpenPopUP ("Attend", null, attendReward, null, false);
		} 
		// 1일 출석체크 저장값이 있을경우
		else
		{
			// 서버 시간
			DateTime serverDate = DateTime.Parse (StartMain.serverTime);
			// 기존 내부 저장 시간
			DateTime attendDate = DateTime.Parse (prefsKeyValue);

			// 기존 내부 저장 시간이 현재 시간보다 작을경우
			if ((attendDate - serverDate).TotalSeconds < 0)
			{
				// 1일 출석체크 팝업 생성
				MonoSingleton<Popup>.Instance.OpenPopUP ("Attend", null, attendReward, null, false);
			}
		}
	}

	private void attendReward(bool bOK, System.Object caller)
	{
		// 골드 300개 지급
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsGold (300);

		// 다음 출석 체크가 가능한 시간 등록
		DateTime serverDate = DateTime.Parse (StartMain.serverTime);
		// Formatting to "yyyy-MM-dd" and parsing back drops the time of day. A claim at 15:30
		// therefore allows the next claim from 00:00:00 of the following day, not from 15:30.
		DateTime nextAttendDateTime = serverDate.AddDays (1);
		DateTime prefsSaveDateTime = DateTime.Parse (nextAttendDateTime.ToString ("yyyy-MM-dd"));
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsString (MonoSingleton<PlayerPrefsManager>.Instance.ATTEND_KEY, prefsSaveDateTime.ToString ("yyyy-MM-dd HH:mm:ss"));
	}

	// 현재 시간보다 광고재생시간이 낮을경우 광고재생횟수 초기화
	private void checkVideoAdCount()
	{
		// 기존 저장값 가져옴
		string serverTime = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsString(MonoSingleton<PlayerPrefsManager>.Instance.VIDEO_AD_KEY);

		// With no stored value the count is left as it is.
		if (string.Empty.Equals(serverTime) == false)
		{
			DateTime curDate = DateTime.Parse(StartMain.serverTime);
			DateTime localDate = DateTime.Parse(serverTime);

			// Resets the count only when the stored time is earlier than the current server time.
			if ((localDate - curDate).TotalSeconds < 0) 
			{
				MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt (MonoSingleton<PlayerPrefsManager>.Instance.VIDEO_AD_COUNT, 0);
			}
		}
	}
}
