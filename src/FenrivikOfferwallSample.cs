/*
 * Debug screen drawn with IMGUI as a single column of 400 by 120 pixel buttons, each placed at
 * btnHeight times its row. Only the two Retention buttons and the quit button act; the other
 * buttons have empty bodies, and the two video ad methods only log.
 */
using UnityEngine;

public class FenrivikOfferwallSample : MonoBehaviour 
{
	void OnEnable()
	{

	}

	void OnDisable()
	{
		

	}

	void videoAdFinished() 
	{
		Debug.LogError("videoAdFinished");
	}
	
	void videoAdSkipped() 
	{
		Debug.LogError("videoAdSkipped");
	}

	void OnGUI()
	{
		// 버튼의 크기는 pixels로 지정합니다
		float btnWidth = 400;
		float btnHeight = 120;
		
		if (GUI.Button(new Rect(btnWidth * 0, 0, btnWidth, btnHeight), "Show TNK")) 
		{
		}

		if (GUI.Button(new Rect(btnWidth * 0, btnHeight, btnWidth, btnHeight), "Show Adpopcorn")) 
		{
		}
		
		if (GUI.Button(new Rect(btnWidth * 0, btnHeight * 2, btnWidth, btnHeight), "Show Tapjoy")) 
		{
		}


		if (GUI.Button(new Rect(btnWidth * 0, btnHeight * 3, btnWidth, btnHeight), "Show TnkVideoAd")) 
		{
		}
		
		if (GUI.Button(new Rect(btnWidth * 0, btnHeight * 4, btnWidth, btnHeight), "Show UnityVideoAd")) 
		{
		}
		
		if (GUI.Button(new Rect(btnWidth * 0, btnHeight * 5, btnWidth, btnHeight), "Show VideoAd")) 
		{

		}
		
		if(GUI.Button(new Rect(btnWidth * 0, btnHeight * 6, btnWidth, btnHeight), "Retention"))
		{
			FenrivikOfferwall.Instance.sendRetention("Item");
		}
		
		if(GUI.Button(new Rect(btnWidth * 0, btnHeight * 7, btnWidth, btnHeight), "Retention with parameter"))
		{
			FenrivikOfferwall.Instance.sendRetention("Item", "Dress");
		}
		

		
	
		// Row 10 places this button at y = 1200, which leaves rows 8 and 9 empty.
		if(GUI.Button(new Rect(btnWidth * 0 , btnHeight * 10, btnWidth, btnHeight), "Application Quit"))
		{
			Application.Quit();
		}

		
	}
}
