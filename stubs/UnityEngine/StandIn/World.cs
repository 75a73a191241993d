// Part of the Unity engine stand-in: the one world of a process. Holds the live objects, brings each
// script's messages in line with its active/enabled state (Awake, OnEnable, OnDisable, Start),
// destroys objects, loads scenes and runs a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
	internal static class World
	{
		internal const string Kept = "DontDestroyOnLoad";

		internal static List<GameObject> sObjects = new List<GameObject>();
		internal static List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		static List<MonoBehaviour> sPendingStart = new List<MonoBehaviour>();
		static List<(Object obj, double due)> sDestroys = new List<(Object, double)>();
		static List<(string name, bool additive, AsyncOperation op)> sLoads = new List<(string, bool, AsyncOperation)>();
		internal static Dictionary<string, Func<List<GameObject>>> sBuilders = new Dictionary<string, Func<List<GameObject>>>();
		internal static List<string> sScenes = new List<string>();
		internal static string sActiveScene;
		static string sBuildScene;
		static GameObject sMouseTarget, sHover;
		static bool sDirty, sQuitSent;

		internal static int sSuspend;	// > 0: no messages (a scene or a clone is being built)
		internal static int sTemplate;	// > 0: new objects belong to a prefab template, not to the world
		internal static int sFrame;
		internal static double sTime;
		internal static float sDelta = 1f / 30f;
		static bool sAfterUpdate = true;

		// the frame in which something yielded now runs again
		internal static int NextFrame { get { return sAfterUpdate ? sFrame + 1 : sFrame; } }

		internal static void Register(GameObject go)
		{
			go.mScene = sBuildScene ?? sActiveScene;
			sObjects.Add(go);
		}

		internal static string SceneOf(GameObject go)
		{
			Transform t = go.mTransform;
			while (t.mParent != null)
				t = t.mParent;
			return t.gameObject.mScene;
		}

		internal static void KeepOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null)
				return;
			if (go.mTransform.mParent != null)
				Player.Print("[Warning] DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
			else
				go.mScene = Kept;
		}

		// messages of the object and its children after a change of state
		internal static void Refresh(GameObject go)
		{
			if (sSuspend > 0 || !go.mInWorld || go.mDestroyed)
				return;
			foreach (Component c in go.mComponents.ToArray())
				if (c is MonoBehaviour b)
					Sync(b);
			foreach (Transform child in go.mTransform.mChildren.ToArray())
				Refresh(child.gameObject);
		}

		internal static void Sync(MonoBehaviour b)
		{
			if (sSuspend > 0 || b.mDestroyed || !b.mGameObject.mInWorld)
				return;
			if (b.mGameObject.Live && !b.mAwoken)
			{
				b.mAwoken = true;
				Messages.Send(b, "Awake");
				if (b.mDestroyed)
					return;
			}
			bool live = b.mGameObject.Live;
			if (live && b.mEnabled && !b.mOnEnabled)
			{
				b.mOnEnabled = true;
				if (!b.mStarted)
					sPendingStart.Add(b);
				Messages.Send(b, "OnEnable");
			}
			else if (!(live && b.mEnabled) && b.mOnEnabled)
			{
				b.mOnEnabled = false;
				Messages.Send(b, "OnDisable");
			}
			if (!live)
				Coroutine.StopAll(b);
		}

		internal static void DestroyLater(Object obj, float t) { sDestroys.Add((obj, sTime + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj))
				return;
			sDirty = true;
			if (obj is GameObject go)
			{
				List<GameObject> all = new List<GameObject>();
				foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
					all.Add(t.gameObject);
				foreach (GameObject g in all)
					foreach (Component c in g.mComponents.ToArray())
						if (c is MonoBehaviour b && b.mOnEnabled)
						{
							b.mOnEnabled = false;
							Messages.Send(b, "OnDisable");
						}
				foreach (GameObject g in all)
					foreach (Component c in g.mComponents.ToArray())
						if (c is MonoBehaviour b && b.mAwoken && !b.mDestroyed)
							Messages.Send(b, "OnDestroy");
				foreach (GameObject g in all)
				{
					g.mDestroyed = true;
					foreach (Component c in g.mComponents)
						Kill(c);
				}
				if (go.mTransform.mParent != null)
					go.mTransform.mParent.mChildren.Remove(go.mTransform);
			}
			else if (obj is Transform)
				Player.Print("[Error] Can't destroy Transform component of '" + obj.name + "'.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour b)
				{
					if (b.mOnEnabled)
					{
						b.mOnEnabled = false;
						Messages.Send(b, "OnDisable");
					}
					if (b.mAwoken)
						Messages.Send(b, "OnDestroy");
				}
				c.mGameObject.mComponents.Remove(c);
				Kill(c);
			}
			else
				obj.mDestroyed = true;
		}

		static void Kill(Component c)
		{
			c.mDestroyed = true;
			if (c is MonoBehaviour b)
			{
				Coroutine.StopAll(b);
				MonoBehaviour.CancelAll(b);
			}
		}

		internal static void QueueLoad(string name, bool additive, AsyncOperation op) { sLoads.Add((name, additive, op)); }

		// builds a scene now: old objects go (single), roots are built without messages, wired, then woken
		internal static void LoadNow(string name, bool additive)
		{
			if (!sBuilders.TryGetValue(name, out Func<List<GameObject>> build))
			{
				Player.Print("[Error] Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!additive)
			{
				foreach (GameObject go in sObjects.ToArray())
					if (go.mTransform.mParent == null && go.mScene != Kept)
						DestroyNow(go);
				sScenes.Clear();
				sActiveScene = name;
			}
			sScenes.Add(name);
			int first = sObjects.Count;
			sSuspend++;
			sBuildScene = name;
			try
			{
				build();
			}
			catch (Exception e)
			{
				Messages.Report(e);
			}
			finally
			{
				sBuildScene = null;
			}
			List<GameObject> roots = new List<GameObject>();
			for (int i = first; i < sObjects.Count; i++)
				if (sObjects[i].mTransform.mParent == null && !sObjects[i].mDestroyed)
					roots.Add(sObjects[i]);
			try
			{
				Wiring.Wire(roots);
			}
			finally
			{
				sSuspend--;
			}
			foreach (GameObject go in roots)
				Refresh(go);
		}

		internal static void Frame()
		{
			Runtime.Pump();
			sFrame++;
			// Unlike Unity, which measures the real time between frames, each frame here advances
			// by a fixed 1/30 s times timeScale, so a timeScale of 0.5 gives a step of about
			// 0.0167 s.
			sDelta = Time.timeScale / 30f;
			sTime += sDelta;
			sAfterUpdate = false;
			Input.BeginFrame();
			Loads();
			for (int n = 0; n < 100 && sPendingStart.Count > 0; n++)
			{
				MonoBehaviour[] list = sPendingStart.ToArray();
				sPendingStart.Clear();
				foreach (MonoBehaviour b in list)
					if (!b.mStarted && b.mOnEnabled && !b.mDestroyed)
					{
						b.mStarted = true;
						if (Messages.Send(b, "Start") is IEnumerator e)
							b.StartCoroutine(e);
					}
			}
			Physics2D.Simulate();
			Mouse();
			sAfterUpdate = true;
			Each("Update");
			Animator.TickEvents();
			MonoBehaviour.PumpInvokes();
			Coroutine.Pump(false);
			Each("LateUpdate");
			Coroutine.Pump(true);
			foreach (var d in sDestroys.ToArray())
				if (sTime >= d.due - 1e-6)
				{
					sDestroys.Remove(d);
					DestroyNow(d.obj);
				}
			if (Player.QuitRequested && !sQuitSent)
			{
				sQuitSent = true;
				foreach (MonoBehaviour b in sBehaviours.ToArray())
					if (b.mAwoken && !b.mDestroyed)
						Messages.Send(b, "OnApplicationQuit");
			}
			if (sDirty)
			{
				sObjects.RemoveAll(g => g.mDestroyed);
				sBehaviours.RemoveAll(b => b.mDestroyed);
				sDirty = false;
			}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in sBehaviours.ToArray())
				if (b.mStarted && b.mOnEnabled && !b.mDestroyed)
					Messages.Send(b, message);
		}

		// async loads first (progress stops at 0.9 until activation is allowed), then plain loads
		static void Loads()
		{
			var list = sLoads.ToArray();
			sLoads.Clear();
			foreach (var l in list)
			{
				if (l.op == null)
					continue;
				// In Unity, progress climbs while the scene loads. Here it jumps to 0.9 on the
				// first frame after the request, and the scene is built on a later frame once
				// allowSceneActivation is true.
				if (l.op.mProgress < 0.9f)
					l.op.mProgress = 0.9f;
				else if (l.op.allowSceneActivation)
				{
					LoadNow(l.name, l.additive);
					l.op.mProgress = 1f;
					l.op.mDone = true;
					continue;
				}
				sLoads.Add(l);
			}
			foreach (var l in list)
				if (l.op == null)
					LoadNow(l.name, l.additive);
		}

		// OnMouseDown/Drag/Up on the object under the finger, OnMouseExit when the finger leaves it or lifts
		static void Mouse()
		{
			Camera cam = Camera.main;
			GameObject over = null;
			// A hit is tested only while the button is held or released this frame, so hovering
			// without a press sends nothing. Unlike Unity, OnMouseEnter and OnMouseOver are never
			// sent.
			if (cam != null && (Input.sHeld || Input.sUp))
			{
				Vector3 w = cam.ScreenToWorldPoint(Input.mousePosition);
				Collider2D hit = Physics2D.OverlapPoint(new Vector2(w.x, w.y));
				over = hit == null ? null : hit.mGameObject;
			}
			if (Input.sDown)
			{
				sMouseTarget = over;
				if (over != null)
					Messages.SendAll(over, "OnMouseDown");
			}
			else if (Input.sHeld && Object.Alive(sMouseTarget))
				Messages.SendAll(sMouseTarget, "OnMouseDrag");
			if (Input.sUp && Object.Alive(sMouseTarget))
				Messages.SendAll(sMouseTarget, "OnMouseUp");
			if (Input.sUp)
				sMouseTarget = null;
			if (Object.Alive(sHover) && !ReferenceEquals(over, sHover))
				Messages.SendAll(sHover, "OnMouseExit");
			sHover = over;
		}

		internal static void Reset()
		{
			foreach (GameObject go in sObjects.ToArray())
				if (go.mTransform.mParent == null)
					DestroyNow(go);
			sObjects.Clear();
			sBehaviours.Clear();
			sPendingStart.Clear();
			sDestroys.Clear();
			sLoads.Clear();
			sScenes.Clear();
			Coroutine.sAll.Clear();
			MonoBehaviour.ResetInvokes();
			Physics2D.Reset();
			Input.Reset();
			Resources.Reset();
			Runtime.Reset();
			sActiveScene = sBuildScene = null;
			sMouseTarget = sHover = null;
			sSuspend = sTemplate = 0;
			sFrame = 0;
			sTime = 0;
			sDelta = 1f / 30f;
			sAfterUpdate = true;
			sQuitSent = false;
			Time.timeScale = 1f;
		}
	}
}
