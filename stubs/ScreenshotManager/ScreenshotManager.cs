// Stand-in for the ScreenshotManager plug-in, which saves an image to the device's gallery: here it
// writes the texture as a PNG to the Screenshots folder under the data folder.
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
    public static string SaveImage(Texture2D texture, string fileName, string fileType)
    {
        string folder = Path.Combine(Application.persistentDataPath, "Screenshots");
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, fileName + "." + fileType);
        File.WriteAllBytes(path, texture.EncodeToPNG());
        return path;
    }
}
