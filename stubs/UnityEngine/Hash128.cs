// Stand-in for UnityEngine.Hash128 (Unity engine): a 128-bit hash kept as 32 hex digits.
using System;

namespace UnityEngine
{
	public struct Hash128 : IEquatable<Hash128>
	{
		string m_Hex;   // 32 lowercase hex digits, or null for the zero hash

		public static Hash128 Parse(string hashString)
		{
			Hash128 h;
			string s = (hashString ?? "").Trim().ToLowerInvariant();
			if (s.Length > 32)
				s = s.Substring(0, 32);
			foreach (char c in s)
			{
				if (!Uri.IsHexDigit(c))
				{
					s = "";
					break;
				}
			}
			h.m_Hex = s.PadLeft(32, '0');
			return h;
		}

		public bool isValid { get { return Hex != new string('0', 32); } }

		string Hex { get { return m_Hex ?? new string('0', 32); } }

		public static bool operator ==(Hash128 a, Hash128 b) { return a.Hex == b.Hex; }
		public static bool operator !=(Hash128 a, Hash128 b) { return a.Hex != b.Hex; }

		public bool Equals(Hash128 o) { return Hex == o.Hex; }
		public override bool Equals(object o) { return o is Hash128 && Equals((Hash128)o); }
		public override int GetHashCode() { return Hex.GetHashCode(); }
		public override string ToString() { return Hex; }
	}
}
