using UnityEngine;

// Класс реализующий главное меню игры
public class MainMenu : ParentInterface {
	// Указатель на класс интерфейса
	private static MainMenu instance;
	// Размер кнопок на экране выбора уровней
	public float LevelButtonSizeCoeff = 1;
	// Кол-во столбцов
	public int LevelChooseColumns = 3;
	// Кол-во строк
	public int LevelChooseRows = 1;
	// Включить меню выбора управления
	public bool ControlsChoice = false;
	// Включить возможность запускать любой уровень
	public bool LevelChange = false;
	// Включить прогрессивное открытие уровней
	public bool LockedLevels = false;
	// Включить возможность запуска BT игры
	public bool BTMultiplayer = false;
	// Включить возможность запуска WF игры
	public bool WFMultiplayer = false;
	// Имя уровни сетевой игры BT
	public string BTMutliplayerScene = "BTNetworkLoader";
	// Имя уровни сетевой игры WF
	public string WFMultiplayerScene = "WFNetworkLoader";
	// Задний фон
	public Texture2D MainMenuBackground;
	// Задний фон
	public Texture2D MainMenuTitle;
	// Массив текстур с уровнями
	public Texture2D[] Levels;
	// Кнопка закрытого уровня
	private Texture2D LockedButton;
	// Кнопка закрытия
	private Texture2D CloseButton;
	// Кнопка музыки вкл
	private Texture2D MusicButtonOn;
	// Кнопка звуков вкл
	private Texture2D SoundButtonOn;
	// Кнопка музыки выкл
	private Texture2D MusicButtonOff;
	// Кнопка звуков выкл
	private Texture2D SoundButtonOff;
	// Кнопка назад
	private Texture2D BackButton;
	// Кнопка настроек
	private Texture2D OptionsButton;
	// Левая часть для PlayButton
	private Texture2D LeftPlayPart;
	// Пустая часть для PlayButton
	private Texture2D RightOnePartBlank;
	// Правая часть для PlayButton
	private Texture2D RightOnePart;
	// Центральная часть для PlayButton
	private Texture2D CenterPart;
	// Правая часть для TwoPlayersButton
	private Texture2D RightTwoPart;
	// Кнопка WF игры
	private Texture2D WFButton;
	// Кнопка BT игры
	private Texture2D BTButton;
	// Размеры кнопок
	private float levelButtonSizeX, levelButtonSizeY;
	// Расположение экрана с титульным изображением
	private Rect titleScreen;
	// Расположения кнопки с играть
	private Rect onePlayerRect;
	// Расположения кнопки с играть
	private Rect twoPlayerRect;
	// Расположения кнопки выбора управление
	private Rect controlsButton;
	// Расположение всех кнопок уровней
	private Rect[] levelsRects;
	// Расположение кнопки Loading
	private Rect loadingRect;
	// Кнопка акселерометра
	private Texture2D AccelerometerButton;
	// Кнопка стрелочек
	private Texture2D ArrowsButton;

	// Указатель на класс интерфейса
	public static MainMenu Instance {
		get { return instance; }
	}

	// Возвращает включен ли мультиплеер
	public bool Multiplayer {
		get { return BTMultiplayer || WFMultiplayer; }
	}

	// Использует ли многопользовательский режим один клиентский проект
	private bool IsOneMultiplayerMode() {
		return (BTMultiplayer && !WFMultiplayer) || (!BTMultiplayer && WFMultiplayer);
	}

	// Awake вызывается один раз при запуске, следит чтобы был только один клон
	void Awake () {
		// Загрузка настроек управления, если это активно
		if(ControlsChoice)
			Interface.LoadControlsSettings();
		// Инициализация прогресса, если он включен
		if(LockedLevels)
			InitProgress();
		LoadSoundSettings();
		instance = this;
	}

	// Инициализация интерфейса
	public override void Init () {
		InitElements();
	}

	// Загрузка настроек звука
	void LoadSoundSettings() {
		// Загрузка настроек музыки, если она доступна
		if(MusicPlayer.IsAvailable) {
			if(PlayerPrefs.GetInt("MusicPlayer", 1) == 0)
				MusicPlayer.Enabled = false;
			else
				MusicPlayer.Enabled = true;
		}
		// Загрузка настроек звуков
		if(PlayerPrefs.GetInt("SoundPlayer", 1) == 0)
			SoundPlayer.Enabled = false;
		else
			SoundPlayer.Enabled = true;
	}

