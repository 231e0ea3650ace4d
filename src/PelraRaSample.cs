/*
 * Test screen for BecomeAdPlugin. Start initializes the plug-in with app credentials and
 * DOMAIN_7DAY, and InitAdComplete reports the outcome to the log. OnGUI draws buttons that log
 * each getter's result or call the banner, Twitter and toast methods.
 */
using UnityEngine;

public class PelraRaSample : MonoBehaviour 
{
	void Start()
	{
		BecomeAdPlugin.Instance.initAd("YOUR_APP_KEY", "YOUR_APP_SECRET", BecomeAdPlugin.DOMAIN_7DAY);
	}

	void Update()
	{
		
	}

	void OnEnable()
	{
		// OnEnable runs before Start, so this handler is attached before initAd is called.
		BecomeAdPlugin.InitAdComplete += initAdComplete;
	}
	
	void OnDisable()
	{
		BecomeAdPlugin.InitAdComplete -= initAdComplete;
	}

	/// <summary>
	/// The flag is whatever InitAdComplete reports, and it is only logged.
	/// </summary>
	void initAdComplete(bool flag)
	{
		Debug.Log("initAdComplete : " + flag);
	}

    void OnGUI()
    {
		// The layout area spans the screen minus 50 pixels at the bottom, and each button is 100
		// pixels tall.
		GUILayout.BeginArea(new Rect (0.0f, 0.0f, Screen.width, Screen.height-50) );
		
		if (GUILayout.Button ("getAlertData", GUILayout.Height(100))) 
		{
			Debug.Log("aaa : " + BecomeAdPlugin.Instance.getAlertData());
		}
		
		if (GUILayout.Button ("getCPMData", GUILayout.Height(100))) 
		{
			Debug.Log("aaa : " + BecomeAdPlugin.Instance.getCPMData());
		}
		
		if (GUILayout.Button ("getLiveCPMData", GUILayout.Height(100))) 
		{
			Debug.Log("aaa : " + BecomeAdPlugin.Instance.getLiveCPMData());
		}
		
		if (GUILayout.Button ("getAppsData", GUILayout.Height(100))) 
		{
			Debug.Log("aaa : " + BecomeAdPlugin.Instance.getAppsData());
		}
		
		if (GUILayout.Button ("getOfferwall", GUILayout.Height(100))) 
		{
			Debug.Log("aaa : " + BecomeAdPlugin.Instance.getOfferwall());
		}
		
		if (GUILayout.Button ("getOfferwallVersion", GUILayout.Height(100))) 
		{
			Debug.Log("aaa : " + BecomeAdPlugin.Instance.getOfferwallVersion());
		}

		// The two show-banner buttons have empty bodies.
		if (GUILayout.Button ("showBannerMain", GUILayout.Height(100))) 
		{
		}

		if (GUILayout.Button ("showBannerInGame", GUILayout.Height(100))) 
		{
		}
		
		if (GUILayout.Button ("hideBanner", GUILayout.Height(100))) 
		{
			BecomeAdPlugin.Instance.hideBanner();
		}

		if (GUILayout.Button ("send twitter", GUILayout.Height(100))) 
		{
			BecomeAdPlugin.Instance.sendTwitter("test");
		}
		
		if (GUILayout.Button ("send twitterscreenshot", GUILayout.Height(100))) 
		{
			BecomeAdPlugin.Instance.sendTwitterScreenshot("test");
		}
		
		if (GUILayout.Button ("show Toast", GUILayout.Height(100))) 
		{
			BecomeAdPlugin.Instance.showToast("test");
		}
		
		GUILayout.EndArea();
    }

}
