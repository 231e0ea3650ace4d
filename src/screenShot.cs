using UnityEngine;

/// <summary>
/// Reads the screen into a new texture, for the twitter share with an image.
/// </summary>
public class screenShot : MonoBehaviour
{
	public Texture2D takeScreenShotTexture()
	{
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.ARGB32, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();

		return tex;
	}
}
