using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene on the engine stand-in.
public abstract class Scene
{
	protected Scene()
	{
		Player.Reset();
		Player.PrefsFile = null;
		Localizator.defaultLanguage = SystemLanguage.English;
		MusicPlayer.Enabled = true;
		SoundPlayer.Enabled = true;
		// The build's scenes, filled by the example host.
		Player.SetScenes(Program.Scenes, Program.Fill);
		// A test with a banner leaves its height in Interface, whose Reinit keeps it without one.
		typeof(Interface).GetField("_bannerSizeY", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
		Interface.Reinit();
	}

	protected static void Frames(int count = 1)
	{
		for (int i = 0; i < count; i++)
			Player.Frame();
	}

	protected static void Tap(float x, float y)
	{
		Player.Click(x, y);
		Player.Frame();
	}

	protected static string Gui(string start)
	{
		return Player.Gui.FirstOrDefault(line => line.StartsWith(start));
	}

	protected static bool Logged(string text)
	{
		return Player.Log.Any(line => line.Contains(text));
	}
}
