/*
 * Forwards app lifecycle changes and game events from Unity to Android Java classes through static
 * calls. StartApp looks up the current activity, reports the start to LifecycleListener and caches
 * the EventGenerator class in a shared static field. Each event method reuses that field, creating
 * it on first use if StartApp has not run, then calls one static generate method with its
 * arguments. Every bridge call sits in a try block whose catch logs the exception through amLogger
 * and returns, so a failed Java call never reaches the caller. SetParams fills the values that
 * GetAppID returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AMAnalytics;
using AMLogging;

namespace AMAnalytics {
	public class NativeInfo {

		/// <summary>
		/// Shared by every catch block below; each checks it for null before logging, so with no
		/// logger the exception is dropped without a trace.
		/// </summary>
		static AMLogger amLogger = AMLogger.GetInstance ("NativeInfo: ");

		static string appId = string.Empty;
		static string statUrl = string.Empty;
		static string deviceInfo = string.Empty;
		static string geoInfo = string.Empty;
		static string appInfo = string.Empty;
		static string payment = string.Empty;

		static List<string> ALLOWED_TYPES_OF_PAYMENT = new List<string>();

	    /// <summary>
	    /// Overwrites both values on every call, storing null or empty strings exactly as given.
	    /// </summary>
	    public static void SetParams(string _appID, string _payment){
			appId = _appID;
			payment = _payment;
	    }

		public static void StartApp()
		{
			try{

				AndroidJavaObject activity = null;
				
				// The using block disposes the UnityPlayer class handle right after
				// currentActivity is read; the activity reference itself stays in the local for
				// the call below.
				using (AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
				{
					activity = unity.GetStatic<AndroidJavaObject>("currentActivity");
				}

				// onApplicationStart receives the activity as its only argument, wrapped in an
				// object array for CallStatic.
				AndroidJavaClass lifecycleListener = new AndroidJavaClass("com.am.analytics.LifecycleListener");
		    	lifecycleListener.CallStatic ("onApplicationStart", new object[] {activity});

		    	// Caching the class here lets the event methods skip their own creation step; each
		    	// StartApp, including every resume, replaces it with a fresh handle.
		    	eventGenerator = new AndroidJavaClass ("com.am.analytics.EventGenerator");

			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}

		/// <summary>
		/// Reports a stop with no arguments; unlike StartApp it needs no activity and leaves
		/// eventGenerator cached.
		/// </summary>
		public static void PauseApp()
		{
			try{
				AndroidJavaClass lifecycleListener = new AndroidJavaClass("com.am.analytics.LifecycleListener");
		    	lifecycleListener.CallStatic ("onApplicationStop");
			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}

		/// <summary>
		/// Resuming repeats the whole start path, so LifecycleListener sees onApplicationStart
		/// again with the current activity.
		/// </summary>
		public static void ResumeApp()
		{
			StartApp ();
		}

		public static string GetAppID()
		{
			return appId;
		}

		/// <summary>
		/// Each getter returns its static field as is; the fields start as string.Empty, so a
		/// caller gets an empty string rather than null.
		/// </summary>
		public static string GetURL()
		{
			return statUrl;
		}

		public static string GetDeviceInfo()
		{
			return deviceInfo;
		}

		public static string GetGeoInfo()
		{
			return geoInfo;
		}

		public static string GetAppInfo(){
			return appInfo;
		}

		/// <summary>
		/// Handle to the Java event class shared by all event methods; null until StartApp or the
		/// first event call creates it.
		/// </summary>
		private static AndroidJavaClass eventGenerator;
		public static void startScene(int sceneID, string sceneName){
			try{
				// Lazy creation covers events sent before StartApp; if the constructor throws, the
				// field stays null and the next call tries again.
				if (eventGenerator == null) {
					eventGenerator = new AndroidJavaClass ("com.am.analytics.EventGenerator");
				}
		    	// sceneID is boxed as an int and sent ahead of sceneName to
		    	// generateStartSceneEvent.
		    	eventGenerator.CallStatic ("generateStartSceneEvent", new object[] {sceneID, sceneName});
			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}

		public static void buttonClick(string buttonName){
			try{
				if (eventGenerator == null) {
					eventGenerator = new AndroidJavaClass ("com.am.analytics.EventGenerator");
				}
		    	eventGenerator.CallStatic ("generateButtonClickEvent", new object[] {buttonName});
			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}

		public static void lootAppend(string name, int volume){
			try{
				if (eventGenerator == null) {
					eventGenerator = new AndroidJavaClass ("com.am.analytics.EventGenerator");
				}
		    	// System.Object[] is the same type as object[]; name goes first, then the boxed
		    	// volume.
		    	eventGenerator.CallStatic ("generateLootAppendEvent", new System.Object[]{name, volume});
			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}

		public static void lootConsume(string name, int volume, string target){
			try{
				if (eventGenerator == null) {
					eventGenerator = new AndroidJavaClass ("com.am.analytics.EventGenerator");
				}
		    	// Arguments go through params in the order name, target, volume, which differs
		    	// from this method's parameter order.
		    	eventGenerator.CallStatic ("generateLootConsumeEvent", name, target, volume);
			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}

		public static void startLevel(string name, string mode){
			try{
				if (eventGenerator == null) {
					eventGenerator = new AndroidJavaClass ("com.am.analytics.EventGenerator");
				}
		    	eventGenerator.CallStatic ("generateStartLevelEvent", new object[] {name, mode});
			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}

		public static void levelWin(string name, string mode){
			try{
				if (eventGenerator == null) {
					eventGenerator = new AndroidJavaClass ("com.am.analytics.EventGenerator");
				}
		    	// For example, levelWin("3", "hard") calls generateWinLevelEvent with "3" then
		    	// "hard".
		    	eventGenerator.CallStatic ("generateWinLevelEvent", new object[] {name, mode});
			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}

		public static void gameOver(string mode){
			try{
				if (eventGenerator == null) {
					eventGenerator = new AndroidJavaClass ("com.am.analytics.EventGenerator");
				}
		    	// Only the mode is sent; this event carries no level name.
		    	eventGenerator.CallStatic ("generateGameOverEvent", new object[] {mode});
			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}

		public static void levelLose(string name, string mode){
			try{
				if (eventGenerator == null) {
					eventGenerator = new AndroidJavaClass ("com.am.analytics.EventGenerator");
				}
		    	eventGenerator.CallStatic ("generateLevelLoseEvent", new object[] {name, mode});
			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}

		public static void inappShopButtonClick(){
			try{
				if (eventGenerator == null) {
					eventGenerator = new AndroidJavaClass ("com.am.analytics.EventGenerator");
				}
		    	// CallStatic with no arguments targets the Java method overload that takes none.
		    	eventGenerator.CallStatic ("generateInAppShopButtonClickEvent");
			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}

		public static void inappItemButtonClick(string name, string inappItemID){
			try{
				if (eventGenerator == null) {
					eventGenerator = new AndroidJavaClass ("com.am.analytics.EventGenerator");
				}
		    	eventGenerator.CallStatic ("generateInAppItemButtonClickEvent", new object[] {name, inappItemID});
			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}

		public static void inappPurchaseCompleted(string inappItemID){
			try{
				if (eventGenerator == null) {
					eventGenerator = new AndroidJavaClass ("com.am.analytics.EventGenerator");
				}
		    	eventGenerator.CallStatic ("generateInAppPurchaseCompletedEvent", new object[] {inappItemID});
			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}

		public static void inappPurchaseFailed(string inappItemID){
			try{
				if (eventGenerator == null) {
					eventGenerator = new AndroidJavaClass ("com.am.analytics.EventGenerator");
				}
		    	eventGenerator.CallStatic ("generateInAppPurchaseFailedEvent", new object[] {inappItemID});
			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}

		public static void inappPurchaseCancelled(string inappItemID){
			try{
				if (eventGenerator == null) {
					eventGenerator = new AndroidJavaClass ("com.am.analytics.EventGenerator");
				}
		    	// The Java method name uses the spelling Canceled, unlike this method's name.
		    	eventGenerator.CallStatic ("generateInAppPurchaseCanceledEvent", new object[] {inappItemID});
			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}

		public static void inappPurchaseRefunded(string inappItemID){
			try{
				if (eventGenerator == null) {
					eventGenerator = new AndroidJavaClass ("com.am.analytics.EventGenerator");
				}
		    	eventGenerator.CallStatic ("generateInAppPurchaseRefundedEvent", new object[] {inappItemID});
			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}

		public static void inappPurchaseRestored(bool result){
			try{
				if (eventGenerator == null) {
					eventGenerator = new AndroidJavaClass ("com.am.analytics.EventGenerator");
				}
		    	// The bool is boxed and passed to Java as a boolean argument.
		    	eventGenerator.CallStatic ("generateInAppPurchaseRestoredEvent", new object[] {result});
			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}

		public static void Custom(string data){
			try{
				if (eventGenerator == null) {
					eventGenerator = new AndroidJavaClass ("com.am.analytics.EventGenerator");
				}
		    	// data is forwarded as one string with no checks or parsing on this side.
		    	eventGenerator.CallStatic ("generateCustomEvent", new object[] {data});
			} catch (Exception e) {
				if (amLogger != null) {
		        	amLogger.LogException (e);
				}
			}
		}
	}
}
