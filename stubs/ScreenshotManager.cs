// Stand-in for the device's photo-album plug-in: with no renderer here, it writes an empty file at
// <persistentDataPath>/<albumName>/<fileName>.<fileType>.
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
    public static void SaveScreenshot(string fileName, string albumName, string fileType, Rect screenArea)
    {
        var album = Path.Combine(Application.persistentDataPath, albumName);
        Directory.CreateDirectory(album);
        File.WriteAllBytes(Path.Combine(album, fileName + "." + fileType), new byte[0]);
    }
}
