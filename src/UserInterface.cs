/*
 * Runs the in-level HUD as a mode machine built on ParentInterface. OnGUI draws the pause button,
 * pause menu, win screen or game-over screen for the current Mode, then the common text and
 * banner. Win and Loose switch Mode once and play their clip. Update toggles pause on Escape, or
 * loads scene 0 from an end screen. The menu, win and game-over screens set Time.timeScale on
 * every GUI pass.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserInterface : ParentInterface
{
	public static UserInterface Instance;

	public int LevelNumber = 1;

	public bool ShowOldScores;
	public bool CompletedLevelStore;

	public string GarageScene;

	public int OldScores;

	Texture2D PlayButton;
	Texture2D NextLevelButton;
	Texture2D PauseButton, MenuButton, RestartButton;

	public float PauseTimeScale;
	public float WinTimeScale;
	public float GameOverTimeScale;

	public bool ShowFireworks;
	public GameObject salutPrefab;
	List<Sprite> salut;
	Texture2D[] cup,leftCup;

	public float CupSize = 7.5f;
	public bool ShowCup = true;

	public AudioClip WinSound;
	public AudioClip LooseSound;

	void Awake()
	{
		// Other scripts reach this HUD through the static Instance; each new UserInterface
		// replaces it.
		Instance = this;
		Interface.LoadControlsSettings();

		if(MusicPlayer.Instance != null)
			MusicPlayer.Instance.PlayRandomTrack();

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Restores normal speed, since leaving through a menu or end screen can load a scene while
		// time is scaled.
		Time.timeScale = 1f;
	}

	public override void Start ()
	{
		base.Start();
		Mode = InterfaceMode.Game;
		Load();
	}

	private void Load()
	{
		Banner = Interface.GetTexture("banner");
		PlayButton = Interface.GetTexture("PlayButton");
		NextLevelButton = PlayButton;
		PauseButton = Interface.GetTexture("PauseButton");
		MenuButton = Interface.GetTexture("MenuButton");
		RestartButton = Interface.GetTexture("RestartButton");
		LoadWinAnimations();
	}

	private void LoadWinAnimations()
	{
		cup = Interface.GetTextures("00");
		// leftCup holds the same textures; SpawnCup draws it with a negative width to mirror it on
		// the left.
		leftCup = new Texture2D[cup.Length];
		for(int i = 0; i < cup.Length; i++)
		{
			leftCup[i] = cup[i];
		}
		Object[] salutObjs = Resources.LoadAll("Sprites/Salut");
		salut = new List<Sprite>();
		for(int i = 0; i < salutObjs.Length; i++)
		{
			// Only Sprite assets from the folder are kept; other loaded objects are skipped.
			if(salutObjs[i] as Sprite)
				salut.Add(salutObjs[i] as Sprite);
		}
	}

	private void DrawCommonInfo()
	{
		if(LeftUpText != string.Empty)
			ShadowLabel(leftTextRect, LeftUpText, TextAnchor.MiddleLeft);
		if(CenterText != string.Empty)
			ShadowLabel(topTextRect, CenterText);
	}

	private void OnWin()
	{
		// OnWin runs on every GUI pass, so SaveProgress is called repeatedly, but it writes only
		// when the stored level is lower.
		if(CompletedLevelStore)
			SaveProgress();

		Time.timeScale = WinTimeScale;

		ShadowLabel(centerTextRect, Localizator.GetString("You won!"));

		if(GUI.Button(centerLeftButton, MenuButton, defaultStyle))
		{
			SoundPlayer.PlaySound("click");
			Application.LoadLevel(0);
		}

		if(GUI.Button(centerButton, RestartButton, defaultStyle))
		{
			SoundPlayer.PlaySound("click");
			Application.LoadLevel(Application.loadedLevel);
		}

		if(GarageScene != string.Empty)
		{
			if(GUI.Button(centerRightButton, NextLevelButton, defaultStyle))
			{
				SoundPlayer.PlaySound("click");
				Application.LoadLevel(GarageScene);
			}
		}
		else
		{
			// Without a garage scene, the next level is build index LevelNumber+1 and its button
			// appears only if that scene exists; for example, LevelNumber 3 needs at least 5
			// scenes.
			if(LevelNumber+1 < Application.levelCount)
				if(GUI.Button(centerRightButton, NextLevelButton, defaultStyle))
				{
					SoundPlayer.PlaySound("click");
					Application.LoadLevel(LevelNumber+1);
				}
		}
		// Random.Range(0,5) gives 0 to 4 bursts per spawn round.
		if(ShowFireworks)
			SpawnSalut(Random.Range(0,5));

		if(ShowCup)
			SpawnCup();
	}

	float salutSpawnDelay = 0.5f, lastTime = 0f;

	private void SpawnSalut(int count)
	{
		// Real time keeps the rounds at least 0.5 s apart, whatever WinTimeScale is.
		if(lastTime + salutSpawnDelay < Time.realtimeSinceStartup)
		{
			for(int i = 0; i < count; i++)
			{
				GameObject salutGo = (GameObject)Instantiate(salutPrefab);
				SalutSprite salutSprite = salutGo.GetComponent<SalutSprite>();
				salutSprite.sprites = salut.ToArray();
				salutSprite.delay = Random.Range(0.015f, 0.03f);
			}
			lastTime = Time.realtimeSinceStartup;
		}
	}

	public float cupDelay;
	private int currentCupTexture;
	private float cupLastTime;

	bool cupSpawned;

	private void SpawnCup()
	{
		float size = Interface.defaultButtonSizeX * CupSize;

		// The right cup fills the bottom-right corner. The left copy starts at x=size with
		// negative width, so it mirrors into the bottom-left corner; for example, with 50-pixel
		// buttons and CupSize 7.5, each cup is 375 pixels.
		GUI.DrawTexture(new Rect(fullScreen.width - size, fullScreen.height - size, size, size), cup[currentCupTexture]);
		GUI.DrawTexture(new Rect(size, fullScreen.height - size, -size, size), leftCup[currentCupTexture]);

		if(cupLastTime+cupDelay < Time.realtimeSinceStartup)
		{
			cupLastTime = Time.realtimeSinceStartup;
			// Frames advance every cupDelay real seconds and stop on the last one, which stays
			// drawn.
			if(currentCupTexture < cup.Length - 1)
				currentCupTexture++;
		}
	}

	private void OnGameOver()
	{
		Time.timeScale = GameOverTimeScale;
		ShadowLabel(centerTextRect, Localizator.GetString("Game Over!"));

		if(GUI.Button(centerLeftButton, MenuButton, defaultStyle))
		{
			Application.LoadLevel(0);
		}

		if(GUI.Button(centerButton, RestartButton, defaultStyle))
		{
			Application.LoadLevel(Application.loadedLevel);
		}
	}

	void SaveProgress()
	{
		int completed = PlayerPrefs.GetInt("completed");
		// Progress only grows, so replaying an earlier level never lowers it; GetInt returns 0
		// when the key is absent.
		if(completed < LevelNumber)
		{
			PlayerPrefs.SetInt("completed", LevelNumber);
			PlayerPrefs.Save();
		}
	}

	private void DrawMenu()
	{
		Time.timeScale = PauseTimeScale;
		if(GUI.Button(centerLeftButton, MenuButton, defaultStyle))
		{
			Application.LoadLevel(0);
		}

		if(GUI.Button(centerButton, RestartButton, defaultStyle))
		{
			Application.LoadLevel(Application.loadedLevel);
		}

		if(GUI.Button(centerRightButton, PlayButton, defaultStyle))
		{
			SoundPlayer.PlaySound("click");
			// Resuming sets the time scale back to 1, since the menu sets it to PauseTimeScale on
			// each pass.
			Time.timeScale = 1f;
			Mode = InterfaceMode.Game;
		}
	}

	private void DrawPauseButton()
	{
		if(GUI.Button(rightTopButton, PauseButton, defaultStyle))
		{
			SoundPlayer.PlaySound("click");
			Mode = InterfaceMode.GameMenu;
		}
	}

	public void OnGUI()
	{
		switch(Mode)
		{
			case InterfaceMode.Game:
				DrawPauseButton();
				break;

			case InterfaceMode.GameMenu:
				DrawMenu();
				break;

			case InterfaceMode.Win:
				OnWin();
				break;

			case InterfaceMode.Loose:
				OnGameOver();
				break;
		}

		// Common text and the banner are drawn after the mode screen in every mode.
		DrawCommonInfo();
		DrawBanner();
	}

	public override void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// During play, Escape toggles the pause menu; on the win or game-over screen, it loads
			// scene 0 instead.
			if(Mode != InterfaceMode.Win && Mode != InterfaceMode.Loose)
			{
				if(Mode == InterfaceMode.Game)
				{
					Time.timeScale = PauseTimeScale;
					Mode = InterfaceMode.GameMenu;
				}
				else
				{
					Time.timeScale = 1f;
					Mode = InterfaceMode.Game;
				}
			}
			else
			{
				Application.LoadLevel(0);
			}
		}
	}

	public void Win()
	{
		// The guard stops repeated calls from replaying the sound. The clip is played by name
		// through SoundPlayer, so that name must match one of the loaded Sounds clips, directly or
		// as a substring.
		if(Mode != InterfaceMode.Win)
		{ 
			Mode = InterfaceMode.Win;
			if (WinSound!=null)
				SoundPlayer.PlaySound(WinSound.name);
		}
	}

	public void Loose()
	{
		if(Mode != InterfaceMode.Loose)
		{
			Mode = InterfaceMode.Loose;
			if (LooseSound!=null)
				SoundPlayer.PlaySound(LooseSound.name);
		}
	}
}
