/*
 * Wraps the IGAWorks Unity plug-in. On Start it reads or creates a persistent user id, starts the
 * plug-in and a session, sets up LiveOps and Adpopcorn, and then raises Event_OfferwallStart.
 * Pause, resume and quit end or restart the session, and the send methods forward an event name,
 * with an optional parameter, to Adbrix.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using IgaworksUnityAOS;

public class FenrivikOfferwall : MonoBehaviour 
{

	/// <summary>
	/// FenrivikOfferwall instance를 가져옴
	/// </summary>
	public static FenrivikOfferwall Instance
	{
		get
		{
			// Found once by a scene search and then cached; OnApplicationQuit clears the cache.
			if (_instance == null)
			{
				_instance = (FenrivikOfferwall) FindObjectOfType(typeof(FenrivikOfferwall));
			}
			
			return _instance;
		}
	}
	
	static FenrivikOfferwall _instance;

	// ============================================================================
	public static event System.Action Event_OfferwallStart;

	void Start()
	{
		string user_id = getUserId ();

		IgaworksUnityPluginAOS.InitPlugin ();
		IgaworksUnityPluginAOS.Common.startApplication ();
		IgaworksUnityPluginAOS.Common.startSession ();
		IgaworksUnityPluginAOS.Common.setUserId (user_id);

		IgaworksUnityPluginAOS.LiveOps.initialize(); // 스킵 Offerwall
		IgaworksUnityPluginAOS.Adpopcorn.setSensorLandscapeEnable (false); // 세로모드 지원
		IgaworksUnityPluginAOS.LiveOps.requestPopupResource (); // 스킵 offerwall - 오프라인 지원
		
		// Raised only after the setup calls above, so listeners can already use the plug-in.
		if (Event_OfferwallStart != null) 
		{
			Event_OfferwallStart ();
		}

	}

	public virtual void OnApplicationQuit()
	{
		_instance = null;
		IgaworksUnityPluginAOS.Common.endSession();
	}


	public void showOfferwall_AdPopcorn()
	{
		IgaworksUnityPluginAOS.Adpopcorn.openOfferwall ();
	}



	public void sendFirstTimeExperience(string name)
	{
		IgaworksUnityPluginAOS.Adbrix.firstTimeExperience (name);
	}
	
	public void sendFirstTimeExperience(string name, string param)
	{
		IgaworksUnityPluginAOS.Adbrix.firstTimeExperience (name, param);
	}
	
	public void sendBuy(string name)
	{
		IgaworksUnityPluginAOS.Adbrix.buy (name);
	}
	
	public void sendBuy(string name, string param)
	{
		IgaworksUnityPluginAOS.Adbrix.buy (name, param);
	}
	
	public void sendRetention(string name)
	{
		IgaworksUnityPluginAOS.Adbrix.retention (name);
	}
	
	public void sendRetention(string name, string param)
	{
		IgaworksUnityPluginAOS.Adbrix.retention (name, param);
	}
	

	void OnApplicationPause(bool pauseStatus)
	{
		// Pausing ends the session; resuming starts a new session and resumes LiveOps.
		if (pauseStatus) 
		{
			IgaworksUnityPluginAOS.Common.endSession();
		} 
		else 
		{
			IgaworksUnityPluginAOS.Common.startSession();
			IgaworksUnityPluginAOS.LiveOps.resume(); // 스킵 offerwall
		}
	}

	public string getUserId() {
		// An empty value means no id is stored yet, so a new GUID is created and saved, and later
		// launches reuse it.
		string user_id = PlayerPrefs.GetString("SYSTEM_GUID", string.Empty);
		if(user_id.Length == 0) 
		{
			user_id = System.Guid.NewGuid().ToString();
			PlayerPrefs.SetString("SYSTEM_GUID", user_id);
			PlayerPrefs.Save();
		}
		return user_id;
	}
	
}
