using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// In the game: the scenes reached from the menu.
public class GameTests : Scene
{
	static UserInterface Ui { get { return UserInterface.Instance; } }

	static AudioClip Clip(string path)
	{
		return (AudioClip)Player.Asset(path, typeof(AudioClip));
	}

	// From the start: the menu, its Play button, the yard.
	static void ToYard()
	{
		Player.Load(0);
		Frames();
		Tap(400, 400);
		Frames();
	}

	// Pause (760, 40); the centre buttons: Menu (310, 240), Restart (400, 240), Play or Next (490, 240).

	static string[] Played()
	{
		return Player.Log.Where(l => l.StartsWith("audio Music: play ")).Select(l => l.Substring(18)).ToArray();
	}

	[Fact]
	public void PauseButtonAndEscapeOpenTheGameMenuWhoseButtonsResumeRestartAndLeave()
	{
		ToYard();
		Ui.PauseTimeScale = 0.5f;
		Ui.LeftUpText = "3/5";
		Ui.CenterText = "Go";
		Tap(760, 40);
		Frames();
		Assert.Equal(0.5f, Time.timeScale);
		Assert.NotNull(Gui("button MenuButton"));
		Assert.NotNull(Gui("label \"3/5\""));
		Assert.NotNull(Gui("label \"Go\""));
		Tap(490, 240);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(InterfaceMode.Game, Ui.Mode);
		Player.Key(KeyCode.Escape);
		Frames();
		Assert.Equal(InterfaceMode.GameMenu, Ui.Mode);
		Assert.Equal(0.5f, Time.timeScale);
		Player.Key(KeyCode.Escape);
		Frames();
		Assert.Equal(InterfaceMode.Game, Ui.Mode);
		Assert.Equal(1, Time.timeScale);
		UserInterface first = Ui;
		Tap(760, 40);
		Tap(400, 240);
		Assert.NotSame(first, Ui);
		Assert.Equal(1, Application.loadedLevel);
		Tap(760, 40);
		Tap(310, 240);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void WinShowsTheLocalizedWinScreenPlaysItsSoundOnceStoresProgressAndNextLoadsTheNextLevel()
	{
		Localizator.defaultLanguage = SystemLanguage.Russian;
		ToYard();
		Ui.CompletedLevelStore = true;
		Ui.WinTimeScale = 0.5f;
		Ui.WinSound = Clip("Sounds/heidh");
		Player.Find("Interface").SendMessage("Win");
		Ui.Win();
		Frames();
		Assert.Single(Player.Log, l => l == "audio: clip at point heidh");
		Assert.NotNull(Gui("label \"Вы победили!\""));
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("completed"));
		Tap(490, 240);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void WinShowsFireworksInFrontOfTheCameraAndTheCupFrames()
	{
		ToYard();
		GameObject salut = new GameObject("Salut");
		salut.AddComponent<SpriteRenderer>();
		salut.AddComponent<SalutSprite>();
		Player.MakePrefab(salut);
		Ui.salutPrefab = salut;
		Ui.ShowFireworks = true;
		Ui.cupDelay = 0.1f;
		Ui.Win();
		Frames();
		Assert.NotNull(Gui("texture 0001 (350, 30, 450, 450)"));
		Assert.NotNull(Gui("texture 0001 (450, 30, -450, 450)"));
		Frames(3);
		Assert.NotNull(Gui("texture 0002"));
		Frames(6);
		Assert.NotNull(Gui("texture 0003"));
		SalutSprite s = null;
		for (int i = 0; i < 300 && s == null; i++)
		{
			Frames();
			s = (SalutSprite)Object.FindObjectsOfType(typeof(SalutSprite)).FirstOrDefault();
		}
		Frames();
		Assert.Same(Camera.main.transform, s.transform.parent);
		Assert.True(s.transform.localPosition.z >= 1);
		Assert.Equal("Salut1", s.GetComponent<SpriteRenderer>().sprite.name);
		Frames(8);
		Assert.False(s);
	}

	[Fact]
	public void WinKeepsHigherProgressNextGoesToTheGarageOrIsHiddenAtTheLastLevelAndEscapeLeaves()
	{
		PlayerPrefs.SetInt("completed", 3);
		ToYard();
		Ui.CompletedLevelStore = true;
		Ui.GarageScene = "sleep";
		Ui.Win();
		Frames();
		Assert.Equal(3, PlayerPrefs.GetInt("completed"));
		Tap(490, 240);
		Assert.Equal(5, Application.loadedLevel);
		Frames();
		Ui.LevelNumber = 5;
		Ui.Win();
		Frames();
		Assert.Null(Gui("button PlayButton"));
		Player.Key(KeyCode.Escape);
		Frames();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void LooseShowsGameOverPlaysItsSoundOnceAndItsButtonsRestartAndLeave()
	{
		ToYard();
		Ui.GameOverTimeScale = 0.5f;
		Ui.LooseSound = Clip("Sounds/heidh");
		Ui.Loose();
		Ui.Loose();
		Frames();
		Assert.Single(Player.Log, l => l == "audio: clip at point heidh");
		Assert.NotNull(Gui("label \"Game Over!\""));
		Assert.Null(Gui("button PlayButton"));
		Assert.Equal(0.5f, Time.timeScale);
		UserInterface first = Ui;
		Tap(400, 240);
		Frames();
		Assert.NotSame(first, Ui);
		Assert.Equal(InterfaceMode.Game, Ui.Mode);
		Ui.Loose();
		Frames();
		Tap(310, 240);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void OneMusicPlayerPlaysMenuThenGameTracksStopsOnWinAndGoesOnAfterRestart()
	{
		ToYard();
		MusicPlayer music = MusicPlayer.Instance;
		Frames(110);
		Assert.Equal(new[] { "MenuTrack", "GameTrack", "GameTrack" }, Played());
		Ui.Win();
		Frames();
		Player.Log.Clear();
		Frames(5);
		Assert.Empty(Played());
		Assert.False(music.audio.isPlaying);
		Tap(400, 240);
		Frames();
		Assert.True(music.audio.isPlaying);
		Tap(760, 40);
		Tap(310, 240);
		Frames(2);
		Assert.Same(music, Object.FindObjectsOfType(typeof(MusicPlayer)).Single());
		Assert.False(Logged("exception"));
	}

	[Fact]
	public void MusicIsSilentWhenSwitchedOffOrOnWP8AndFallsBackToTheMusicFolder()
	{
		ToYard();
		MusicPlayer.Enabled = false;
		Frames();
		Assert.False(MusicPlayer.Instance.audio.isPlaying);
		Player.Log.Clear();
		Player.Load(1);
		Frames(110);
		Assert.Empty(Played());
		Player.Reset();
		Player.Platform = RuntimePlatform.WP8Player;
		Player.Load(0);
		Frames(3);
		bool available = MusicPlayer.IsAvailable;
		MusicPlayer.IsAvailable = true;
		Assert.False(available);
		Assert.Empty(Played());
		Player.Reset();
		string shipped = Player.ResourcesFolder, folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(folder + "/Music/Menu");
		File.Copy(shipped + "/Music/Menu/MenuTrack.wav", folder + "/Music/Menu/MenuTrack.wav", true);
		Assert.True(Interface.Inited); // its textures come from the shipped folder
		Player.ResourcesFolder = folder;
		try
		{
			ToYard();
			Frames(100);
		}
		finally
		{
			Player.ResourcesFolder = shipped;
			Directory.Delete(folder, true);
		}
		Assert.Equal(new[] { "MenuTrack", "MenuTrack" }, Played());
	}

	[Fact]
	public void SoundsPlayByNameOrPartMuteTheMusicWhenForcedLogAnUnknownNameAndLoopOnlyOnce()
	{
		ToYard();
		Player.Log.Clear();
		SoundPlayer.PlaySound("click");
		SoundPlayer.PlaySound("eid");
		Assert.Equal(new[] { "audio: clip at point click", "audio: clip at point heidh" }, Player.Log);
		AudioSource music = MusicPlayer.Instance.audio;
		SoundPlayer.PlaySound("heidh", true);
		Frames(20);
		Assert.True(music.mute);
		Frames(10);
		Assert.False(music.mute);
		SoundPlayer.PlaySound("eid", true);
		Assert.True(music.mute);
		Frames(30);
		SoundPlayer.PlaySound("none");
		Assert.True(Logged("No sound founded: none"));
		SoundPlayer player = Ui.GetComponent<SoundPlayer>();
		Assert.True(player.PlayLoopSound("heidh"));
		Assert.False(player.PlayLoopSound("heidh"));
		Ui.GetComponents<AudioSource>()[1].Stop();
		Assert.True(player.PlayLoopSound("heidh"));
		Assert.Equal(2, Player.Log.Count(l => l == "audio Interface: play heidh (loop)"));
	}

	[Fact]
	public void WithSoundsOffNothingPlaysAndTheSceneAudioSourcesAreSwitchedOff()
	{
		PlayerPrefs.SetInt("SoundPlayer", 0);
		ToYard();
		Player.Find("Horse").SendMessage("Play");
		Frames(2);
		SoundPlayer.PlaySound("click");
		Assert.False(Ui.GetComponent<SoundPlayer>().PlayLoopSound("heidh"));
		Assert.True(Logged("audio Horse: can not play a disabled audio source"));
		Assert.False(Logged("clip at point") || Logged("one shot") || Logged("play heidh"));
		Assert.True(MusicPlayer.Instance.audio.isPlaying);
	}

	[Fact]
	public void HorseButtonsInTheYardLoadTheScenesWhereTheHorsePlaysItsClips()
	{
		ToYard();
		string[,] jobs = { { "Eat", "eat", "Hores_Eat (Loop)" }, { "Wallk", "walk", "Horse_Walk_Circle (Loop)" }, { "Sleep", "sleep", "Horse_Sleep (Loop)" }, { "Play", "play", "Horse_Game_with_Horse" } };
		for (int i = 0; i < 4; i++)
		{
			Player.Load(1);
			Frames();
			Player.Find("Horse").SendMessage(jobs[i, 0]);
			Frames(2);
			Assert.Equal(jobs[i, 1], Program.Scenes[Application.loadedLevel]);
			Assert.True(Logged("animation Horse: play " + jobs[i, 2]));
		}
		Assert.Single(Player.Log, l => l == "audio Horse: one shot heidh");
	}

	[Fact]
	public void CollectionerCountsTaggedHitsOnlyShowsThemAndWinsWhenAllAreCollected()
	{
		ToYard();
		GameObject boom = new GameObject("Boom"), a = new GameObject("A"), b = new GameObject("B"), rock = new GameObject("Rock");
		Player.MakePrefab(boom);
		a.tag = b.tag = "Coin";
		a.transform.position = new Vector3(1, 2, 3);
		Collectioner c = new GameObject("Collector").AddComponent<Collectioner>();
		c.ObjectTag = "Coin";
		c.ShowInfo = true;
		c.Explosion = boom;
		Frames();
		Player.Collide(c.gameObject, rock);
		Player.Collide(c.gameObject, a);
		Frames();
		Assert.True(rock);
		Assert.False(a);
		Assert.Equal(3, Player.Find("Boom(Clone)").transform.position.z);
		Assert.NotNull(Gui("label \"1/2\""));
		Assert.Equal(InterfaceMode.Game, Ui.Mode);
		Player.Collide(c.gameObject, b);
		Frames(2);
		Assert.NotNull(Gui("label \"You won!\""));
	}
}
