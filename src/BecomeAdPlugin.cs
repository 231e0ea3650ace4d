/*
 * Wraps a Java ad library, reached through AndroidJavaObject, to drive a banner, answer ad-data
 * queries and share screenshots, passing results back through static events. initAd starts a
 * coroutine that calls connectServer up to three times; each call starts the library and polls its
 * status once a second for up to five seconds. After that loop and a further three-second wait,
 * InitAdComplete reports whether isInitSuccess was set. Until it is set, most public calls skip
 * Java and return fixed fallback values. A PlayerPrefs flag set by setAdFree blocks banner display
 * across sessions, and iOS Twitter results arrive through IOSSocialManager, subscribed in Start
 * and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System;

using ISN;
using System.Collections.Generic;


public class BecomeAdPlugin : MonoBehaviour {	
	public static string DOMAIN_7DAY							= "A00001";
	public static string DOMAIN_21G								= "A00002";
	public static string DOMAIN_QUIZ							= "A00003";
	public static string DOMAIN_JALTEVIO						= "A00004";
	private static string BecomeAd_Free = "BecomeAd_Free";

	public bool isInitSuccess = false;	
	int retry = 0;

	public UILabel TestLabel;
	private static BecomeAdPlugin _instance;
	public static event System.Action<bool> InitAdComplete;
	public static event System.Action<string> EventSucceed_KakaoStoryScreenShot;
	public static event System.Action<string> EventSucceed_Twitter;
	
	private static AndroidJavaObject _android;
	
	
	// {================================================================================ Android ================================================================================ }
	public static BecomeAdPlugin Instance {
		get {
			if (_instance == null)
			{
				_instance = (BecomeAdPlugin)FindObjectOfType(typeof(BecomeAdPlugin));
				if (_instance == null)
				{
					string smName = typeof(BecomeAdPlugin).ToString();
					GameObject smObj = GameObject.Find(smName);
					if (smObj == null) {smObj = new GameObject(); smObj.name = smName;}
					
					_instance = smObj.AddComponent<BecomeAdPlugin>();
				}
			}
			return _instance;			
		}
	}
	
	/// <summary>
	/// Created on first access and only on Android, so on other platforms this stays null.
	/// connectServer checks for null and gives up, which leaves isInitSuccess false.
	/// </summary>
	public static AndroidJavaObject Android {
		get {
			if (Application.platform == RuntimePlatform.Android && _android == null) {
				_android = new AndroidJavaObject("com.become.library.BecomeAdLibrary");
			}
			return _android;
		}
	}

	public ZuckBanner banner;
	
	/// <summary>
	/// Resetting retry to 3 gives each call three attempts; the coroutine reads this shared field,
	/// not a copy.
	/// </summary>
	public void initAd(string keyCauly, string keyAdmob, string domain)
	{
		retry = 3;
		StartCoroutine(initAdForCorutine(keyCauly, keyAdmob, domain));
	}
	
	public void endLibrary() {
		if( Android != null) {
			Android.Call("endLibrary");
		}
	}
	
	/// <summary>
	/// Worked case: if every attempt times out, this takes about 3 × (5 s poll + 1 s pause) plus
	/// the final 3 s, about 21 s, before InitAdComplete(false) fires.
	/// </summary>
	IEnumerator initAdForCorutine(string keyCauly, string keyAdmob, string domain) {
		
		while( retry > 0 ) {		
			yield return StartCoroutine(connectServer(domain));						
			--retry;						
			if( isInitSuccess ) break;
			yield return new WaitForSeconds(1);								
		}
		yield return new WaitForSeconds(3);
		if (InitAdComplete != null)
		{
			InitAdComplete(isInitSuccess);
		}
		
	}
	
	/// <summary>
	/// Status 1 sets success and the loop stops at its condition. Status 2 stops at once as a
	/// failure. Any other value keeps polling until timeOut falls from 5 to 0, which allows five
	/// polls. TestLabel must be assigned, because each poll writes the status to it.
	/// </summary>
	public IEnumerator connectServer(string domain) {
		if( Android == null ) {
			isInitSuccess = false;
			yield break;
		}
				
		Android.Call("startLibrary", domain);
		
		float timeOut = 5;
		do {
			yield return new WaitForSeconds(1);
			timeOut -= 1;

			int process = 0;
			process = Android.Call<int>("getInitLibrary");
			TestLabel.text = process.ToString();		
			switch( process ) {
				case 1:
					isInitSuccess = true;
					break;
				case 2 :
					isInitSuccess = false;
					yield break;
			}		
		} while(timeOut > 0 && isInitSuccess == false );		
				
	}
	
	/// <summary>
	/// Like the getters after it, this returns a fixed fallback while init has not succeeded: an
	/// empty string here, "1" for the app version, 2 for the timers and 99 for dpToPixel.
	/// </summary>
	public string getAlertData()
	{
		if( isInitSuccess == false )
			return string.Empty;
		return Android.Call<string>("getAlertData");	
	}
	
	public string getCPMData()
	{
		if( isInitSuccess == false )
			return string.Empty;
		return Android.Call<string>("getCPMData");
	}
	
	public string getLiveCPMData()
	{
		if( isInitSuccess == false )
			return string.Empty;
		return Android.Call<string>("getLiveCPMData");
	}
	
	public string getAppVersion()
	{
		if( isInitSuccess == false )
			return "1";
		return Android.Call<string>("getAppVersion");
	}
	
	public string getAppsData()
	{

		if( isInitSuccess == false )
			return string.Empty;
		return Android.Call<string>("getAppsData");
	}
	
	public string getOfferwall() {
		if( isInitSuccess == false )
			return string.Empty;		
		return Android.Call<string>("getOfferwall");
	}
	
	public string getOfferwallVersion() {
		if( isInitSuccess == false ) {
			TestLabel.text = "getOfferWallVersion() :: InitFail !!";
			return string.Empty;		
		}
		return Android.Call<string>("getOfferwallVersion");
	}
	
	/// <summary>
	/// Reports only the init result; it makes no Java call.
	/// </summary>
	public bool isUseBecomeAd() {
		if( isInitSuccess == false ) {
			TestLabel.text = "isUseBecomeAd() :: Init Fail !!";
			return false;
		}
		return true;
	}
	
	public string getAppCode()
	{
		if( isInitSuccess == false )
			return string.Empty;
		return Android.Call<string>("getAppCode");
	}
	
	public long getCPMTimer()
	{
		if( isInitSuccess == false )
			return 2;
		return Android.Call<long>("getCPMTimer");
	}	
	
	public long getLiveCPMTimer()
	{
		if( isInitSuccess == false )
			return 2;
		return Android.Call<long>("getLiveCPMTimer");
	}
	
	public int dpToPixel( int dp = 50 )
	{
		if( isInitSuccess == false )
			return 99;
		return Android.Call<int>("dpToPixel", dp );
	}
	
	public void appInstallReady( string code, string packageName, string stType )
	{
		if( isInitSuccess == false )
			return;
		Android.Call("appInstallReady", code, packageName , stType);
	}

	/// <summary>
	/// The ad-free flag is checked first, so a stored purchase wins over everything else. The
	/// banner shows only when the front ad has closed and the mid ad is not active;
	/// showBannerInGame follows the same rule.
	/// </summary>
	public void showBannerMain(bool isClosedFrontAd, bool IsActiveADMid)
	{
		if (getAdFree()) return;
		
		if( isInitSuccess == false )
			return;				
		
		if (isClosedFrontAd == true && IsActiveADMid == false)
		{
			banner.Show();
		}

	}

	public void showBannerInGame(bool isClosedFrontAd, bool IsActiveADMid)
	{
		if (getAdFree()) return;
		
		if( isInitSuccess == false )
			return;				
		
		if (isClosedFrontAd == true && IsActiveADMid == false)
		{
			banner.Show();
		}
		
	}
	
	/// <summary>
	/// Does not check the ad-free flag, so setAdFree can use it; before init succeeds it does
	/// nothing.
	/// </summary>
	public void hideBanner() {
		
		if( isInitSuccess == false )
			return;
		
		if( banner != null )
			banner.Hide();
	}
	
	void OnApplicationPause(bool pause)
	{
		if(pause) 
		{
		}
	}
	
	/// <summary>
	/// Only the file name is passed to Java, so the Java side must find the image by name. The
	/// one-second wait gives the capture time to be written first.
	/// </summary>
	IEnumerator kakaoStoryImage()	{
		
		string filename = string.Format("screenshot_{0}.png", DateTime.Now.Ticks);

		string path = "../../../../DCIM/Camera/" + filename;

		Application.CaptureScreenshot(path);
		yield return new WaitForSeconds(1);
		Android.Call("sendKakaoStoryImage", filename);
	}
	
	public void sendKakaoStoryImage() {
		if (isInitSuccess == false)
			return;		
		StartCoroutine("kakaoStoryImage");
	}
	
	/// <summary>
	/// Raises the KakaoStory success event with an empty string as its argument.
	/// </summary>
	void kakaoStoryImageSendSucceed()
	{		
		Debug.LogError("kakao story send success!!");
		if (EventSucceed_KakaoStoryScreenShot != null)
		{
			EventSucceed_KakaoStoryScreenShot(string.Empty);
		}
	}

	public void sendTwitter(string ment)
	{
		if (isInitSuccess == false)
			return;
		Android.Call("sendTwitter", ment );
	}
	
	public void sendTwitterScreenshot(string ment)
	{
		if (isInitSuccess == false)
			return;
		StartCoroutine("sendTwitterScreenshot_Android", ment);
	}
	
	IEnumerator sendTwitterScreenshot_Android(string ment)
	{
		string filename = string.Format("screenshot_{0}.png", DateTime.Now.Ticks);

		string path = "../../../../DCIM/Camera/" + filename;

		Application.CaptureScreenshot(path);
		yield return new WaitForSeconds(1);
		Android.Call("sendTwitterImage", ment, filename );
	}
	
	/// <summary>
	/// Waiting for the end of the frame lets rendering finish before ReadPixels copies the screen.
	/// The texture is destroyed straight after TwitterPost returns.
	/// </summary>
	IEnumerator sendTwitterScreenshot_iOS(string ment) 
	{
		yield return new WaitForEndOfFrame();

		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.ARGB32, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		
		IOSSocialManager.instance.TwitterPost(ment, null, tex);
		Destroy(tex);
	}
	
	
	/// <summary>
	/// A success raises EventSucceed_Twitter; a failure shows a native iOS popup instead.
	/// </summary>
	void HandleOnTwitterPostResult (ISN_Result res) {
		if(res.IsSucceeded) {
			twitterSendSucceed();
		} else {
			IOSNativePopUpManager.showMessage("Posting example", "Post Failed :(");
		}
	}
	
	void twitterSendSucceed()
	{
		Debug.LogError("twitter send success!!");
		if (EventSucceed_Twitter != null)
		{
			EventSucceed_Twitter(string.Empty);
		}
	}
	
	
	void Start () {
		IOSSocialManager.OnTwitterPostResult += HandleOnTwitterPostResult;		
	}
	
	void OnDestroy () {
		IOSSocialManager.OnTwitterPostResult -= HandleOnTwitterPostResult;
	}
	
	
	public void showToast(string ment) {
		if( isInitSuccess == false )
			return;
		
		Android.Call("showToast", ment );
	}

	void dismissAlert()
	{
		IOSNativePopUpManager.dismissCurrentAlert();
	}

	public void setAdFree()
	{
		PlayerPrefs.SetInt(BecomeAd_Free, 1);
		hideBanner();
	}

	/// <summary>
	/// Only the stored value 1 means ad free; a missing key defaults to 0, which means ads are
	/// allowed.
	/// </summary>
	public bool getAdFree()
	{
		int adFree = PlayerPrefs.GetInt(BecomeAd_Free, 0);
		
		if (adFree == 1)
		{
			return true;
		}
		
		return false;
	}

}