	// Сохранение настроек звука
	void SaveSoundSettings() {
		// Сохранение настроек музыки, если она доступна
		if(MusicPlayer.IsAvailable) {
			if(MusicPlayer.Enabled)
				PlayerPrefs.SetInt("MusicPlayer", 1);
			else
				PlayerPrefs.SetInt("MusicPlayer", 0);
		}
		// Сохранение настроек звуков
		if(SoundPlayer.Enabled)
			PlayerPrefs.SetInt("SoundPlayer", 1);
		else
			PlayerPrefs.SetInt("SoundPlayer", 0);
	}

	// Start вызывается один раз при инициализации
	public override void Start () {
		// Вызов класа наследника
		base.Start();

		// Отжимаем паузу
		Time.timeScale = 1;
		// Режим главного меню
		Mode = InterfaceMode.MainMenu;
		// Загрузка интерфейса
		Load();
	}

	// Загружает интерфейс
	void Load() {
		// Загрузка символики студии
		Banner = Interface.GetTexture("banner");
		// Загрузка кнопки лока
		LockedButton = Interface.GetTexture("LockedButton");
		// Загрузка кнопки закрыть
		CloseButton = Interface.GetTexture("CloseButton");
		// Загрузка кнопки музыку вкл
		MusicButtonOn = Interface.GetTexture("MusicButtonOn");
		// Загрузка кнопки звуки вкл
		SoundButtonOn = Interface.GetTexture("SoundButtonOn");
		// Загрузка кнопки музыку выкл
		MusicButtonOff = Interface.GetTexture("MusicButtonOff");
		// Загрузка кнопки звуки выкл
		SoundButtonOff = Interface.GetTexture("SoundButtonOff");
		// Загрузка кнопки back
		BackButton = Interface.GetTexture("BackButton");
		// Загрузка кнопки настроек
		OptionsButton = Interface.GetTexture("OptionsButton");
		// Загрузка левой части кнопки Play
		LeftPlayPart = Interface.GetTexture("LeftPlayPart");
		// Загрузка правой части кнопки Play
		RightOnePart = Interface.GetTexture("RightOnePart");
		// Загрузка пустой части кнопки Play
		RightOnePartBlank = Interface.GetTexture("RightOnePartBlank");
		// Загрузка центральной части для двух кнопок Play
		RightTwoPart = Interface.GetTexture("RightTwoPart");
		// Загрузка центральной части кнопок Play
		CenterPart = Interface.GetTexture("CenterPart");
		// Загрузка кнопки WF
		WFButton = Interface.GetTexture("WFButton");
		// Загрузка кнопки BT
		BTButton = Interface.GetTexture("BTButton");
		// Загрузка кнопки акселерометра
		AccelerometerButton = Interface.GetTexture("ControlsTilt");
		// Загрузка кнопки стрелочек
		ArrowsButton = Interface.GetTexture("ControlsLRTap");
	}

	// Проверяет существует ли прогресс(открытые уровни) и инициализирует его если надо
	void InitProgress() {
		if(!PlayerPrefs.HasKey("completed")) {
			PlayerPrefs.SetInt("completed", 0);
			PlayerPrefs.Save();
		}
	}
	
