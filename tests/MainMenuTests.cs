/*
 * Drives the main menu scene with taps, keys and saved prefs, then checks the GUI lines it draws
 * and the level it loads. Each test sets inspector values through Menu. Menu hooks Player.Inspect
 * before Player.Load(0), so the values are on the MainMenu when the scene loads, and then runs one
 * frame. Tests that open one of the menu's screens close it with EscapeReturnsToTheMainMenu, which
 * checks that Escape only steps back to the main menu.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests : Scene
{
	// The menu scene with the inspector's values, after its first frame.
	static MainMenu Menu(Action<MainMenu> inspector = null)
	{
		// The assignment replaces any earlier hook rather than adding to it. Only a MainMenu
		// reaches the inspector, and with no inspector the hook does nothing.
		Player.Inspect = c => { if (c is MainMenu menu && inspector != null) inspector(menu); };
		Player.Load(0);
		Frames();
		return MainMenu.Instance;
	}

	// Escape on one of the menu's screens goes back to the main menu and does not quit.
	static void EscapeReturnsToTheMainMenu(MainMenu menu)
	{
		Player.Key(KeyCode.Escape);
		Frames();
		Assert.Equal(InterfaceMode.MainMenu, menu.Mode);
		Assert.False(Player.Quitted);
	}

	[Fact]
	public void StartMenuDrawsPlayOptionsAndCloseAndPlayLoadsTheFirstLevel()
	{
		Menu(m => m.MainMenuBackground = new Texture2D(1, 1) { name = "back" });
		Assert.NotNull(Gui("texture back (0, 0, 800, 480)"));
		Assert.NotNull(Gui("label \"Play\" (280, 360, 240, 90)"));
		Assert.NotNull(Gui("button OptionsButton"));
		Assert.NotNull(Gui("button CloseButton"));
		Tap(600, 400);
		// The menu is scene 0, so Play loads scene 1, the next one in the build list.
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void EscapeAndCloseQuitExceptOnTheIPhone()
	{
		Menu();
		Player.Key(KeyCode.Escape);
		Frames();
		Assert.True(Player.Quitted);
		// Reset clears the scene list along with the rest, so the list is set again before the
		// platform changes and the menu reloads.
		Player.Reset();
		Player.SetScenes(Program.Scenes, Program.Fill);
		Player.Platform = RuntimePlatform.IPhonePlayer;
		Menu();
		Assert.Null(Gui("button CloseButton"));
		Player.Key(KeyCode.Escape);
		Frames();
		Assert.False(Player.Quitted);
	}

	[Fact]
	public void LevelChoiceLoadsOpenLevelsLocksThosePastCompletedAndBackOrEscapeReturn()
	{
		// With one level completed, the third of the three levels is drawn as LockedButton. A tap
		// at its centre (445 + 30, 195 + 30) loads nothing and leaves scene 0.
		PlayerPrefs.SetInt("completed", 1);
		Texture2D level = new Texture2D(1, 1) { name = "level" };
		MainMenu menu = Menu(m => { m.LevelChange = true; m.LockedLevels = true; m.Levels = new[] { level, level, level }; });
		Tap(400, 400);
		Assert.Equal(InterfaceMode.LevelSelect, menu.Mode);
		// The level-select screen draws only on the next frame, so the Gui check needs one.
		Frames();
		Assert.NotNull(Gui("button LockedButton (445, 195, 60, 60)"));
		Tap(475, 225);
		Assert.Equal(0, Application.loadedLevel);
		// The top-right corner is the back button here and on the multiplayer choice screen.
		Tap(760, 40);
		Assert.Equal(InterfaceMode.MainMenu, menu.Mode);
		Tap(400, 400);
		EscapeReturnsToTheMainMenu(menu);
		Tap(400, 400);
		// This tap is 90 pixels left of the locked slot's centre. It lands on the open second slot
		// and loads scene 2.
		Tap(385, 225);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void SettingsToggleMusicSoundAndControlsAndAreReadBackAtTheNextStart()
	{
		MainMenu menu = Menu(m => m.ControlsChoice = true);
		// The toggle is preset to false so that its flip to true shows.
		Interface.UseAccelerometer = false;
		Tap(40, 40);
		Assert.Equal(InterfaceMode.Settings, menu.Mode);
		// Turning music off also disables the menu's own audio source, and the tap plays the click
		// clip.
		Tap(310, 240);
		Assert.False(MusicPlayer.Enabled);
		Assert.False(menu.audio.enabled);
		Assert.True(Logged("audio: clip at point click"));
		Tap(490, 240);
		Assert.False(SoundPlayer.Enabled);
		// The log is cleared so that the next check sees only the controls tap, which plays no
		// clip.
		Player.Log.Clear();
		Tap(400, 390);
		Assert.True(Interface.UseAccelerometer);
		Assert.False(Logged("clip at point"));
		EscapeReturnsToTheMainMenu(menu);

		// The live values are set to the opposite of the saved choices before reloading. The
		// asserts after the load can pass only if the menu reads the saved choices back.
		MusicPlayer.Enabled = SoundPlayer.Enabled = true;
		Interface.UseAccelerometer = false;
		Player.Load(0);
		Assert.False(MusicPlayer.Enabled);
		Assert.False(SoundPlayer.Enabled);
		Assert.True(Interface.UseAccelerometer);
	}

	[Fact]
	public void OneMultiplayerModeLoadsItsSceneAtOnceAndTwoOfferTheChoiceThatBackOrEscapeLeaves()
	{
		// This list puts the two loaders at indices 2 and 3, so loadedLevel shows which
		// multiplayer mode started.
		Player.SetScenes(new[] { "menu", "yard", "BTNetworkLoader", "WFNetworkLoader" }, Program.Fill);
		Menu(m => m.WFMultiplayer = true);
		Assert.NotNull(Gui("label \"Single player\""));
		// With only WF enabled, the multiplayer tap skips the choice screen and loads
		// WFNetworkLoader, at index 3.
		Tap(600, 315);
		Assert.Equal(3, Application.loadedLevel);

		MainMenu menu = Menu(m => m.WFMultiplayer = m.BTMultiplayer = true);
		Tap(600, 315);
		Assert.Equal(InterfaceMode.MultiplayerSelect, menu.Mode);
		Tap(760, 40);
		Assert.Equal(InterfaceMode.MainMenu, menu.Mode);
		Tap(600, 315);
		EscapeReturnsToTheMainMenu(menu);
		Tap(600, 315);
		// On the choice screen the left tap picks BTNetworkLoader, at index 2.
		Tap(300, 240);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void BannerIsDrawnInTheBottomStripAndFullScreenEndsAboveIt()
	{
		// The shipped resources are copied into a new folder so that banner.txt can be added
		// without touching the shipped folder.
		string shipped = Player.ResourcesFolder, folder = Path.Combine(Path.GetTempPath(), "banner-" + Guid.NewGuid());
		foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file.Replace(shipped, folder)));
			File.Copy(file, file.Replace(shipped, folder));
		}
		File.WriteAllText(Path.Combine(folder, "banner.txt"), "true");
		Player.ResourcesFolder = folder;
		try
		{
			// Reinit runs after the folder swap, so Interface reads the banner setting from the
			// new folder.
			Interface.Reinit();
			Menu();
			// The banner takes a 75-pixel strip off the 480-pixel screen, so full screen ends at
			// 405.
			Assert.Equal(405, Interface.FullScreen.height);
			Assert.NotNull(Gui("texture banner (0, 405, 800, 75)"));
			Assert.NotNull(Gui("button \"\" (190, 285, 420, 90)"));
		}
		finally
		{
			Player.ResourcesFolder = shipped;
		}
	}

	[Fact]
	public void MenuTextsComeFromTheSystemLanguagesTable()
	{
		// The language is set before Menu so that the menu's first frame already draws the Russian
		// table's texts.
		Localizator.defaultLanguage = SystemLanguage.Russian;
		Menu(m => m.BTMultiplayer = true);
		Assert.NotNull(Gui("label \"Одиночная игра\""));
		Assert.NotNull(Gui("label \"Мультиплеер\""));
	}
}
