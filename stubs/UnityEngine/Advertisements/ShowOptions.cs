// Stand-in for UnityEngine.Advertisements.ShowOptions (the Unity Ads service): the result callback.
using System;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}
}