	// Инициализирует элементы интерфейса
	void InitElements() {
		// Задний фон экрана
		titleScreen = new Rect(Interface.defaultButtonSizeX / 2, 0, fullScreen.width - Interface.defaultButtonSizeX / 2, fullScreen.height - Interface.defaultButtonSizeY * 2);
		// Положение кнопки играть, если мультиплеер не запущен
		if(!Multiplayer)
			onePlayerRect = new Rect(fullScreen.width / 2 - Interface.defaultButtonSizeX * 2, fullScreen.height - Interface.defaultButtonSizeY * 2, Interface.defaultButtonSizeX * 4, Interface.defaultButtonSizeY * 1.5f);
		else {
			// Если запущен двухигроковый режим становится общая кнопка Играть
			onePlayerRect = new Rect(fullScreen.width / 2 - Interface.defaultButtonSizeX * 2, fullScreen.height / 2 - Interface.defaultButtonSizeY * 1.25f, Interface.defaultButtonSizeX * 4, Interface.defaultButtonSizeY * 1.5f);
			// Положение кнопки мультиплеера
			twoPlayerRect = new Rect(fullScreen.width / 2 - Interface.defaultButtonSizeX * 2.4f, onePlayerRect.y + onePlayerRect.height + Interface.defaultButtonSizeY * 0.25f, Interface.defaultButtonSizeX * 3.75f, Interface.defaultButtonSizeY * 1.5f);
		}
		// Положение кнопки выбора управления
		controlsButton = new Rect(fullScreen.width / 2 - Interface.defaultButtonSizeX * 2.5f / 2, centerButton.y + Interface.defaultButtonSizeY * 2.5f * 0.7f, Interface.defaultButtonSizeX * 2.5f, Interface.defaultButtonSizeY * 2.5f);
		// Экран выбора уровней
		float screenMin = Mathf.Min(Screen.width, Screen.height);
		float LoadWidth = screenMin / 2;
		float LoadHeight = screenMin / 8;
		loadingRect = new Rect((fullScreen.width / 2) - (LoadWidth / 2), ((fullScreen.height * 55) / 60) - (LoadHeight * 1.5f) - (Interface.defaultButtonSizeY / 2), LoadWidth, LoadHeight);
		// Положения кнопок уровней
		InitLevelButtons();
	}

	// Инциализировать кнопки выбора уровней
	void InitLevelButtons() {
		if(Levels.Length > 0) {
			levelsRects = new Rect[Levels.Length];
			// Увеличенные кнопки
			levelButtonSizeX = Interface.defaultButtonSizeX * LevelButtonSizeCoeff;
			// Увеличенные кнопки
			levelButtonSizeY = Interface.defaultButtonSizeY * LevelButtonSizeCoeff;
			// Начальные позиции сетки кнопок
			float startXpos = fullScreen.width / 2 - (LevelChooseColumns * (levelButtonSizeX + Interface.defaultButtonSizeX / 2)) / 2;
			float startYpos = fullScreen.height / 2 - (LevelChooseRows * (levelButtonSizeY + Interface.defaultButtonSizeY / 2)) / 2;
			for(int i = 0; i < Levels.Length; i++) {
				// Вычисления позиций
				int YIndex = i / LevelChooseColumns;
				int XIndex = i % LevelChooseColumns;
				float x = startXpos + (levelButtonSizeX + Interface.defaultButtonSizeX / 2) * XIndex;
				float y = startYpos + (levelButtonSizeY + Interface.defaultButtonSizeY / 2) * YIndex;

				// Записывает размеры кнопок
				levelsRects[i] = new Rect(x, y, levelButtonSizeX, levelButtonSizeY);
			}
		}
	}

	// Отрисовать загрузку
	void DrawLoad() {
		// Отрисовка лэйбла загрузки
		ShadowLabel(loadingRect, Localizator.GetString("Loading..."));
	}

	// Нарисовать фоновое изображение
	void DrawBackground() {
		// Если задан фон
		if(MainMenuBackground != null)
			GUI.DrawTexture(fullScreen, MainMenuBackground);
		if(MainMenuTitle != null)
			GUI.DrawTexture(titleScreen, MainMenuTitle, ScaleMode.StretchToFill);
	}

	// Нарисовать начальное меню
	void DrawStartMenu() {
		// Кнопка играть
		if(DrawButton("P")) {
			// Если выбор уровней разрешен
			if(LevelChange)
				// Смена режима на выбор уровня
				Mode = InterfaceMode.LevelSelect;
			else
				// Если нет то начать игру идти на уровень 1
				LevelLoader.LoadLevel(0);
		}

		// Мультиплеер
		if(Multiplayer && DrawButton("MP")) {
			// если доступен только один режим, то выбирать не нужно
			if(IsOneMultiplayerMode()) {
				if(BTMultiplayer)
					// Перейти на сцену BT online
					Application.LoadLevel(BTMutliplayerScene);
				if(WFMultiplayer)
					// Перейти на сцену WF online
					Application.LoadLevel(WFMultiplayerScene);
			}
			else {
				// Звук нажатия на кнопку
				SoundPlayer.PlaySound("click");
				// Перейти на сцену выбора мультиплеера
				Mode = InterfaceMode.MultiplayerSelect;
			}
		}

		// кнопка выйти из игры, если разрешено
		if(Interface.IsClosable() && GUI.Button(rightTopButton, CloseButton, defaultStyle))
			Application.Quit();

		// Смена режима опции
		if(GUI.Button(leftTopButton, OptionsButton, defaultStyle)) {
			// Звук нажатия на кнопку
			SoundPlayer.PlaySound("click");
			// Перейти на сцену настроек
			Mode = InterfaceMode.Settings;
		}
	}
	
