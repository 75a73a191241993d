// Stand-in for the native share plug-in (AndroidSocialGate): prints the share request and reports
// that no app took it.
using System;
using UnityEngine;

public static class AndroidSocialGate
{
    public static event Action<bool, string> OnShareIntentCallback;

    public static void StartShareIntent(string caption, string message, string subject = "", string filters = "")
    {
        Debug.Log("[AndroidSocialGate] StartShareIntent " + caption + " | " + message + " | " + subject);
        if (OnShareIntentCallback != null)
        {
            OnShareIntentCallback(false, string.Empty);
        }
    }
}
