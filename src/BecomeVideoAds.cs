/*
 * Shows rewarded videos from Unity Ads or SmaAdVideoPlugin and raises BecomeVideoAdsFinished when
 * either reports a completed view. Start sets up both SDKs and subscribes to the SmaAd callbacks,
 * and OnDestroy removes those subscriptions. The isMultiAd flag, set by each show call, stops the
 * failure popup when SmaAd has no video.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class BecomeVideoAds : MonoBehaviour {
	
	private static BecomeVideoAds _instance;


	private string UnityAdKey								= "YOUR_UNITY_ADS_GAME_ID";
	private string ZoneID									= "YOUR_SMAAD_ZONE_ID";

	public bool isMultiAd									= false;

	
	public event System.Action BecomeVideoAdsFinished;
	
	/// <summary>
	/// Only searches the scene; returns null if no component exists, and never creates one.
	/// </summary>
	public static BecomeVideoAds Instance {
		get {
			if (_instance == null) {
				_instance = (BecomeVideoAds)FindObjectOfType(typeof(BecomeVideoAds));
			}
			return _instance;			
		}
	}
	
	void Start () {

		if (Advertisement.isSupported)
			Advertisement.Initialize(UnityAdKey);
		
		// FenrivikOfferwall.Instance must exist when Start runs.
		string userId = FenrivikOfferwall.Instance.getUserId();
		SmaAdVideoPlugin.Instance.SetDebug(true);	
		SmaAdVideoPlugin.Instance.Initialize(ZoneID, userId);
		
		SmaAdVideoPlugin.onSmaAdVideoPlayComplete += OnSmaAdVideoPlayComplete;
		SmaAdVideoPlugin.onSmaAdVideoCanPlayVideo += OnSmaAdVideoCanPlayVideo;
		
	}
	
	void OnDestroy () {
		SmaAdVideoPlugin.onSmaAdVideoPlayComplete -= OnSmaAdVideoPlayComplete;
		SmaAdVideoPlugin.onSmaAdVideoCanPlayVideo -= OnSmaAdVideoCanPlayVideo;
	}
	
	/// <summary>
	/// Does nothing if no ad is ready. Only a Finished result raises the event, so skipped or
	/// failed views give no reward.
	/// </summary>
	public void showUnityAd(bool _isMultiAd = false)
	{	
		
		isMultiAd = _isMultiAd;
		
		if (Advertisement.IsReady())
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = result =>
			{
				if (result == ShowResult.Finished )
				{
                    if (BecomeVideoAdsFinished != null)
                    {
                        BecomeVideoAdsFinished();
                    }
				}
			};

			Advertisement.Show(null, options);
		}
	}
	
	void OnSmaAdVideoPlayComplete() {
        if (BecomeVideoAdsFinished != null)
        {
            BecomeVideoAdsFinished();
        }
	}
	
	/// <summary>
	/// Playback starts only here, after showGmoAd's query is answered.
	/// </summary>
	void OnSmaAdVideoCanPlayVideo( bool canPlay, string userPay, string pay )
	{	
		
		Debug.Log("userPay : "+userPay);
		Debug.Log("pay : "+pay);
		
		if( canPlay ) {
			SmaAdVideoPlugin.Instance.PlayVideo();
		}else{
			if (!canPlay && isMultiAd == false) {
				MonoSingleton<Popup>.Instance.OpenPopUP("Notice",Localization.Get("MAIN_COUPON_FAIL_3"),null,null,false);
			}
		}
			
	}
	
	public void showGmoAd(bool _isMultiAd = false)	{
		isMultiAd = _isMultiAd;
		SmaAdVideoPlugin.Instance.CanPlayVideo();
	}
	
	
	/// <summary>
	/// Passes the app's pause and resume state to the SmaAd plugin.
	/// </summary>
	void OnApplicationPause(bool isPaused) 
	{
		if(isPaused == true)
		{	
			SmaAdVideoPlugin.Instance.onPause();
		}
		else 
		{
			SmaAdVideoPlugin.Instance.onResume();			
		}
	}
}
