using UnityEngine;
using System.Collections.Generic;

// Класс фонового плеера для музыки в меню
[RequireComponent(typeof(AudioSource))]
public class MusicPlayer : MonoBehaviour {
	// Синглтон на класс
	public static MusicPlayer Instance;
	// Доступна ли вообще музыка
	public static bool IsAvailable = true;
	// Списки музыки
	private List<AudioClip> sounds;
	private List<AudioClip> menu_sounds;
	private List<AudioClip> game_sounds;

	// Играет ли звук
	public static bool Enabled = true;

	private bool looped;

	private bool InMenu {
		get { 
			if (UserInterface.Instance != null) {
				return false;
			}
			return true;
		}
	}

	// Метод инициализации звука при запуске
	void Awake() {
		if(Application.platform == RuntimePlatform.WP8Player) {
			IsAvailable = false;
			Enabled = false;
		}
		// Сохраняем на протяжении всех сцен
		DontDestroyOnLoad(gameObject);
	}

	// Инициализация звучания
	void Start () {
		// Инициализация единственного объекта
		if(Instance == null) {
			Instance = this;

			// Setting up inner vars
			sounds = new List<AudioClip>();
			menu_sounds = new List<AudioClip>();
			game_sounds = new List<AudioClip>();

			// Загрузка списка всех звуков
			LoadSounds();
			// Проигрывание случайного трека
			PlayRandomTrack();
		}
		else {
			enabled = false;
			// 3 - трансформ, аудио-компонент и сам МusicPlayer
			Component[] components = GetComponents<Component>();
			if(components.Length == 3)
				Destroy(gameObject);
			else
				Destroy(this);
		}
	}

	// Загрузка списка всех музыкальных треков
	void LoadSounds() {
		// Загрузка всех звуков из основной папки
		Object[] soundObjects = Resources.LoadAll("Music");
		foreach(Object go in soundObjects) {
			AudioClip sound = (AudioClip)go;
			sounds.Add(sound);
		}

		// Загрузка всех звуков из папки меню
		Object[] soundObjectsMenu = Resources.LoadAll("Music/Menu");
		foreach(Object go in soundObjectsMenu) {
			AudioClip sound = (AudioClip)go;
			menu_sounds.Add(sound);
		}

		// Загрузка всех звуков из папки в игре
		Object[] soundObjectsGame = Resources.LoadAll("Music/Game");
		foreach(Object go in soundObjectsGame) {
			AudioClip sound = (AudioClip)go;
			game_sounds.Add(sound);
		}

	}
	
	// Проигрывает звук из общего списка по его номеру
	void PlayAll(int i) {
		if(Enabled) {
			try {
				// Источник звука
				GetComponent<AudioSource>().clip = sounds[i];

				// Для фона зацикленность не нужно
				GetComponent<AudioSource>().loop = false;

				// Проигрывание источника звука (источником всегда является текущий объект на котором находится скрипт)
				GetComponent<AudioSource>().Play();
			} catch {
				
			}
		}
	}  

	void PlayMenu(int i) {
		if (Enabled) {
			try {
				// Источник звука
				GetComponent<AudioSource>().clip = menu_sounds[i];
				
				// Для фона зацикленность не нужно
				GetComponent<AudioSource>().loop = false;
				
				// Проигрывание источника звука (источником всегда является текущий объект на котором находится скрипт)
				GetComponent<AudioSource>().Play();
			} catch {
			}
		}
	}  

	void PlayGame(int i) {
		if (Enabled) {
			try {
				// Источник звука
				GetComponent<AudioSource>().clip = game_sounds[i];
				
				// Для фона зацикленность не нужно
				GetComponent<AudioSource>().loop = false;
				
				// Проигрывание источника звука (источником всегда является текущий объект на котором находится скрипт)
				GetComponent<AudioSource>().Play();
			} catch {
			}
		}
	}    

	void Update() {
		if(!Enabled)
			GetComponent<AudioSource>().Stop();
		else {
			// Обработка флага выключения
			if(!GetComponent<AudioSource>().enabled)
				GetComponent<AudioSource>().enabled = true;
		}

		if(UserInterface.Instance != null) {
			if(UserInterface.Instance.Mode == InterfaceMode.Loose || UserInterface.Instance.Mode == InterfaceMode.Win) {
				if(Enabled && GetComponent<AudioSource>().isPlaying)
					GetComponent<AudioSource>().Stop();
			} else {
				if(Enabled && !GetComponent<AudioSource>().isPlaying)
					PlayRandomTrack();
			}
		}
		else {
			if(Enabled && !GetComponent<AudioSource>().isPlaying)
				PlayRandomTrack();
		}
	}

	// Проигрывает случайный трек
	public void PlayRandomTrack() {
		if (InMenu && (menu_sounds.Count > 0)) {
			PlayRandomTrackMenu();
		} else if (!InMenu && (game_sounds.Count > 0)) {
			PlayRandomTrackGame();
		} else if (!GetComponent<AudioSource>().isPlaying) {
			int i = Random.Range(0, sounds.Count);
			PlayAll(i);
		}
	}

	void PlayRandomTrackMenu() {
		int i = Random.Range(0, menu_sounds.Count);
		PlayMenu(i);
	}

	void PlayRandomTrackGame() {
		int i = Random.Range(0, game_sounds.Count);
		PlayGame(i);
	}
}
