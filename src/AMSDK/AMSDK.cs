/*
 * A Unity component that registers itself as the static Instance in Awake. In Start it makes sure
 * a config-parser component exists and passes LoadPlugin to isParseEnd; LoadPlugin destroys this
 * game object. The banner timer is an AMTimer that only this object's Update advances. Each tick
 * reports isBannerDisplayed, which returns false, as isAdsDisabled does. The scene, pause and
 * orientation handlers only log.
 */
using UnityEngine;
using System;

namespace AMSDK
{
	public class AMSDK : MonoBehaviour
	{
		public static AMSDK Instance = null;
		private bool isSdkInitialized;
		private static AMLogging.AMLogger amLogger = AMLogging.AMLogger.GetInstance ("AMSDK: ");

		private float time;
		private AMTimer timer = new AMTimer();
		private float currentTimescale = 1;
		private string currentLevel = String.Empty;
		private static string[] PERMISSION_PAYMENT = new string[]{"banner", "banner_inapp", "am_cross_sdk", "am_sdk_new_g", "am_cross_sdk_inapp", "am_sdk_new_g_inapp"};


		private static string appid = String.Empty;
		private static string posX = String.Empty;
		private static string posY = String.Empty;


		public void StartSDKWithoutGeo ()
		{
		}



		public static bool isAdsDisabled ()
		{
			return false;
		}

		public static bool isBannerDisplayed ()
		{
			return false;
		}

		public static void DisableAds ()
		{
	
		}

		/// <summary>
		/// Each call starts a new timer, so a new callback replaces the earlier one. The reported
		/// value is always false.
		/// </summary>
		public static void StartTimerDisplayedBanner (float interval, Action<bool> callback)
		{
			// Needs Instance to be set by Awake first; before that, this line throws a
			// NullReferenceException.
			Instance.timer = new AMTimer();
			Instance.timer.interval = interval;
			Instance.timer.start ();
			// The handler can be attached after start without missing a tick, since Tick is raised
			// only inside update.
			Instance.timer.Tick += () => {
				if(callback != null)
				callback(isBannerDisplayed ());
			};
		}

		public static void StopTimerDisplayedBanner ()
		{
			Instance.timer.stop ();
		}

		void Awake ()
		{
			Instance = this;
		}

		void Start ()
		{		
			if (AMConfigsParser.AMParseJsonConfig.instance == null) {
				new GameObject ("AMConfigsParser").AddComponent (typeof(AMConfigsParser.AMParseJsonConfig));

			}
		
			AMConfigsParser.AMParseJsonConfig.isParseEnd (LoadPlugin);
		}

		void LoadPlugin ()
		{
			// Once the object is destroyed, Update no longer runs, so a running banner timer stops
			// ticking.
			Destroy (this.gameObject);
		}

		void Update ()
		{

			timer.update ();
		}

		void HandleNewSceneEvent ()
		{
			amLogger.Log ("HandleNewSceneEvent");
		}

		void HandlePauseEvent ()
		{
			amLogger.Log ("HandlePauseEvent");
		
		}

		void HandleResumeEvent ()
		{
			amLogger.Log ("HandleResumeEvent");
		
		}

		void HandleApplicationInactiveEvent ()
		{
			amLogger.Log ("HandleApplicationInactiveEvent");
	
		}

		public void HandleOrientationChangeEvent ()
		{
			amLogger.Log ("HandleOrientationChangeEvent");
		}
	}
}
