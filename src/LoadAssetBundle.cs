/*
 * Downloads every bundle listed in AssetBundleDatas.ASSET_BUNDLE_DATA in order and registers each
 * bundle and its asset names in StartMain's tables. StartDownLoad loops over the entries, and
 * DownloadAB waits for the cache, downloads, registers and counts each one. When the count reaches
 * the entry total and mNextSceneFlag is set, goNextScene replaces the scene with home or prologue.
 * assetDownLoad has the same (bool, object) shape as the popup callbacks and starts a download
 * that changes scene at the end.
 */
using UnityEngine;
using System.Collections;
using System;

public class LoadAssetBundle : MonoSingleton<LoadAssetBundle>
{
    public static int sceneFlagNo = 0;

	private int arrCount = 0;
	/// <summary>
	/// Incremented once per registered bundle and compared with arrCount to detect when all
	/// downloads are done.
	/// </summary>
	private int assetDownCount = 0;
	private bool mNextSceneFlag = true;

	void Start () {

	}

	void Awake()
	{
		
	}

    public void assetDownLoad(bool bOK, System.Object caller)
    {
        StartCoroutine(this.assetVersionCheck());
    }

	IEnumerator assetVersionCheck()
	{
        yield return StartCoroutine (StartDownLoad ());

	}

    public IEnumerator StartDownLoad(bool nextSceneFlag = true)
    {
		mNextSceneFlag = nextSceneFlag;

        // Each entry holds a path in [0], appended to ASSET_DOWN_URL, and a version string in [1];
        // int.Parse throws if that string is not numeric.
        arrCount = MonoSingleton<AssetBundleDatas>.Instance.ASSET_BUNDLE_DATA.Length;

        int i = 0;
        while (i < arrCount)
        {
            string url = string.Empty;
			int version = 0;

			url = MonoSingleton<StartMain>.Instance.ASSET_DOWN_URL + MonoSingleton<AssetBundleDatas>.Instance.ASSET_BUNDLE_DATA[i][0];
			version = int.Parse(MonoSingleton<AssetBundleDatas>.Instance.ASSET_BUNDLE_DATA[i][1]);

			// Yielding on each download keeps them strictly sequential, so bundles are registered
			// in array order.
			yield return StartCoroutine(DownloadAB(url, version, i));

            i++;
        }
    }

	IEnumerator DownloadAB(string url, int version, int type)
	{
		// Set true for the whole download; goNextScene or Intro_Main.checkNextScene clears it.
		MonoSingleton<SceneManager>.Instance.mIsLoading = true;

		while (!Caching.ready)
		{
			yield return null;
		}

		yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(url, version));

		AssetBundle bundle = AssetBundleManager.getAssetBundle (url, version);

		string assetTypeString = string.Empty;
		// The entry's array index picks the table key; for example, the entry at index 2 is stored
		// under "illust".
		switch (type) 
		{
		case 0 :
			assetTypeString = "background";
			break;
		case 1 :
			assetTypeString = "everyday";
			break;
		case 2 :
			assetTypeString = "illust";
			break;
		case 3 :
			assetTypeString = "minicut";
			break;
		case 4 :
			assetTypeString = "sound";
			break;
		}

		// 다운 받은 에셋데이터 저장
		if (MonoSingleton<StartMain>.Instance.mAssetBundleTable.ContainsKey(assetTypeString) == false) 
		{
			MonoSingleton<StartMain>.Instance.mAssetBundleTable.Add(assetTypeString, bundle);
		}

		if (MonoSingleton<StartMain>.Instance.mAssetBundleNameTable.ContainsKey(assetTypeString) == false) 
		{
			MonoSingleton<StartMain>.Instance.mAssetBundleNameTable.Add(assetTypeString, bundle.GetAllAssetNames());
		}

		// 다운로드 받은 에셋 갯수 증가
		assetDownCount++;

		// 모든 에셋데이터 다운로드 완료시 다음씬으로 이동
		if (assetDownCount >= arrCount && mNextSceneFlag) {
			goNextScene ();
		}
	}

	public void goNextScene()
	{
		MonoSingleton<SceneManager>.Instance.mIsLoading = false;

		int episodeNo = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt (MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_NO);
		string next_SceneName = string.Empty;

		if (episodeNo > 0) 
		{
			next_SceneName = "scene_home";
		} 
		else 
		{
			next_SceneName = "scene_prologue";

		}

		// Uses REPLACE, unlike the PUSH in Intro_Main, so the loading scene is not kept
		// underneath.
		MonoSingleton<SceneManager>.Instance.action (SceneManager.ACTION.ACTION_REPLACE, next_SceneName, null, 0.5f);
	}

}
