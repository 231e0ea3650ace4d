using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Downloads the asset bundles through the version cache and keeps them by url and version; the
/// progress bar shows the share of AssetBundleDatas that is held.
/// </summary>
public static class AssetBundleManager
{
	static Dictionary<string, AssetBundle> dictAssetBundles = new Dictionary<string, AssetBundle>();
	static UISlider mProgressBar;

	static string keyName(string url, int version)
	{
		return url + "@" + version;
	}

	/// <summary>
	/// True while any bundle of AssetBundleDatas is not yet cached at its version.
	/// </summary>
	public static bool checkAssetVersion()
	{
		string[][] bundleData = MonoSingleton<AssetBundleDatas>.Instance.ASSET_BUNDLE_DATA;
		for (int i = 0; i < bundleData.Length; i++)
		{
			string url = MonoSingleton<StartMain>.Instance.ASSET_DOWN_URL + bundleData[i][0];
			if (!Caching.IsVersionCached(url, int.Parse(bundleData[i][1])))
			{
				return true;
			}
		}
		return false;
	}

	public static void initManager(UISlider progressBar)
	{
		mProgressBar = progressBar;
		setProgress(0f);
	}

	public static AssetBundle getAssetBundle(string url, int version)
	{
		AssetBundle bundle = null;
		dictAssetBundles.TryGetValue(keyName(url, version), out bundle);
		return bundle;
	}

	public static IEnumerator downloadAssetBundle(string url, int version)
	{
		string key = keyName(url, version);
		if (getAssetBundle(url, version) != null)
		{
			setProgress(1f);
			yield break;
		}

		WWW www = WWW.LoadFromCacheOrDownload(url, version);
		while (!www.isDone)
		{
			setProgress(www.progress);
			yield return null;
		}
		yield return www;

		if (www.error != null)
		{
			Debug.LogError("AssetBundle download failed: " + url + " " + www.error);
			yield break;
		}

		dictAssetBundles[key] = www.assetBundle;
		setProgress(1f);
	}

	/// <summary>
	/// Moves the bar to the bundles held plus the share of the one in progress.
	/// </summary>
	static void setProgress(float current)
	{
		if (mProgressBar == null)
			return;

		int total = MonoSingleton<AssetBundleDatas>.Instance.ASSET_BUNDLE_DATA.Length;
		int held = 0;
		foreach (KeyValuePair<string, AssetBundle> pair in dictAssetBundles)
		{
			if (pair.Value != null)
				held++;
		}
		float progress = current >= 1f ? held : held + current;
		mProgressBar.value = progress / total;
	}
}
