// The example host: it does the part of Unity's player and of the build's scene files for the game's scripts.
// It fills each scene of the build with its objects, runs frames on the engine stand-in (stubs/) and reads typed input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// The build's scene list. Its index is Application.loadedLevel and also the index that Fill
	/// receives, so Scenes[0] is the scene Main loads first and the order fixes which index names
	/// which scene.
	/// </summary>
	public static readonly string[] Scenes = { "menu", "yard", "eat", "play", "walk", "sleep" };
	// The `set` edits of each scene, given again before Awake whenever that scene loads later, as a saved scene's values.
	static readonly List<string[]> Edits = new List<string[]>();
	/// <summary>
	/// GameObjects that set has given to GameObject fields. Find looks here after the scene, so a
	/// prefab stays reachable by its name; each one is added only once.
	/// </summary>
	static readonly List<GameObject> Prefabs = new List<GameObject>();
	/// <summary>
	/// Components that Inspect reported while a scene filled, leaving out those the add command
	/// made. A set on one of these is the only kind kept in Edits, and it reloads the scene.
	/// </summary>
	static readonly HashSet<Component> SceneMade = new HashSet<Component>();
	/// <summary>
	/// True only while the add command adds a component, so the Inspect callback keeps that
	/// component out of SceneMade.
	/// </summary>
	static bool adding;

	/// <summary>
	/// Builds scene number index as its scene file would. Every scene gets a camera tagged
	/// MainCamera. The menu scene then adds only the menu and music objects, and each other scene
	/// adds an Interface object and a Horse whose components depend on the scene. Main hands this
	/// method to Player.SetScenes.
	/// </summary>
	public static void Fill(int index)
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		if (Scenes[index] == "menu")
		{
			new GameObject("Menu").AddComponent<MainMenu>();
			new GameObject("Music").AddComponent<MusicPlayer>();
			return;
		}
		new GameObject("Interface").AddComponent<UserInterface>();
		GameObject horse = new GameObject("Horse");
		switch (Scenes[index])
		{
			case "yard":
				horse.AddComponent<HorseButtScript>();
				break;
			case "eat":
				horse.AddComponent<Animation>();
				horse.AddComponent<Eat>();
				break;
			case "play":
				horse.AddComponent<Animation>();
				horse.AddComponent<AudioSource>();
				// The clip comes from Resources/Sounds/heidh. When that asset is missing, the cast
				// leaves heidh null.
				horse.AddComponent<Play>().heidh = (AudioClip)Player.Asset("Sounds/heidh", typeof(AudioClip));
				break;
			case "walk":
				horse.AddComponent<Animation>();
				horse.AddComponent<HorseCaracter>();
				break;
			case "sleep":
				horse.AddComponent<Animation>();
				horse.AddComponent<Sleep>();
				break;
		}
	}

	/// <summary>
	/// Sets up the player: an 800×480 screen, the Resources folder from the first argument, the
	/// prefs file game.prefs in the working folder, and the language. It then loads scene 0, runs
	/// one frame and prints, and after that reads one command per line until input ends or the game
	/// quits.
	/// </summary>
	static void Main(string[] args)
	{
		Player.SetScreen(800, 480);
		if (args.Length > 0)
			Player.ResourcesFolder = Path.GetFullPath(args[0]);
		Player.PrefsFile = Path.GetFullPath("game.prefs");
		SystemLanguage language;
		// The UI culture's language name picks the SystemLanguage. For ru, EnglishName is Russian,
		// which parses to SystemLanguage.Russian; a language with no enum member keeps Player's
		// default.
		if (Enum.TryParse(CultureInfo.GetCultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName, out language))
			Player.Language = language;
		Player.LoadPrefs();
		Player.SetScenes(Scenes, Fill);
		// Each stored edit is a set command with its scene index in front, so edit[2] is the
		// object name, edit[3] the component type, edit[4] the field and the rest the value words.
		// An edit applies only to a component of that type on an object of that name in the same
		// scene.
		Player.Inspect = component =>
		{
			if (!adding)
				SceneMade.Add(component);
			foreach (string[] edit in Edits)
				if (edit[0] == Application.loadedLevel.ToString() && edit[2] == component.name && Type(edit[3]).IsInstanceOfType(component))
					try
					{
						// A failing edit is printed rather than thrown, so the other edits and the
						// rest of the component's setup still go on.
						Set(component, edit[4], string.Join(" ", edit.Skip(5)));
					}
					catch (Exception e)
					{
						Console.WriteLine("error: " + e.Message);
					}
		};
		Player.Load(0);
		Player.Frame();
		Print();
		string line;
		while (!Player.Quitted && (line = Console.ReadLine()) != null)
		{
			try
			{
				// Splits on whitespace but keeps a quoted run as one word, without its quotes: set
				// Menu MainMenu title "Good day" gives set, Menu, MainMenu, title and Good day.
				Run(Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray());
			}
			catch (Exception e)
			{
				// An error in one command is printed and the loop goes on; Print below still runs.
				Console.WriteLine("error: " + e.Message);
			}
			Print();
		}
		// Input ended before the game quit, so Player.Quit is still called once.
		if (!Player.Quitted)
			Player.Quit();
	}

	/// <summary>
	/// Writes and clears the log lines gathered since the last print, then the current scene and
	/// game time, then the GUI lines. Player.Gui is not cleared here.
	/// </summary>
	static void Print()
	{
		foreach (string line in Player.Log)
			Console.WriteLine("log  " + line);
		Player.Log.Clear();
		Console.WriteLine("scene " + Scenes[Application.loadedLevel] + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
		foreach (string line in Player.Gui)
			Console.WriteLine("gui  " + line);
	}

	/// <summary>
	/// Runs one command. Commands that end in break are input the game must react to, so one frame
	/// follows, or two when that frame loaded a level. Commands that return run no frame.
	/// </summary>
	static void Run(string[] words)
	{
		if (words.Length == 0)
			return;
		switch (words[0])
		{
			case "frames":
				// frames N runs N frames, or 1 when N is missing, and stops early once the game
				// quits.
				for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0 && !Player.Quitted; i--)
					Player.Frame();
				return;
			case "click":
				Player.Click(Number(words[1]), Number(words[2]));
				break;
			case "hold":
				Player.HoldMouse(Number(words[1]), Number(words[2]));
				return;
			case "axis":
				// Every word between the command and the last word is the axis name: axis Mouse X
				// 0.5 sets Mouse X to 0.5.
				Player.Axis(string.Join(" ", words.Skip(1).Take(words.Length - 2)), Number(words[words.Length - 1]));
				return;
			case "key":
				Player.Key(Enum.Parse<KeyCode>(words[1]));
				break;
			case "touch":
				// Each touch takes four numbers, x y dx dy, and all touches are in phase Moved.
				// Numbers past the last full group of four are dropped, so touch 1 2 3 4 5 gives
				// one touch.
				Player.Touches(Enumerable.Range(0, (words.Length - 1) / 4).Select(i => new Touch(new Vector2(Number(words[1 + i * 4]), Number(words[2 + i * 4])), new Vector2(Number(words[3 + i * 4]), Number(words[4 + i * 4])), TouchPhase.Moved)).ToArray());
				break;
			case "send":
				Find(words[1]).SendMessage(words[2]);
				break;
			case "collide":
				Player.Collide(Find(words[1]), Find(words[2]));
				break;
			case "add":
				// Adds the component to the object of that name when it exists, and otherwise to a
				// new object. The flag keeps the new component out of SceneMade.
				adding = true;
				(Player.Find(words[1]) ?? new GameObject(words[1])).AddComponent(Type(words[2]));
				adding = false;
				return;
			case "tag":
				Find(words[1]).tag = words[2];
				return;
			case "set":
				// This is the object's component of that type; Set throws when the object has
				// none.
				Component component = Find(words[1]).GetComponent(Type(words[2]));
				Set(component, words[3], string.Join(" ", words.Skip(4)));
				if (component == null || !SceneMade.Contains(component))
					return;
				// A component of the scene's own objects: the value is saved in the scene, which loads again with it.
				Edits.Add(new[] { Application.loadedLevel.ToString() }.Concat(words).ToArray());
				// Reloading applies every edit of this scene again through Inspect, as a saved
				// scene would.
				Player.Load(Application.loadedLevel);
				Console.WriteLine("scene " + Scenes[Application.loadedLevel] + " loaded again with its saved values");
				break;
			case "show":
				Show(Find(words[1]));
				return;
			case "quit":
				Player.Quit();
				return;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				return;
		}
		// One frame lets the game see the click, key, touch, message or collision.
		Player.Frame();
		// A level loaded at the end of that frame: its first frame shows the new scene.
		if (Time.timeSinceLevelLoad == 0 && !Player.Quitted)
			Player.Frame();
	}

	// The object's place and its components' public fields, as the inspector shows them.
	static void Show(GameObject go)
	{
		Console.WriteLine(go.name + " (" + go.tag + ") at " + go.transform.position + ", angles " + go.transform.eulerAngles);
		foreach (Component component in go.GetComponents<Component>())
			Console.WriteLine("  " + component.GetType().Name + string.Concat(component.GetType().GetFields().Where(f => !f.IsStatic)
				.Select(f => " " + f.Name + "=" + (f.GetValue(component) is Array array ? string.Join(",", array.Cast<object>()) : f.GetValue(component)))));
	}

	static float Number(string text)
	{
		// Invariant culture makes 0.5 parse the same whatever the system's decimal separator.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static GameObject Find(string name)
	{
		// A scene object wins over a prefab of the same name.
		GameObject go = Player.Find(name) ?? Prefabs.Find(prefab => prefab.name == name);
		if (go == null)
			throw new ArgumentException("no object " + name + " in the scene");
		return go;
	}

	static Type Type(string name)
	{
		Type type = typeof(MainMenu).Assembly.GetTypes().Concat(typeof(Camera).Assembly.GetTypes())
			.FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t));
		if (type == null)
			throw new ArgumentException("no component " + name);
		return type;
	}

	// What Unity's inspector does: the field takes the value typed for it.
	static void Set(Component component, string field, string text)
	{
		if (component == null)
			throw new ArgumentException("no such component on the object");
		// A public field is tried first; otherwise the public property of that name is set.
		FieldInfo f = component.GetType().GetField(field);
		if (f != null)
			f.SetValue(component, Value(f.FieldType, text));
		else
			component.GetType().GetProperty(field).SetValue(component, Value(component.GetType().GetProperty(field).PropertyType, text));
	}

	static object Value(Type type, string text)
	{
		// Numeric text is split on commas up front, and a piece that does not parse becomes 0, so
		// 1,x,3 gives 1, 0 and 3.
		float[] n = type == typeof(string) || type.IsArray ? null : text.Split(',').Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0).ToArray();
		if (type == typeof(string))
			return text;
		if (type.IsArray)
		{
			// Items are separated by commas, empty items are skipped, and each item is trimmed and
			// converted on its own: 1, 2,,3 for an int[] gives 1, 2 and 3.
			string[] items = text.Split(',', StringSplitOptions.RemoveEmptyEntries);
			Array array = Array.CreateInstance(type.GetElementType(), items.Length);
			for (int i = 0; i < items.Length; i++)
				array.SetValue(Value(type.GetElementType(), items[i].Trim()), i);
			return array;
		}
		if (type == typeof(bool))
			return bool.Parse(text);
		if (type.IsEnum)
			return Enum.Parse(type, text);
		if (type == typeof(float) || type == typeof(int))
			return Convert.ChangeType(n[0], type);
		if (type == typeof(Vector2))
			return new Vector2(n[0], n[1]);
		if (type == typeof(Vector3))
			return new Vector3(n[0], n[1], n[2]);
		if (type == typeof(Rect))
			return new Rect(n[0], n[1], n[2], n[3]);
		if (type == typeof(GameObject))
		{
			// A GameObject field holds a prefab, an asset outside the scene.
			GameObject prefab = Find(text);
			Player.MakePrefab(prefab);
			// Registering the prefab lets Find reach it by name even when no scene object has that
			// name.
			if (!Prefabs.Contains(prefab))
				Prefabs.Add(prefab);
			return prefab;
		}
		if (type == typeof(Transform))
			return Find(text).transform;
		if (typeof(Component).IsAssignableFrom(type))
			return Find(text).GetComponent(type);
		// Any other engine object is an asset loaded by its path under Resources, such as
		// Sounds/heidh for an AudioClip.
		if (typeof(Object).IsAssignableFrom(type))
			return Player.Asset(text, type) ?? throw new ArgumentException("no " + type.Name + " at Resources/" + text);
		throw new ArgumentException("can't set a " + type.Name);
	}
}