	// Нарисовать кнопку
	bool DrawButton(string type) {
		switch(type) {
			case "P":
				return DrawPartedButton(onePlayerRect, LeftPlayPart, (Multiplayer) ? RightOnePart : RightOnePartBlank, CenterPart, (Multiplayer) ? Localizator.GetString("Single player") : Localizator.GetString("Play"), Interface.defaultButtonSizeX * 1.50f); 
			case "MP":
				return DrawPartedButton(twoPlayerRect, LeftPlayPart, RightTwoPart, CenterPart, Localizator.GetString("Multiplayer"), Interface.defaultButtonSizeX * 2.5f); 
		}
		return false;
	}

	// Отрисовка выбора уровней
	void DrawLevelChoose() {
		// Кол-во пройденных уровней
		int LevelCompleted = PlayerPrefs.GetInt("completed");
		// Отрисовка кнопок уровней
		for(int i = 0; i < Levels.Length; i++) {
			// Если включены залоченные уровни
			if(LockedLevels) {
				// Если текущий уровень открыт
				if(i <= LevelCompleted) {
					if(GUI.Button(levelsRects[i], Levels[i], defaultStyle)) {
						// и нажат, то открывается игра
						LevelLoader.LoadLevel(i);
					}
				}
				else
					// Иначе рисуется закрытый уровень
					GUI.Button(levelsRects[i], LockedButton, defaultStyle);
			} 
			else if(GUI.Button(levelsRects[i], Levels[i], defaultStyle)) {
				// и нажат, то открывается игра
				LevelLoader.LoadLevel(i);
			}
		}
		// Кнопка возврата
		if(GUI.Button(rightTopButton, BackButton, defaultStyle)) {
			// Звук нажатия на кнопку
			SoundPlayer.PlaySound("click");
			// Переход на главную сцену при нажатии
			Mode = InterfaceMode.MainMenu;
		}
	}

	// Отрисовка выбора сетевого меню
	void DrawNetworkSelect() {
		// Кнопка выбора BT
		if(BTMultiplayer && GUI.Button(new Rect(Screen.width / 2 - Interface.defaultButtonSizeX * 2.25f, Screen.height / 2 - Interface.defaultButtonSizeY, Interface.defaultButtonSizeX * 2, Interface.defaultButtonSizeY * 2), BTButton, defaultStyle))
			// Перейти на сцену BT online
			Application.LoadLevel(BTMutliplayerScene);
		// Кнопка выбора WF
		if(WFMultiplayer && GUI.Button(new Rect(Screen.width / 2 + Interface.defaultButtonSizeX * 0.25f, Screen.height / 2 - Interface.defaultButtonSizeY, Interface.defaultButtonSizeX * 2, Interface.defaultButtonSizeY * 2), WFButton, defaultStyle))
			// Перейти на сцену WF online
			Application.LoadLevel(WFMultiplayerScene);
		// Кнопка назад
		if(GUI.Button(rightTopButton, BackButton, defaultStyle)) {
			// Звук нажатия на кнопку
			SoundPlayer.PlaySound("click");
			// Переход на главную сцену при нажатии
			Mode = InterfaceMode.MainMenu;
		}
	}
	
