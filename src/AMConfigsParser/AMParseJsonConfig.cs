/*
 * Reads the Resources text asset AMConfig as JSON into the static fields of AMBuildParamsInside
 * when Start runs, then runs the callbacks that were waiting for that parse. isParseEnd runs a
 * callback at once when the parse has ended, and otherwise queues it until Start finishes. Awake
 * clears the flag, so a callback given after a new Awake waits for that object's Start. If the
 * parse fails, the error is logged, _loaded stays false and the queued callbacks still run.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace AMConfigsParser {
	public class AMParseJsonConfig : MonoBehaviour {
		public static AMParseJsonConfig instance = null;

		static AMLogging.AMLogger amLogger = AMLogging.AMLogger.GetInstance ("AMParseJsonConfig: ");
		static bool parseEnd;
		static List<Action> callbacks = new List<Action>();

		void Awake () {
			instance = this;
			parseEnd = false;
		}

		void Start () {
			AMBuildParamsInside._loaded = false;
			try {
				TextAsset config = Resources.Load ("AMConfig") as TextAsset;
				JsonElement root = JsonDocument.Parse (config.text).RootElement;
				AMBuildParamsInside.bundle = GetString (root, "bundle");
				AMBuildParamsInside.innerID = GetString (root, "innerID");
				AMBuildParamsInside.platform = GetString (root, "platform");
				List<string> language = new List<string>();
				JsonElement element;
				if (root.TryGetProperty ("language", out element)) {
					foreach (JsonElement item in element.EnumerateArray ())
						language.Add (item.GetString ());
				}
				AMBuildParamsInside.language = language.ToArray ();
				AMBuildParamsInside.payment = GetString (root, "payment");
				// A missing or false unlock gives false. A value that is not a boolean throws,
				// which jumps to the catch and leaves the later fields unset.
				AMBuildParamsInside.unlock = root.TryGetProperty ("unlock", out element) && element.GetBoolean ();
				AMBuildParamsInside.hasBanner = root.TryGetProperty ("hasBanner", out element) && element.GetBoolean ();
				AMBuildParamsInside.build_type = GetString (root, "build_type");
				AMBuildParamsInside._loaded = true;
			} catch (Exception e) {
				amLogger.LogException (e);
			}
			parseEnd = true;
			List<Action> ended = new List<Action>(callbacks);
			callbacks.Clear ();
			foreach (Action callback in ended)
				callback ();
		}

		static string GetString (JsonElement root, string name) {
			JsonElement element;
			return root.TryGetProperty (name, out element) ? element.GetString () : null;
		}

		public static void isParseEnd (Action callback) {
			if (parseEnd)
				callback ();
			else
				callbacks.Add (callback);
		}
	}
}
