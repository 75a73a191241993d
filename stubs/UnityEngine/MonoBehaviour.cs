// Stand-in for UnityEngine.MonoBehaviour (Unity engine): a script. Its messages (Awake, Start,
// Update, ...) are found by reflection; coroutines and Invoke run on the stand-in's frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mOnEnabled;
		internal bool mStarted;

		sealed class Invocation
		{
			public MonoBehaviour mHost;
			public string mName;
			public double mDue;
			public float mRate;
			public bool mCancelled;
		}

		static List<Invocation> sInvokes = new List<Invocation>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, 1) ?? Messages.Find(GetType(), methodName, 0);
			if (m == null)
			{
				Player.Print("[Error] Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator e = Messages.Call(this, m, m.GetParameters().Length == 1 ? new object[] { value } : null) as IEnumerator;
			return Coroutine.Start(this, e, methodName);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				routine.mDone = true;
		}

		public void StopCoroutine(IEnumerator routine) { Coroutine.Stop(this, c => c.mRoutine == routine); }

		public void StopCoroutine(string methodName) { Coroutine.Stop(this, c => c.mMethod == methodName); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			sInvokes.Add(new Invocation { mHost = this, mName = methodName, mDue = World.sTime + time, mRate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			foreach (Invocation i in sInvokes)
				if (i.mHost == (object)this && i.mName == methodName)
					i.mCancelled = true;
		}

		internal static void CancelAll(MonoBehaviour host)
		{
			foreach (Invocation i in sInvokes)
				if (i.mHost == (object)host)
					i.mCancelled = true;
		}

		internal static void PumpInvokes()
		{
			foreach (Invocation i in sInvokes.ToArray())
			{
				if (i.mCancelled || i.mHost.mDestroyed || World.sTime < i.mDue - 1e-6)
					continue;
				if (i.mRate > 0f)
					i.mDue += i.mRate;
				else
					i.mCancelled = true;
				MethodInfo m = Messages.Find(i.mHost.GetType(), i.mName, 0);
				if (m == null)
					Player.Print("[Error] Trying to Invoke method: " + i.mHost.GetType().Name + "." + i.mName + " couldn't be called.");
				else
					Messages.Call(i.mHost, m, null);
			}
			sInvokes.RemoveAll(i => i.mCancelled || i.mHost.mDestroyed);
		}

		internal static void ResetInvokes() { sInvokes.Clear(); }
	}
}
