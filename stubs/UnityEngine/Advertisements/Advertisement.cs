// Stand-in for UnityEngine.Advertisements.Advertisement (the Unity Ads service): shows nothing and
// answers at the next frame with the result the setting ADS_RESULT names (Finished, Skipped or
// Failed; default Finished).
using System;
using UnityEngine.StandIn;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Show(string placementId, ShowOptions showOptions)
		{
			ShowResult result;
			if (!Enum.TryParse(Settings.Get("ADS_RESULT", "Finished"), true, out result))
				result = ShowResult.Finished;
			Player.Print("[Ads] " + placementId + ": " + result);
			Runtime.Post(() =>
			{
				if (showOptions != null && showOptions.resultCallback != null)
					showOptions.resultCallback(result);
			});
		}
	}
}
