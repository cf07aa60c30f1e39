/*
 * Copies build settings from the static AMBuildParamsInside fields into a per-instance snapshot.
 * The constructor reads each static field once, so later changes to the statics leave an existing
 * AMBuildParams unchanged, and language gets its own array.
 */
using System;
using System.Collections.Generic;

namespace AMConfigsParser {
	public class AMBuildParams {
		public string bundle;
		public string innerID;
		public string platform;
		public string [] language;
		public string payment;
		public bool unlock;
		public bool hasBanner;
		public string build_type;
		public bool _loaded;


		public AMBuildParams(){
			bundle = AMBuildParamsInside.bundle;
			innerID = AMBuildParamsInside.innerID;
			platform = AMBuildParamsInside.platform;
			// A null or empty static array both become a zero-length array, so language on an
			// instance is never null; for example {"en","de"} becomes a new two-element copy.
			if (AMBuildParamsInside.language != null && AMBuildParamsInside.language.Length > 0) {
				this.language = new string[AMBuildParamsInside.language.Length];
				AMBuildParamsInside.language.CopyTo (this.language, 0);
			} else {
				this.language = new string[0];
			}
			payment = AMBuildParamsInside.payment;
			unlock = AMBuildParamsInside.unlock;
			hasBanner = AMBuildParamsInside.hasBanner;
			build_type = AMBuildParamsInside.build_type;

			_loaded = AMBuildParamsInside._loaded;
		}
	}

	public class AMBuildParamsInside {
		public static string bundle;
		public static string innerID;
		public static string platform;
		public static string [] language;
		public static string payment;
		public static bool unlock;
		public static bool hasBanner;
		public static string build_type;

		public static bool _loaded;
	}
}
