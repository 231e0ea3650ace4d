using System;
using UnityEngine;

public class IOSMessage : BaseIOSPopup {

	public string ok;


	public static IOSMessage Create(string title, string message) {
		return IOSMessage.Create(title, message, "OK");
	}

	public static IOSMessage Create(string title, string message, string ok) {
		#if (UNITY_IOS || UNITY_TVOS) && !UNITY_EDITOR
		GameObject go =  new GameObject("IOSPopUp");
		#else
		GameObject go = new GameObject("IOSMessage");
		#endif
		IOSMessage rate = go.AddComponent<IOSMessage>();

		rate.title = title;
		rate.message = message;

		rate.ok = ok;

		rate.init();

		return rate;
	}

	
	public void init() {
		#if (UNITY_IOS || UNITY_TVOS) && !UNITY_EDITOR
		IOSNativePopUpManager.showMessage(title, message, ok);
		#endif
	}

	public event System.Action OnComplete = delegate {};


	public void onPopUpCallBack(string buttonIndex) {
		OnComplete();
		Destroy(gameObject);
	}
	
	
}
