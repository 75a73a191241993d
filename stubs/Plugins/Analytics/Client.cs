// Stand-in for the Google Analytics plug-in (SA.Analytics.Google): hits are not sent anywhere, each
// is one console line.
using UnityEngine;

namespace SA.Analytics.Google
{
    public class Client
    {
        public void SendEventHit(string category, string action, string label = "", int val = -1, bool trackLevelName = false)
        {
            Debug.Log("[Analytics] event " + category + " / " + action + " / " + label + " / " + val);
        }

        public void SendScreenHit(string screenName)
        {
            Debug.Log("[Analytics] screen " + screenName);
        }

        public void SetUserId(string id)
        {
            Debug.Log("[Analytics] user " + id);
        }
    }
}
