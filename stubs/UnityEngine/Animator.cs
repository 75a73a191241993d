// Stand-in for UnityEngine.Animator (Unity engine): nothing is animated headless. It holds the
// StateMachineBehaviours of its states: `behaviours` names their types (comma-separated, as a prefab
// line gives it: `+ Animator behaviours=TypeA,TypeB`), or code adds them with AddBehaviour. Setting a
// trigger leaves the current state: at the next frame each behaviour hears OnStateExit, so code that
// waits for an animation to end goes on. Animation events: `events` names the clip's events,
// "Method@seconds" comma-separated; each is sent to the scripts on the object that many seconds of
// game time after the animator starts playing (each time it is enabled on an active object);
// "Trigger:Method@seconds" is an event of the clip a trigger leads to, sent that long after SetTrigger.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public string behaviours = "";
		public float speed = 1f;
		public string events = "";

		[NonSerialized] float mPlayed = -1f;
		[NonSerialized] string mTrigger;
		[NonSerialized] float mSinceTrigger = -1f;
		static readonly List<WeakReference<Animator>> sAll = new List<WeakReference<Animator>>();

		public Animator() { sAll.Add(new WeakReference<Animator>(this)); }

		// once a frame, after Update: the events whose time came
		internal static void TickEvents()
		{
			sAll.RemoveAll(w => !w.TryGetTarget(out Animator a) || a.mDestroyed);
			foreach (WeakReference<Animator> w in sAll.ToArray())
			{
				if (!w.TryGetTarget(out Animator a) || string.IsNullOrEmpty(a.events))
					continue;
				if (!a.mEnabled || !a.mGameObject.Live)
				{
					a.mPlayed = -1f;
					continue;
				}
				float before = a.mPlayed, beforeTrigger = a.mSinceTrigger;
				a.mPlayed = Math.Max(a.mPlayed, 0f) + Time.deltaTime * a.speed;
				if (a.mSinceTrigger >= 0f)
					a.mSinceTrigger += Time.deltaTime * a.speed;
				foreach (string e in a.events.Split(','))
				{
					int at = e.IndexOf('@'), colon = e.IndexOf(':');
					float t = float.Parse(e.Substring(at + 1), System.Globalization.CultureInfo.InvariantCulture);
					if (colon < 0 ? before < t && a.mPlayed >= t
						: e.Substring(0, colon).Trim() == a.mTrigger && beforeTrigger < t && a.mSinceTrigger >= t)
						Messages.SendAll(a.mGameObject, e.Substring(colon + 1, at - colon - 1).Trim());
				}
			}
		}

		[NonSerialized] List<StateMachineBehaviour> mNamed;
		[NonSerialized] string mNamedFrom;
		[NonSerialized] List<StateMachineBehaviour> mAdded;

		public void SetTrigger(string name)
		{
			Runtime.Post(() =>
			{
				if (this == null || !isActiveAndEnabled)
					return;
				mTrigger = name;
				mSinceTrigger = 0f;
				foreach (StateMachineBehaviour b in Behaviours())
					b.OnStateExit(this, new AnimatorStateInfo(), 0);
			});
		}

		public void AddBehaviour(StateMachineBehaviour behaviour) { (mAdded ?? (mAdded = new List<StateMachineBehaviour>())).Add(behaviour); }

		public T GetBehaviour<T>() where T : StateMachineBehaviour
		{
			foreach (StateMachineBehaviour b in Behaviours())
			{
				if (b is T)
					return (T)b;
			}
			return null;
		}

		List<StateMachineBehaviour> Behaviours()
		{
			if (mNamed == null || mNamedFrom != behaviours)
			{
				mNamed = new List<StateMachineBehaviour>();
				mNamedFrom = behaviours;
				foreach (string n in (behaviours ?? "").Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
				{
					Type t = FindType(n);
					if (t == null)
						Debug.LogWarning("Animator: no StateMachineBehaviour type " + n);
					else
						mNamed.Add((StateMachineBehaviour)Activator.CreateInstance(t));
				}
			}
			var all = new List<StateMachineBehaviour>(mNamed);
			if (mAdded != null)
				all.AddRange(mAdded);
			return all;
		}

		static Type FindType(string name)
		{
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (Type t in SafeTypes(asm))
				{
					if ((t.Name == name || t.FullName == name) && typeof(StateMachineBehaviour).IsAssignableFrom(t) && !t.IsAbstract)
						return t;
				}
			}
			return null;
		}

		static Type[] SafeTypes(System.Reflection.Assembly asm)
		{
			try
			{
				return asm.GetTypes();
			}
			catch (System.Reflection.ReflectionTypeLoadException e)
			{
				return Array.FindAll(e.Types, t => t != null);
			}
		}
	}
}
