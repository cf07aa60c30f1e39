// Режимы работы интерфейса
public enum InterfaceMode {
	MainMenu,
	LevelSelect,
	MultiplayerSelect,
	Settings,
	Game,
	GameMenu,
	Win,
	Loose
}
