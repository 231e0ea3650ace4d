/*
 * Shows the asset download prompt when Intro_Main.mCheckAssetBundle is set, and cycles the loading
 * backgrounds every three seconds.
 */
using UnityEngine;

public class LoadAsset_Event : Scene 
{
	public UISlider uSliderProgressBar;
	
	void Start () 
	{
		if(Intro_Main.mCheckAssetBundle)
		{
			AssetBundleManager.initManager (uSliderProgressBar);
			string content = Localization.Get("RESOURCE-DOWN");
			MonoSingleton<Popup>.Instance.OpenPopUP("Notice" , content , 
				MonoSingleton<LoadAssetBundle>.Instance.assetDownLoad ,null , false);
		}

		// Starts at once and repeats every 3 seconds. changeNo wraps around, so three textures
		// show in the order 0, 1, 2, 0 and so on.
		InvokeRepeating("changeBackground" , 0.0f , 3.0f);
	}

	public UITexture[] m_BGtexture;
	private int changeNo = 0;
	public void changeBackground()
	{
		SetBGVisible (false);
		m_BGtexture[changeNo].gameObject.SetActive(true);
		changeNo++;
		
		if(changeNo >= m_BGtexture.Length)
			changeNo = 0;
	}

	private void SetBGVisible(bool _visibl)
	{
		// Hides every texture whatever the argument, so changeBackground then shows exactly one.
		for(var i = 0 ; i < m_BGtexture.Length ; i++)
		{
			
			m_BGtexture[i].gameObject.SetActive(false);
		}
	}
}
