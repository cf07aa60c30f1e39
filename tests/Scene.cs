using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene on the engine stand-in.
public abstract class Scene
{
	protected static readonly string[] Scenes = { "menu", "yard", "eat", "play", "walk", "sleep" };

	protected Scene()
	{
		Player.Reset();
		Player.PrefsFile = null;
		Localizator.defaultLanguage = SystemLanguage.English;
		MusicPlayer.Enabled = true;
		SoundPlayer.Enabled = true;
		Player.SetScenes(Scenes, Fill);
		// A test with a banner leaves its height in Interface, whose Reinit keeps it without one.
		typeof(Interface).GetField("_bannerSizeY", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
		Interface.Reinit();
	}

	// The build's scenes, filled as the example host fills them.
	protected static void Fill(int index)
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		if (index == 0)
		{
			new GameObject("Menu").AddComponent<MainMenu>();
			new GameObject("Music").AddComponent<MusicPlayer>();
			return;
		}
		new GameObject("Interface").AddComponent<UserInterface>();
		GameObject horse = new GameObject("Horse");
		if (index == 1)
			horse.AddComponent<HorseButtScript>();
		else
			horse.AddComponent<Animation>();
		if (index == 2)
			horse.AddComponent<Eat>();
		if (index == 3)
		{
			horse.AddComponent<AudioSource>();
			horse.AddComponent<Play>().heidh = (AudioClip)Player.Asset("Sounds/heidh", typeof(AudioClip));
		}
		if (index == 4)
			horse.AddComponent<HorseCaracter>();
		if (index == 5)
			horse.AddComponent<Sleep>();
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
