/*
 * Prefixes each message with the text given to GetInstance and passes it to Debug.Log or
 * Debug.LogError; each GetInstance call makes a new logger.
 */
using System;
using UnityEngine;

namespace AMLogging {
	public class AMLogger {

		string prefix;

		AMLogger(string prefix) {
			this.prefix = prefix;
		}

		public static AMLogger GetInstance(string prefix) {
			return new AMLogger(prefix);
		}

		public void Log(string log) {
			Debug.Log(prefix + log);
		}

		public void LogException(Exception e) {
			Debug.LogError(prefix + e);
		}
	}
}
