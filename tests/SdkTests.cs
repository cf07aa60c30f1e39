/*
 * Covers the SDK, analytics and helper scripts: config parsing, banner timers, native event calls
 * as they show in Player.Log, ad events, the loading screen, social buttons, XML paths and random
 * picks. WithResources points Player.ResourcesFolder at a temporary folder that holds only the
 * given files. It then runs the body and finally restores the shipped folder, calls
 * Interface.Reinit and deletes the temporary folder. Tests that change the SDK's statics reset
 * them in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AMAnalytics;
using AMConfigsParser;
using AMEvents;
using UnityEngine;
using Xunit;
using SDK = AMSDK.AMSDK;

public class SdkTests : Scene
{
	// Runs body with Resources in a new folder of these name, text pairs, then puts the shipped one back.
	static void WithResources(Action body, params string[] files)
	{
		string shipped = Player.ResourcesFolder, folder = Directory.CreateTempSubdirectory().FullName;
		Interface.Reinit();
		// The params come in pairs: an even index is a file name and the next index is that file's
		// text.
		for (int i = 0; i < files.Length; i += 2)
			File.WriteAllText(Path.Combine(folder, files[i]), files[i + 1]);
		Player.ResourcesFolder = folder;
		try { body(); }
		finally { Player.ResourcesFolder = shipped; Interface.Reinit(); Directory.Delete(folder, true); }
	}

	[Fact]
	public void ConfigParserGivesItsValuesAndEndsUnloadedOnABrokenOrMissingConfig()
	{
		// The three cases are a full config, a truncated one and no config file at all.
		foreach (string config in new[] { "{\"bundle\": \"org.my.game\", \"language\": [\"de\"], \"unlock\": true}", "{\"bundle\": ", null })
			WithResources(() =>
			{
				int ended = 0;
				new GameObject("AMConfigsParser").AddComponent<AMParseJsonConfig>();
				// A callback given before the parse ends and one given after it both run, so ended
				// reaches 2 even when the config is broken or missing.
				AMParseJsonConfig.isParseEnd(() => ended++);
				Frames(2);
				AMParseJsonConfig.isParseEnd(() => ended++);
				AMBuildParams p = new AMBuildParams();
				Assert.Equal(2, ended);
				Assert.Equal(config != null && config.EndsWith("}") ? "org.my.game de True" : "unloaded", p._loaded ? p.bundle + " " + string.Join(",", p.language) + " " + p.unlock : "unloaded");
			}, config == null ? new string[0] : new[] { "AMConfig.txt", config });
	}

	[Fact]
	public void AmsdkCallsTheLatestBannerCallbackWhileItLivesThenRemovesItself()
	{
		new GameObject("AMSDK").AddComponent<SDK>();
		List<string> calls = new List<string>();
		// Of the two timers, only the later callback runs, once, with false. The SDK then removes
		// its object and leaves an AMConfigsParser behind.
		SDK.StartTimerDisplayedBanner(Player.FrameTime, shown => calls.Add("first " + shown));
		SDK.StartTimerDisplayedBanner(Player.FrameTime, shown => calls.Add("second " + shown));
		Frames(3);
		Assert.Equal(new[] { "second False" }, calls);
		Assert.Null(Player.Find("AMSDK"));
		Assert.NotNull(Player.Find("AMConfigsParser"));
	}

	[Fact]
	public void BannerTimerTicksOnceAFrameKeepingTheOvershootAndHonoursCcIntervalUntilStopped()
	{
		GameObject parsing = new GameObject("AMConfigsParser");
		parsing.AddComponent<AMParseJsonConfig>();
		Player.MakePrefab(parsing); // a parse that never ends keeps the SDK
		try
		{
			new GameObject("AMSDK").AddComponent<SDK>();
			Frames();
			int ticks = 0;
			// Each tick keeps the time past 0.047. The tick at 0.06 leaves 0.013, and the tick at
			// 0.10 leaves 0.006. The next 0.04 falls short, so the third tick comes at 0.16.
			SDK.StartTimerDisplayedBanner(0.047f, shown => ticks++);
			Frames(10);
			Assert.Equal(4, ticks); // at 0.06, 0.10, 0.16 and 0.20 s
			// At a time scale of 5, each frame covers 0.1 s of game time, yet the timer still
			// ticks at most once per frame, so it gives 2 ticks in 2 frames.
			Time.timeScale = 5;
			Frames(2);
			Assert.Equal(6, ticks);
			Time.timeScale = 1;
			// With custom code enabled, ccInterval 0 replaces the interval of 5. The timer ticks
			// in each of the 3 frames, then stops, giving 9.
			AMSDK.AMTimer.customCodeEnable = true;
			AMSDK.AMTimer.ccInterval = 0;
			SDK.StartTimerDisplayedBanner(5, shown => ticks++);
			Frames(3);
			SDK.StopTimerDisplayedBanner();
			Frames(3);
			Assert.Equal(9, ticks);
		}
		finally
		{
			// These statics outlive the test, and the Scene constructor does not reset them.
			AMSDK.AMTimer.customCodeEnable = false;
			AMParseJsonConfig.instance = null;
		}
	}

	[Fact]
	public void AnalyticsLiteMakesTheOnlyConfigParserThenRemovesItself()
	{
		new GameObject("Analytics").AddComponent<AMAnalyticsLite.AMAnalyticsLite>();
		new GameObject("AMSDK").AddComponent<SDK>();
		Frames(2);
		Assert.Single(GameObject.FindObjectsOfType(typeof(AMParseJsonConfig)));
		Assert.Null(Player.Find("Analytics"));
		Assert.Null(Player.Find("AMSDK"));
	}

	[Fact]
	public void NativeInfoCallsReachTheJavaBridgeAndAmLogWrites()
	{
		NativeInfo.StartApp();
		NativeInfo.PauseApp();
		NativeInfo.ResumeApp();
		NativeInfo.startScene(2, "eat");
		NativeInfo.buttonClick("Play");
		NativeInfo.lootAppend("apple", 3);
		NativeInfo.lootConsume("apple", 1, "horse");
		NativeInfo.startLevel("w", "m");
		NativeInfo.levelWin("w", "m");
		NativeInfo.levelLose("w", "m");
		NativeInfo.gameOver("m");
		NativeInfo.inappShopButtonClick();
		NativeInfo.inappItemButtonClick("hay", "id");
		NativeInfo.inappPurchaseCompleted("id");
		NativeInfo.inappPurchaseFailed("id");
		NativeInfo.inappPurchaseCancelled("id");
		NativeInfo.inappPurchaseRefunded("id");
		NativeInfo.inappPurchaseRestored(true);
		NativeInfo.Custom("x=1");
		AMLog.WriteLine("done");
		string start = "Listener.onApplicationStart(com.unity3d.player.UnityPlayer.currentActivity)|";
		// Pause sends onApplicationStop and resume sends a start again. lootConsume's arguments
		// reach the event as item, target, count.
		Assert.Equal(start + "Listener.onApplicationStop()|" + start + "StartSceneEvent(2, eat)|ButtonClickEvent(Play)|LootAppendEvent(apple, 3)|"
			+ "LootConsumeEvent(apple, horse, 1)|StartLevelEvent(w, m)|WinLevelEvent(w, m)|LevelLoseEvent(w, m)|GameOverEvent(m)|"
			+ "InAppShopButtonClickEvent()|InAppItemButtonClickEvent(hay, id)|InAppPurchaseCompletedEvent(id)|InAppPurchaseFailedEvent(id)|"
			+ "InAppPurchaseCanceledEvent(id)|InAppPurchaseRefundedEvent(id)|InAppPurchaseRestoredEvent(True)|CustomEvent(x=1)|AMAnalytics: done",
			string.Join("|", Player.Log).Replace("com.am.analytics.Lifecycle", "").Replace("com.am.analytics.EventGenerator.generate", ""));
	}

	[Fact]
	public void NativeInfoLogsABridgeFailureAndGoesOn()
	{
		// On the iPhone, creating the Java object throws. Each call logs the error and returns, so
		// both calls are logged.
		Player.Platform = RuntimePlatform.IPhonePlayer;
		NativeInfo.StartApp();
		NativeInfo.PauseApp();
		Assert.Equal(2, Player.Log.Count(line => line.StartsWith("error: NativeInfo: System.Exception: AndroidJavaObject: no Java VM")));
	}

	[Fact]
	public void AdEventsReachTheirListenersAndTheAdPlugin()
	{
		string heard = "";
		Func<string, Action> hear = s => () => heard += s;
		Action a = hear("a"), b = hear("b"), c = hear("c"), d = hear("d"), e = hear("e"), f = hear("f"), g = hear("g");
		Action fire = () =>
		{
			Ad.OnAdUnknown();
			Ad.Interstitial.OnInterstitialImpression();
			Ad.Interstitial.OnInterstitialLoaded();
			Ad.Interstitial.OnInterstitialUnknown();
			Ad.Banner.OnBannerClick();
			Ad.Banner.OnBannerImpression();
			Ad.Banner.OnBannerUnknown();
		};
		// Firing with no listeners attached must not throw.
		fire(); // no listeners yet
		Ad.Unknown += a; Ad.Interstitial.Impression += b; Ad.Interstitial.Loaded += c; Ad.Interstitial.Unknown += d;
		Ad.Banner.Click += e; Ad.Banner.Impression += f; Ad.Banner.Unknown += g;
		fire();
		// The handlers are removed so that the static events carry nothing into other tests.
		Ad.Unknown -= a; Ad.Interstitial.Impression -= b; Ad.Interstitial.Loaded -= c; Ad.Interstitial.Unknown -= d;
		Ad.Banner.Click -= e; Ad.Banner.Impression -= f; Ad.Banner.Unknown -= g;
		Assert.Equal("abcdefg", heard);
		Assert.False(Ad.Interstitial.IsInterstitialLoaded());
		Ad.Interstitial.ShowMandatoryInterstitial();
		Assert.True(Logged("AMEvents: no interstitial is loaded"));
	}

	[Fact]
	public void LoadingScreenShowsLoadingAndLoadsTheNextLevel()
	{
		new GameObject("Loading").AddComponent<DefaultFakeUpdate>();
		Frames();
		// After one frame the loader shows its label and has already loaded scene 1.
		Assert.Equal("label \"Loading\" (320, 208, 200, 80)", Gui("label"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LoadingScreenInDebugModeShowsThePluginStatusesThenLoadsAfterTheLast()
	{
		new GameObject("Loading").AddComponent<DefaultFakeUpdate>().debugMode = true;
		string shown = "";
		// The label is sampled at frames 5, 30, 55, 80, 105 and 130. The dots grow to three while
		// the scene stays 0, and the load comes within the next 10 frames.
		for (int frame = 1; frame <= 130; frame++, Frames())
			if (frame % 25 == 5)
				shown += Gui("label").Split('"')[1] + Application.loadedLevel + " ";
		Assert.Equal("Loading0 Loading.0 Loading..0 Loading...0 Loading...0 Loading...0 ", shown);
		Frames(10);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SocialButtonsOpenTheLinksOfTheBundlesLine()
	{
		WithResources(() =>
		{
			new GameObject("Social").AddComponent<SocialButtons>();
			Frames();
			Tap(40, 435);
			Tap(760, 435);
			// The line is picked by the bundle's leading part, org.my. The left and right taps
			// open its Facebook and Twitter links in that order.
			Assert.Equal("Application.OpenURL fb.my|Application.OpenURL tw.my", string.Join("|", Player.Log));
		}, "links.txt", "org.other;fb.other;tw.other\norg.my;fb.my;tw.my\n", "bundle.txt", "org.my.game");
	}

	[Fact]
	public void SocialButtonsDrawOnlyTheLinkedPartsOfAMatchingLine()
	{
		foreach (string bundle in new[] { "org.none.game", "org.tw.game" })
			WithResources(() =>
			{
				new GameObject("Social").AddComponent<SocialButtons>();
				Frames();
				// An empty Facebook field leaves only the Twitter button. A bundle that matches no
				// line draws nothing.
				Assert.Equal(bundle == "org.tw.game" ? "button twitterButton (730, 405, 60, 60)" : "", string.Join("|", Player.Gui));
			}, "links.txt", "org.tw;;tw.link", "bundle.txt", bundle);
	}

	[Fact]
	public void InterfaceHoldsTheBundleIdOfBundleTxt()
	{
		WithResources(() =>
		{
			Interface.Reinit();
			Assert.Equal("org.my.game", Interface.BundleID);
		}, "bundle.txt", "org.my.game");
	}

	[Fact]
	public void XmlPathsFollowNodesAndListsAndListsPushAndPop()
	{
		XMLNode root = new XMLNode(), horse = new XMLNode(), foal = new XMLNode(), pony = new XMLNode();
		XMLNodeList horses = new XMLNodeList(), foals = new XMLNodeList();
		root["horses"] = horses;
		horse["foals"] = foals;
		foal["name"] = "Dot";
		Assert.Equal(1, horses.Push(horse));
		Assert.Equal(2, horses.Push(pony));
		foals.Push(foal);
		// Paths split on '>', and numeric parts index into lists. Push returns the new count, Pop
		// removes the last item, and a missing key gives null.
		Assert.Equal("Dot", root.GetValue("horses>0>foals>0>name"));
		Assert.Same(pony, root.GetNode("horses>1"));
		Assert.Same(foals, root.GetNodeList("horses>0>foals"));
		Assert.Null(root.GetValue("cats"));
		Assert.Same(pony, horses.Pop());
		Assert.Equal(new object[] { horse }, horses.ToArray());
	}

	[Fact]
	public void RandomPicksStayInBoundsAndReachEveryItem()
	{
		RandomFactory factory = new RandomFactory { Objects = new[] { new GameObject("a"), new GameObject("b"), new GameObject("c") } };
		int[] numbers = { 1, 2, 3 };
		IEnumerable<int> range = Enumerable.Range(0, 300);
		// Three hundred draws reach every item. Rnd works both on an array and on a lazy sequence.
		Assert.Equal("abc", string.Concat(range.Select(i => factory.GetRandom().name).Distinct().OrderBy(s => s)));
		Assert.Equal("123", string.Concat(range.Select(i => numbers.Rnd()).Distinct().OrderBy(n => n)));
		Assert.Equal("123", string.Concat(range.Select(i => numbers.Where(n => n > 0).Rnd()).Distinct().OrderBy(n => n)));
		Assert.Equal("c", factory.Get(2).name);
		// Indexes out of range and an empty list give null instead of throwing.
		Assert.True(factory.Get(3) == null && factory.Get(-1) == null && new RandomFactory { Objects = new GameObject[0] }.GetRandom() == null);
	}

	[Fact]
	public void InterfaceChildExampleDrawsTestInTheCentralThird()
	{
		new GameObject("Example").AddComponent<InterfaceChildExample>();
		Frames();
		// On the 800 × 480 screen, 266 is 800 / 3 with the fraction dropped and 160 is 480 / 3.
		Assert.Equal("button \"TEST\" (266, 160, 266, 160)", Gui("button"));
	}
}
