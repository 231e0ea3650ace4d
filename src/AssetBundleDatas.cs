/*
 * Holds a singleton table of asset bundle file names, each paired with the string "1".
 */
using UnityEngine;

public class AssetBundleDatas : MonoSingleton<AssetBundleDatas> {

	public string[][] ASSET_BUNDLE_DATA = new string[][] {
		new string[] { "background.unity3d", "1" },
		new string[] { "everyday.unity3d", "1" },
		new string[] { "illust.unity3d", "1" },
		new string[] { "minicut.unity3d", "1" },
		new string[] { "sound.unity3d", "1" },
	};
}
