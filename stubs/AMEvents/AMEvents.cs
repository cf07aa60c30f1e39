// Stand-in for the ad plugin's AMEvents class (ads are not rebuilt; there is no ad network here):
// only the members this game's scripts call. It starts at once, shows no start popup and has no interstitial loaded.
// Statuses it is asked to show follow one another half a second apart, the end of the show coming with the last.
using System;
using System.Collections.Generic;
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
			float at = Time.time;
			foreach (string status in statuses)
			{
				Player.invokes.Add(new KeyValuePair<float, Action>(at, () => { if (ChangeStatus != null) ChangeStatus(status, 1); }));
				at += 0.5f;
			}
			Player.invokes.Add(new KeyValuePair<float, Action>(at - 0.5f, () => { if (EndShowStatus != null) EndShowStatus(); }));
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
