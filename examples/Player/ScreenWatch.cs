using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace PlayerHost
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>
	/// Prints what changed on screen: the active scenes when they change, and texts that newly became
	/// visible. A new kind of text prints at once; a text that only differs from a shown one in its
	/// numbers (a progress count) prints at most once a second of game time, within one set of scenes.
	/// </summary>
	public class ScreenWatch
	{
		const int FramesBetweenLooks = 30;

		string mScenes = string.Empty;
		HashSet<string> mShown = new HashSet<string>();
		HashSet<string> mShapes = new HashSet<string>();
		int mFrames;

		/// <summary>Called once a frame while the Player waits.</summary>
		public void Frame()
		{
			mFrames++;
			Look(mFrames % FramesBetweenLooks == 0);
		}

		/// <summary>Scene changes and new kinds of text print at once; changed counts only on a tick.</summary>
		public void Look(bool tick)
		{
			string scenes = string.Join(", ", Player.ActiveScenes);
			if (scenes != mScenes)
			{
				mScenes = scenes;
				mShapes.Clear();
				Console.WriteLine("[scenes] " + scenes);
			}
			HashSet<string> shown = new HashSet<string>();
			foreach (string text in Player.VisibleTexts())
			{
				if (string.IsNullOrEmpty(text) || shown.Contains(text))
				{
					continue;
				}
				if (mShown.Contains(text))
				{
					shown.Add(text);
				}
				else if (tick || !mShapes.Contains(Shape(text)))
				{
					Console.WriteLine("[text] " + text.Replace("\n", " / "));
					shown.Add(text);
					mShapes.Add(Shape(text));
				}
			}
			mShown = shown;
		}

		static string Shape(string text)
		{
			return Regex.Replace(text, "[0-9]+", "#");
		}
	}
}
