using UnityEngine;
using Facebook.Unity;

public class FenrivikSNS : MonoBehaviour {

	/// <summary>
	/// The getter finds an existing object or creates one named FenrivikSNS, so callers never
	/// receive null.
	/// </summary>
	public static FenrivikSNS instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = FindObjectOfType<FenrivikSNS>();
				if( _instance == null )
				{
					GameObject go=new GameObject();
					go.name="FenrivikSNS";
					_instance = go.AddComponent<FenrivikSNS>();
				}
			}
			return _instance;
		}
	}
	
	static private FenrivikSNS _instance;

	/// <summary>
	/// The Facebook SDK starts on the first share, and that share follows once it is ready.
	/// </summary>
	public void sendFacebook()
	{
		if (!FB.IsInitialized)
		{
			FB.Init(OnInitComplete);
		}
		else
		{
			shareLink();
		}
	}

	private void OnInitComplete()
	{
		// The init callback is checked again, so the share runs only once the SDK is actually
		// ready.
		if (FB.IsInitialized)
		{
			shareLink();
		}
	}

	private void shareLink()
	{
		FB.ShareLink(new System.Uri("https://www.facebook.com/examplestudio"), callback: OnShareResult);
	}

	/// <summary>
	/// A posted share pays the GOLD_EVENT_1 reward; eventReward is private to StartMain, so it is
	/// reached by a message, as a plug-in's callback is. A cancelled or failed share pays nothing.
	/// </summary>
	private void OnShareResult(IShareResult result)
	{
		if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
		{
			return;
		}
		MonoSingleton<StartMain>.Instance.SendMessage("eventReward", 1);
	}

}
