// Stand-in for the Google Play expansion-file (OBB) downloader plug-in: not running on a device, and
// no expansion files.
using UnityEngine;

public static class GooglePlayDownloader
{
    public static bool RunningOnAndroid()
    {
        return false;
    }

    public static string GetExpansionFilePath()
    {
        return null;
    }

    public static string GetMainOBBPath(string expansionFilePath)
    {
        return null;
    }

    public static string GetPatchOBBPath(string expansionFilePath)
    {
        return null;
    }

    public static void FetchOBB()
    {
        Debug.Log("[GooglePlayDownloader] FetchOBB");
    }
}
