/*
 * Routes analytics log lines to a logger obtained with the "AMAnalytics: " tag.
 */
using UnityEngine;
using AMLogging;

namespace AMAnalytics {
	public class AMLog {

		static AMLogger amLogger = AMLogger.GetInstance ("AMAnalytics: ");
	    
		public static void WriteLine(string log) {
			amLogger.Log(log);
		}
	}
}