	// Обрабатывает нажатия на кнопки настроек
	void DrawOptions () {
		if(MusicPlayer.IsAvailable && GetMusicButton()) {
			// Звук нажатия на кнопку
			SoundPlayer.PlaySound("click");

			// Если музыку надо выключить
			if(MusicPlayer.Enabled) {
				// Выключить фоновый плеер
				MusicPlayer.Enabled = false;
				// Выключить музыку
				audio.enabled = false;
			}
			// Если музыку надо включить
			else {
				// Включить фоновый плеер
				MusicPlayer.Enabled = true;
				// Включить музыку
				audio.enabled = true;
			}
			// Сохранение настроек звука
			SaveSoundSettings();
		}
		// Если нажата звуковая кнопка
		if(GetSoundButton()) {
			// Звук нажатия на кнопку
			SoundPlayer.PlaySound("click");

			// Если звуки включены
			if(SoundPlayer.Enabled)
				SoundPlayer.Enabled = false;
			// Если звуки выключены
			else
				SoundPlayer.Enabled = true;
			// Сохранение настроек звука
			SaveSoundSettings();
		}
		// Если нажата контроллер кнопка
		if(ControlsChoice && GetControlsButton()) {
			// Звук нажатия на кнопку
			SoundPlayer.PlaySound("click");

			// Если акселерометр включен
			if(Interface.UseAccelerometer)
				// То выключаем
				Interface.UseAccelerometer = false;
			// Если акселерометр выключен
			else
				// То включаем
				Interface.UseAccelerometer = true;
			// Сохранение настроек управления
			SaveControlsSettings();
		}
		// Кнопка возврата назад
		if(GUI.Button(rightTopButton, BackButton, defaultStyle)) {
			// Звук нажатия на кнопку
			SoundPlayer.PlaySound("click");
			// Переход на главную сцену при нажатии
			Mode = InterfaceMode.MainMenu;
		}
	}

	// Нарисовать контент интерфейса
	public void OnGUI () {
		// Отрисовка фона
		DrawBackground();

		// Проверка происходит ли загрузка уровня прямо сейчас
		if(Application.isLoadingLevel)
			DrawLoad();
		else {
			// Отрисовка активного режима
			switch(Mode) {
				case InterfaceMode.MainMenu:
					DrawStartMenu();
					break;	
				case InterfaceMode.MultiplayerSelect:
					DrawNetworkSelect();
					break;
				case InterfaceMode.Settings:
					DrawOptions();
					break;
				case InterfaceMode.LevelSelect:
					DrawLevelChoose();
					break;
			}
		}

		DrawBanner();
	}

	// Звуковой переключатель
	bool GetMusicButton() {
		if(MusicPlayer.Enabled)
			return GUI.Button(centerLeftButton, MusicButtonOn, defaultStyle);
		return GUI.Button(centerLeftButton, MusicButtonOff, defaultStyle);
	}

	// Звуковой переключатель
	bool GetSoundButton() {
		if(MusicPlayer.IsAvailable) {
			if(SoundPlayer.Enabled)
				return GUI.Button(centerRightButton, SoundButtonOn, defaultStyle);
			return GUI.Button(centerRightButton, SoundButtonOff, defaultStyle);
		}
		else { 
			if(SoundPlayer.Enabled)
				return GUI.Button(centerButton, SoundButtonOn, defaultStyle);
			return GUI.Button(centerButton, SoundButtonOff, defaultStyle);
		}
	}

	// Обработка событий каждый кадр
	public override void Update() {
		// Обработка закрытия при нажатии Escape
		if(Input.GetKeyDown(KeyCode.Escape))
			Close();
	}
	
	// Закрытие текущего режима или окна
	void Close () {
		// Если открыт Options, выбор уровня или сети то возврат в меню
		if(Mode != InterfaceMode.MainMenu)
			Mode = InterfaceMode.MainMenu;
		// Если открыто меню то выход из игры
		else if(Interface.IsClosable()) 
			Application.Quit();
	}

	// Сохранить настройки управления
	void SaveControlsSettings() {
		if(Interface.UseAccelerometer)
			PlayerPrefs.SetInt("UseAccelerometer", 1);
		else
			PlayerPrefs.SetInt("UseAccelerometer", 0);
	}

	// Переключатель управления
	bool GetControlsButton() {
		if(Interface.UseAccelerometer)
			return GUI.Button(controlsButton, AccelerometerButton, defaultStyle);
		return GUI.Button(controlsButton, ArrowsButton, defaultStyle);
	}
}
