// Stand-in for the iTween path editor component (iTweenPath): a named list of nodes in the scene.
// While enabled it is registered under its name; GetPath gives those nodes, or none.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    private static Dictionary<string, iTweenPath> mPaths = new Dictionary<string, iTweenPath>();

    void OnEnable()
    {
        mPaths[pathName.ToLower()] = this;
    }

    void OnDisable()
    {
        iTweenPath tPath;
        if (mPaths.TryGetValue(pathName.ToLower(), out tPath) && tPath == this)
        {
            mPaths.Remove(pathName.ToLower());
        }
    }

    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath tPath;
        if (requestedName != null && mPaths.TryGetValue(requestedName.ToLower(), out tPath) && tPath != null)
        {
            return tPath.nodes.ToArray();
        }
        return new Vector3[0];
    }
}
