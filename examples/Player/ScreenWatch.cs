using System;
using System.Collections.Generic;

namespace PlayerHost
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>
	/// Prints what changed on screen: the active scenes when they change, and texts that newly
	/// became visible (looked at every half second of frames while waiting, and after each action).
	/// </summary>
	public class ScreenWatch
	{
		const int FramesBetweenLooks = 15;

		string mScenes = string.Empty;
		HashSet<string> mTexts = new HashSet<string>();
		int mFrames;

		/// <summary>Called once a frame while the Player waits.</summary>
		public void Frame()
		{
			mFrames++;
			Look(mFrames % FramesBetweenLooks == 0);
		}

		/// <summary>Scene changes are printed at once; visible texts only when asked.</summary>
		public void Look(bool texts)
		{
			string scenes = string.Join(", ", Player.ActiveScenes);
			bool changed = scenes != mScenes;
			if (changed)
			{
				mScenes = scenes;
				Console.WriteLine("[scenes] " + scenes);
			}
			if (!texts && !changed)
			{
				return;
			}
			HashSet<string> now = new HashSet<string>();
			foreach (string text in Player.VisibleTexts())
			{
				if (string.IsNullOrEmpty(text))
				{
					continue;
				}
				now.Add(text);
				if (!mTexts.Contains(text))
				{
					Console.WriteLine("[text] " + text.Replace("\n", " / "));
				}
			}
			mTexts = now;
		}
	}
}
