/*
 * Short-lived MonoBehaviour that makes sure the JSON config parser exists, registers for the end
 * of parsing, then destroys its own GameObject.
 */
using UnityEngine;
using AMConfigsParser;
using AMLogging;

namespace AMAnalyticsLite {
	public class AMAnalyticsLite: MonoBehaviour {
    	
    	public static AMAnalyticsLite Instance = null;

    	AMLogger amLogger = AMLogger.GetInstance ("AMAnalyticsLite: ");

		private static string[] PERMISSION_PAYMENT = new string[]{"_ALL"};

		void Start () {
			// Creates a host GameObject for the parser only when none exists, so a parser is
			// present before isParseEnd is called.
			if (AMConfigsParser.AMParseJsonConfig.instance == null) {
	            GameObject go = new GameObject ("AMConfigsParser");
				go.AddComponent(typeof(AMConfigsParser.AMParseJsonConfig));
	        }

			AMConfigsParser.AMParseJsonConfig.isParseEnd(Init);
		}

		void Init(){
			// Removes the whole GameObject, so the pause and quit handlers below stop receiving
			// Unity callbacks.
			Destroy (gameObject);
		}

		void OnApplicationQuit()
		{
			PauseApp ();
		}
		 
		void Update()
		{
		}

		void OnApplicationPause (bool isPause) {
			if (isPause){
				PauseApp ();
			} else {
				ResumeApp ();
			}
		}

		void StartAnalytics()
		{
		}

		void PauseApp()
		{
		}

		void ResumeApp()
		{
		}
	}
}
