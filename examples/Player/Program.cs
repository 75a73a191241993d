using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace PlayerHost
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>
	/// The host: registers the scene table, starts Splash, then takes one action a line from standard
	/// input. Frames run only while an action asks for them (`wait`); end of input or `quit` ends it.
	/// Debug.Log lines, URLs the game opens and its quit are printed by the engine stand-in.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			Console.OutputEncoding = Encoding.UTF8;
			ScreenWatch watch = new ScreenWatch();

			SceneTable.Register();
			Player.Start("Splash");
			watch.Look(true);

			string line;
			// QuitRequested is checked before ReadLine, so no further line is read once the game
			// has asked to quit.
			while (!Player.QuitRequested && (line = Console.ReadLine()) != null)
			{
				List<string> words = Split(line);
				// Blank lines and lines whose first word starts with '#' are skipped without an
				// echo or a look.
				if (words.Count == 0 || words[0].StartsWith("#"))
				{
					continue;
				}
				// With piped or file input the command is echoed, so the printed transcript shows
				// which action caused each change.
				if (Console.IsInputRedirected)
				{
					Console.WriteLine("> " + line.Trim());
				}
				if (words[0] == "quit")
				{
					break;
				}
				try
				{
					Do(words, watch);
				}
				catch (Exception e)
				{
					// A wrapping exception is reported by the one it wraps; the loop then carries
					// on.
					Exception inner = e.InnerException ?? e;
					Console.WriteLine("error: " + inner.GetType().Name + ": " + inner.Message);
				}
				// A tick of true lets texts that differ only in their numbers print right after
				// the action, not just once a second.
				watch.Look(true);
			}
			return 0;
		}

		static void Do(List<string> words, ScreenWatch watch)
		{
			switch (words[0])
			{
				case "click":
					// `click Type.Method a b` passes the arguments {"a", "b"}; a result, if any,
					// is printed after "= ".
					object result = Player.Click(words[1], words.GetRange(2, words.Count - 2).ToArray());
					if (result != null)
					{
						Console.WriteLine("= " + result);
					}
					break;
				case "type":
				case "toggle":
					// type and toggle both go through Enter; a missing value becomes the empty
					// string.
					Player.Enter(words[1], words.Count > 2 ? words[2] : "");
					break;
				case "touch":
					Player.Touch(Number(words[1]), Number(words[2]));
					break;
				case "drag":
					Player.Drag(Number(words[1]), Number(words[2]));
					break;
				case "release":
					Player.Release();
					break;
				case "key":
					// The key name is matched without regard to case.
					Player.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
					break;
				case "wait":
					// Without a number, wait runs for one second of game time.
					float seconds = words.Count > 1 ? Number(words[1]) : 1f;
					// The callback runs once a frame; returning true ends the wait early when the
					// game quits.
					Player.RunUntil(delegate
					{
						watch.Frame();
						return Player.QuitRequested;
					}, seconds);
					break;
				case "show":
					Console.WriteLine(Player.Show());
					break;
				case "sprites":
					foreach (string sprite in Player.VisibleSprites())
					{
						// The optional second word filters the list by prefix.
						if (words.Count < 2 || sprite.StartsWith(words[1]))
						{
							Console.WriteLine("  " + sprite);
						}
					}
					break;
				default:
					Console.WriteLine("unknown action: " + words[0]
						+ " (click Type.Method [args...] | type Type.field TEXT | toggle Type.field true|false | touch X Y | drag X Y | release | key NAME | wait SECONDS | show | sprites [NAME] | quit)");
					break;
			}
		}

		static float Number(string word)
		{
			// The invariant culture makes "0.5" parse the same on every machine locale.
			return float.Parse(word, NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		/// <summary>Words split on blanks; "double quotes" keep a word with blanks together.</summary>
		static List<string> Split(string line)
		{
			// `type A.b "hello world"` gives [type, A.b, hello world]; quote marks are dropped,
			// and an unclosed quote runs to the end of the line.
			List<string> words = new List<string>();
			StringBuilder word = null;
			bool quoted = false;
			foreach (char c in line)
			{
				if (c == '"')
				{
					quoted = !quoted;
					// A quote starts a word even with nothing in it, so "" yields an empty word.
					if (word == null)
					{
						word = new StringBuilder();
					}
				}
				else if (char.IsWhiteSpace(c) && !quoted)
				{
					if (word != null)
					{
						words.Add(word.ToString());
						word = null;
					}
				}
				else
				{
					if (word == null)
					{
						word = new StringBuilder();
					}
					word.Append(c);
				}
			}
			// The last word has no blank after it, so it is added here.
			if (word != null)
			{
				words.Add(word.ToString());
			}
			return words;
		}
	}
}
