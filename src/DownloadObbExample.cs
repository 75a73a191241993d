using UnityEngine;

public class DownloadObbExample : MonoBehaviour
{
    

    /// <summary>
    /// Runs every GUI pass, but only on Android. When no expansion path is found, it does nothing.
    /// </summary>
    void OnGUI()
    {
        if (!GooglePlayDownloader.RunningOnAndroid())
            return;

        // Retrieve the expansion file paths. 
        string expPath = GooglePlayDownloader.GetExpansionFilePath();
        if (expPath == null)
        {
           
        }
        else {
            string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);

            // If either the main or the patch OBB path is missing, a button with a zero-size Rect
            // and a one-space label is drawn; clicking it calls FetchOBB.
            if (mainPath == null || patchPath == null)
            {
                if (GUI.Button(new Rect(0, 0, 0, 0), " "))
                {
                    GooglePlayDownloader.FetchOBB();
                }
            }
        }
    }
}
