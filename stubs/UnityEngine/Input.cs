// Stand-in for UnityEngine.Input (Unity engine): mouse (= one finger) and keys, set by the host
// (StandIn.Player). One queued mouse action is applied a frame; a key is down one frame, up the next.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly Queue<(int kind, Vector3 pos)> sMouseQueue = new Queue<(int, Vector3)>();
		static readonly List<KeyCode> sKeyQueue = new List<KeyCode>();
		static readonly HashSet<KeyCode> sKeys = new HashSet<KeyCode>(), sKeysDown = new HashSet<KeyCode>(), sKeysUp = new HashSet<KeyCode>();
		static Vector3 sMouse;
		internal static bool sHeld, sDown, sUp;

		public static Vector3 mousePosition { get { return sMouse; } }
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool eatKeyPressOnTextFieldFocus { get; set; } = true;

		/// <summary>
		/// Only button 0 ever reads as pressed here; Unity also tracks the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && sHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && sDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && sUp; }
		public static bool GetKey(KeyCode key) { return sKeys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return sKeysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return sKeysUp.Contains(key); }
		/// <summary>
		/// Always 0 here; Unity returns the value of the axis set up under that name.
		/// </summary>
		public static float GetAxis(string axisName) { return 0f; }
		public static bool GetButtonDown(string buttonName) { return false; }

		// kind: 0 press, 1 move, 2 release
		internal static void QueueMouse(int kind, float x, float y) { sMouseQueue.Enqueue((kind, new Vector3(x, y, 0f))); }
		internal static void QueueKey(KeyCode k) { sKeyQueue.Add(k); }

		internal static void BeginFrame()
		{
			sDown = sUp = false;
			sKeysUp.Clear();
			foreach (KeyCode k in sKeysDown)
			{
				sKeys.Remove(k);
				sKeysUp.Add(k);
			}
			sKeysDown.Clear();
			foreach (KeyCode k in sKeyQueue)
			{
				sKeys.Add(k);
				sKeysDown.Add(k);
			}
			sKeyQueue.Clear();
			if (sMouseQueue.Count == 0)
				return;
			var e = sMouseQueue.Dequeue();
			if (e.kind != 2)
				sMouse = e.pos;
			if (e.kind == 0 && !sHeld)
				sHeld = sDown = true;
			else if (e.kind == 2 && sHeld)
			{
				sHeld = false;
				sUp = true;
			}
		}

		internal static void Reset()
		{
			sMouseQueue.Clear();
			sKeyQueue.Clear();
			sKeys.Clear();
			sKeysDown.Clear();
			sKeysUp.Clear();
			sMouse = Vector3.zero;
			sHeld = sDown = sUp = false;
			multiTouchEnabled = true;
		}
	}
}
