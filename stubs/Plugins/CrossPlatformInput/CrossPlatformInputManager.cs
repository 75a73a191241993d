// Stand-in for Unity Standard Assets' cross-platform input (UnityStandardAssets.CrossPlatformInput):
// axes and the mouse are the plain Input. The game ships for Android, where buttons come from
// on-screen controls; there are none here, so no button is ever pressed.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static Vector3 mousePosition
        {
            get { return Input.mousePosition; }
        }

        public static float GetAxis(string name)
        {
            return Input.GetAxis(name);
        }

        public static bool GetButtonDown(string name)
        {
            return false;
        }
    }
}
