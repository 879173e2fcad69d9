// Stand-in for the Google Play OBB downloader: this is not Android, so there is no expansion file to fetch.
using UnityEngine;

public class GooglePlayDownloader
{
    public static bool RunningOnAndroid()
    {
        return false;
    }

    public static string GetExpansionFilePath()
    {
        return Application.persistentDataPath;
    }

    public static string GetMainOBBPath(string expansionFilePath)
    {
        return null;
    }

    public static void FetchOBB()
    {
        Debug.Log("GooglePlayDownloader.FetchOBB: not on Android, nothing to fetch");
    }
}
