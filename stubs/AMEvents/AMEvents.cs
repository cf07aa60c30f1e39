// Stand-in for the ad plugin's AMEvents class (ads are not rebuilt; there is no ad network here):
// only the members this game's scripts call. It starts at once, shows no start popup and has no interstitial loaded.
using System;
using UnityEngine;

namespace AMEvents
{
	public class AMEvents
	{
		public static event Action<string, float> ChangeStatus;
		public static event Action EndShowStatus;

		public static void isInitPlugin(Action callback)
		{
			callback();
		}

		public static bool isShowStartPopup()
		{
			return false;
		}

		public static void SetStatus(string[] statuses, bool show)
		{
			foreach (string status in statuses)
				if (ChangeStatus != null)
					ChangeStatus(status, 1);
			if (EndShowStatus != null)
				EndShowStatus();
		}

		public static bool IsInterstitialLoaded()
		{
			return false;
		}

		public static void ShowMandatoryInterstitial()
		{
			Debug.Log("AMEvents: no interstitial is loaded");
		}
	}
}
