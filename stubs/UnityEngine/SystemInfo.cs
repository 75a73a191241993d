// Stand-in for UnityEngine.SystemInfo (Unity engine): this machine's values; the device id is made
// once and kept in PLAYER_DATA/device-id.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				string path = Path.Combine(StandIn.Settings.DataDir, "device-id");
				if (File.Exists(path))
				{
					string id = File.ReadAllText(path).Trim();
					if (id.Length > 0)
						return id;
				}
				string made = Guid.NewGuid().ToString("N");
				File.WriteAllText(path, made);
				return made;
			}
		}

		public static string deviceModel
		{
			get
			{
				string model = ReadLine("/sys/devices/virtual/dmi/id/product_name", null);
				return string.IsNullOrEmpty(model) ? Environment.MachineName : model;
			}
		}

		public static string processorType
		{
			get
			{
				string name = ReadLine("/proc/cpuinfo", "model name");
				return string.IsNullOrEmpty(name) ? RuntimeInformation.ProcessArchitecture.ToString() : name;
			}
		}

		// the first line of a file, or the value of its first "key : value" line with that key
		static string ReadLine(string path, string key)
		{
			try
			{
				foreach (string line in File.ReadLines(path))
				{
					if (key == null)
						return line.Trim();
					int colon = line.IndexOf(':');
					if (colon > 0 && line.Substring(0, colon).Trim() == key)
						return line.Substring(colon + 1).Trim();
				}
			}
			catch (IOException) { }
			catch (UnauthorizedAccessException) { }
			return null;
		}
	}
}
