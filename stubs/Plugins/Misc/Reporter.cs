// Stand-in for the in-game log viewer plug-in (Reporter): GUI is not drawn here, so it draws nothing.
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public void OnGUIDraw()
    {
    }
}
