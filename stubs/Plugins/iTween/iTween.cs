// Stand-in for the iTween tweening plug-in: a small replacement doing MoveTo only. The tween is a
// component on the moved object that steps in Update over game time (Time.deltaTime); a new MoveTo
// on the object replaces the running one. Keys read: x, y, z, position, path, time (default 1),
// delay, easetype (default easeOutExpo), islocal, oncomplete, oncompletetarget, oncompleteparams.
// At the end the object stands exactly on the target, then oncomplete is sent by name, as
// SendMessage does, to the components of the object (or of oncompletetarget).
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these two ease curves exist in this stub, unlike iTween, which has many more
    /// (easeInQuad, easeInOutSine and others); any other easetype name makes Enum.Parse in Begin
    /// throw here.
    /// </summary>
    public enum EaseType
    {
        easeOutExpo,
        linear
    }

    private Hashtable mArgs;
    private bool mRunning;
    private bool mStarted;
    private float mDelay;
    private float mTime;
    private float mElapsed;
    private bool mIsLocal;
    private EaseType mEase;
    private Vector3 mFrom;
    private Vector3 mTo;
    private Vector3[] mPath;

    /// <summary>
    /// An odd trailing argument is dropped silently in this stub, whereas iTween logs an error and
    /// returns null.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable tHash = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            tHash[args[i]] = args[i + 1];
        }
        return tHash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tTween = target.GetComponent<iTween>();
        if (tTween == null)
        {
            tTween = target.AddComponent<iTween>();
        }
        tTween.Begin(args);
    }

    /// <summary>
    /// Keys such as speed, looptype, onstart, onupdate and ignoretimescale are ignored in this
    /// stub, unlike iTween, which honours them.
    /// </summary>
    private void Begin(Hashtable args)
    {
        mArgs = args;
        mRunning = true;
        mStarted = false;
        mElapsed = 0f;
        mDelay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        mTime = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        mIsLocal = args.Contains("islocal") && Convert.ToBoolean(args["islocal"]);
        mEase = EaseType.easeOutExpo;
        if (args.Contains("easetype"))
        {
            object tEase = args["easetype"];
            mEase = tEase is EaseType ? (EaseType)tEase : (EaseType)Enum.Parse(typeof(EaseType), tEase.ToString(), true);
        }
    }

    void Update()
    {
        if (!mRunning)
        {
            return;
        }
        if (mDelay > 0f)
        {
            mDelay -= Time.deltaTime;
            return;
        }
        if (!mStarted)
        {
            Capture();
            mStarted = true;
        }
        mElapsed += Time.deltaTime;
        float tPercent = mTime > 0f ? Math.Min(mElapsed / mTime, 1f) : 1f;
        if (tPercent >= 1f)
        {
            Place(mPath != null ? mPath[mPath.Length - 1] : mTo);
            mRunning = false;
            Complete();
            return;
        }
        float tEased = Ease(tPercent);
        if (mPath != null)
        {
            Place(PathPoint(tEased));
        }
        else
        {
            Place(mFrom + (mTo - mFrom) * tEased);
        }
    }

    // The start is where the object stands when the tween starts (after the delay); axes not given keep it.
    private void Capture()
    {
        mFrom = mIsLocal ? transform.localPosition : transform.position;
        mTo = mFrom;
        mPath = null;
        if (mArgs.Contains("path"))
        {
            Vector3[] tNodes = ToPoints(mArgs["path"]);
            mPath = new Vector3[tNodes.Length + 1];
            mPath[0] = mFrom;
            Array.Copy(tNodes, 0, mPath, 1, tNodes.Length);
            return;
        }
        if (mArgs.Contains("position"))
        {
            object tPos = mArgs["position"];
            mTo = tPos is Transform ? (mIsLocal ? ((Transform)tPos).localPosition : ((Transform)tPos).position) : (Vector3)tPos;
        }
        if (mArgs.Contains("x"))
        {
            mTo.x = Convert.ToSingle(mArgs["x"]);
        }
        if (mArgs.Contains("y"))
        {
            mTo.y = Convert.ToSingle(mArgs["y"]);
        }
        if (mArgs.Contains("z"))
        {
            mTo.z = Convert.ToSingle(mArgs["z"]);
        }
    }

    private static Vector3[] ToPoints(object path)
    {
        Transform[] tTransforms = path as Transform[];
        if (tTransforms == null)
        {
            return (Vector3[])path;
        }
        Vector3[] tPoints = new Vector3[tTransforms.Length];
        for (int i = 0; i < tTransforms.Length; i++)
        {
            tPoints[i] = tTransforms[i].position;
        }
        return tPoints;
    }

    private void Place(Vector3 pos)
    {
        if (mIsLocal)
        {
            transform.localPosition = pos;
        }
        else
        {
            transform.position = pos;
        }
    }

    private float Ease(float t)
    {
        if (mEase == EaseType.linear)
        {
            return t;
        }
        return 1f - (float)Math.Pow(2.0, -10.0 * t);
    }

    // Catmull-Rom through the path's points, each segment an equal share of the tween.
    private Vector3 PathPoint(float t)
    {
        int tSegments = mPath.Length - 1;
        if (tSegments < 1)
        {
            return mPath[0];
        }
        float tPos = Math.Max(0f, Math.Min(t, 1f)) * tSegments;
        int i = Math.Min((int)tPos, tSegments - 1);
        float u = tPos - i;
        // The end control points repeat the first and last node here, while iTween extrapolates
        // extra control points beyond both ends, so the curve near the ends can differ.
        Vector3 p0 = mPath[Math.Max(i - 1, 0)];
        Vector3 p1 = mPath[i];
        Vector3 p2 = mPath[i + 1];
        Vector3 p3 = mPath[Math.Min(i + 2, tSegments)];
        return (p1 * 2f + (p2 - p0) * u + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (u * u) + (p1 * 3f - p0 - p2 * 3f + p3) * (u * u * u)) * 0.5f;
    }

    private void Complete()
    {
        if (!mArgs.Contains("oncomplete"))
        {
            return;
        }
        string tMethod = (string)mArgs["oncomplete"];
        GameObject tTarget = mArgs.Contains("oncompletetarget") ? (GameObject)mArgs["oncompletetarget"] : gameObject;
        bool tHasParam = mArgs.Contains("oncompleteparams");
        object tParam = tHasParam ? mArgs["oncompleteparams"] : null;
        foreach (MonoBehaviour tComp in tTarget.GetComponentsInChildren<MonoBehaviour>())
        {
            if (tComp.gameObject != tTarget)
            {
                continue;
            }
            for (Type tType = tComp.GetType(); tType != null && tType != typeof(MonoBehaviour); tType = tType.BaseType)
            {
                MethodInfo tInfo = FindMethod(tType, tMethod, tHasParam);
                if (tInfo != null)
                {
                    tInfo.Invoke(tComp, tInfo.GetParameters().Length == 0 ? null : new object[] { tParam });
                    break;
                }
            }
        }
    }

    private static MethodInfo FindMethod(Type type, string name, bool withParam)
    {
        foreach (MethodInfo tInfo in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            if (tInfo.Name == name && tInfo.GetParameters().Length == (withParam ? 1 : 0))
            {
                return tInfo;
            }
        }
        return null;
    }
}
