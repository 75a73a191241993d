// Part of the Unity engine stand-in: hand-over from background work to the main thread. A frame
// first waits (up to 1 s real time) for tracked tasks, then runs what was posted.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UnityEngine.StandIn
{
	public static class Runtime
	{
		static readonly object sLock = new object();
		static readonly List<Task> sTasks = new List<Task>();
		static readonly Queue<Action> sPosts = new Queue<Action>();

		public static void Track(Task t)
		{
			lock (sLock)
				sTasks.Add(t);
		}

		public static void Post(Action a)
		{
			lock (sLock)
				sPosts.Enqueue(a);
		}

		internal static void Pump()
		{
			Task[] busy;
			lock (sLock)
			{
				sTasks.RemoveAll(t => t.IsCompleted);
				busy = sTasks.ToArray();
			}
			if (busy.Length > 0)
			{
				try
				{
					Task.WaitAll(busy, 1000);
				}
				catch (AggregateException)
				{
				}
			}
			int n;
			lock (sLock)
				n = sPosts.Count;	// what arrives meanwhile waits for the next frame
			for (; n > 0; n--)
			{
				Action a;
				lock (sLock)
					a = sPosts.Dequeue();
				try
				{
					a();
				}
				catch (Exception e)
				{
					Messages.Report(e);
				}
			}
		}

		internal static void Reset()
		{
			lock (sLock)
			{
				sTasks.Clear();
				sPosts.Clear();
			}
		}
	}
}
