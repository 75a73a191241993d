/*
 * Opens the Android share sheet for plain text through Unity's Java bridge. It builds an
 * ACTION_SEND Intent with subject and url as extras, wraps it in a chooser titled Share Via, and
 * starts it from the current Unity activity. AndroidJavaClass and AndroidJavaObject only work in
 * an Android player. The nested using blocks dispose each Java reference after startActivity
 * returns.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class GeneralSharing : MonoBehaviour
{
    public string subject;
    public string ShareMessage;
    public string url;
    string body = "https://play.google.com/store/apps/details?id=com.lanvonix.EggWingCrush";

    // Unity Native Android Share Call
    public void AndroidShare()
    {
        using (AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent"))
        {
            using (AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent"))
            {
                // In Java, setAction, setType and putExtra return the Intent itself, hence the
                // AndroidJavaObject return type; the returned references are discarded.
                intentObject.Call<AndroidJavaObject>("setAction", intentObject.GetStatic<string>("ACTION_SEND"));
                intentObject.Call<AndroidJavaObject>("setType", "text/plain");
                intentObject.Call<AndroidJavaObject>("putExtra", intentObject.GetStatic<string>("EXTRA_SUBJECT"), subject);
                // EXTRA_TEXT is the body that receiving apps show, and here it is filled from the
                // url field.
                intentObject.Call<AndroidJavaObject>("putExtra", intentObject.GetStatic<string>("EXTRA_TEXT"), url);
                using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        // createChooser makes Android show the app picker every time instead of
                        // using a remembered default app.
                        using (AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via"))
                        {
                            currentActivity.Call("startActivity", chooser);
                        }
                    }
                }
            }
        }
    }
}
