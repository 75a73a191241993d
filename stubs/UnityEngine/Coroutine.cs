// Stand-in for UnityEngine.Coroutine (Unity engine): a running coroutine. Also the stand-in's
// scheduler: what a coroutine yields decides when it runs again; it dies with its host.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal static List<Coroutine> sAll = new List<Coroutine>();

		internal MonoBehaviour mHost;
		internal IEnumerator mRoutine;
		internal string mMethod;
		internal bool mDone;
		object mWait;
		int mFrame;
		double mTime;
		Coroutine mWaiter;

		Coroutine() { }

		internal static Coroutine Start(MonoBehaviour host, IEnumerator routine, string method)
		{
			if (routine == null)
				return null;
			if (!host.gameObject.Live)
			{
				Player.Print("[Error] Coroutine couldn't be started because the the game object '" + host.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { mHost = host, mRoutine = routine, mMethod = method };
			sAll.Add(c);
			c.Step();
			return c;
		}

		internal static void Stop(MonoBehaviour host, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in sAll)
				if (c.mHost == (object)host && which(c))
					c.mDone = true;
		}

		internal static void StopAll(MonoBehaviour host) { Stop(host, c => true); }

		void Step()
		{
			bool more;
			try
			{
				more = mRoutine.MoveNext();
			}
			catch (Exception e)
			{
				Messages.Report(e);
				more = false;
			}
			if (mDone)
				return;
			if (!more)
			{
				mDone = true;
				if (mWaiter != null && !mWaiter.mDone && mWaiter.mWait == this)
					mWaiter.Step();
				return;
			}
			mWait = mRoutine.Current;
			mFrame = World.NextFrame;
			if (mWait is WaitForSeconds w)
				mTime = World.sTime + w.mSeconds;
			else if (mWait is IEnumerator e && !(mWait is CustomYieldInstruction))
				mWait = Start(mHost, e, null);
			if (mWait is Coroutine child)
			{
				if (child.mDone)
					mWait = null;
				else
					child.mWaiter = this;
			}
		}

		bool Ready()
		{
			if (World.sFrame < mFrame)
				return false;
			try
			{
				switch (mWait)
				{
					case WaitForSeconds _: return World.sTime >= mTime - 1e-6;
					case Coroutine c: return c.mDone;
					case AsyncOperation a: return a.isDone;
					case CustomYieldInstruction y: return !y.keepWaiting;
					default: return true;
				}
			}
			catch (Exception e)
			{
				Messages.Report(e);
				return true;
			}
		}

		// one pass: endOfFrame resumes the WaitForEndOfFrame ones, otherwise all others that are ready
		internal static void Pump(bool endOfFrame)
		{
			foreach (Coroutine c in sAll.ToArray())
			{
				if (c.mDone || (c.mWait is WaitForEndOfFrame) != endOfFrame)
					continue;
				// Only destruction ends a coroutine here; in Unity, deactivating the host's object
				// also stops its coroutines.
				if (c.mHost.mDestroyed)
					c.mDone = true;
				else if (endOfFrame || c.Ready())
					c.Step();
			}
			sAll.RemoveAll(c => c.mDone);
		}
	}
}
