// Stand-in for the Unity engine's Application, Time, Screen, Input, Debug, PlayerPrefs, Resources, device and Java bridge
// classes and the enums the scripts name: only the members this game's scripts call. Player (Player.cs) drives them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static int levelCount { get { return Player.scenes.Length; } }
		public static bool isLoadingLevel { get { return Player.pendingLevel >= 0; } }
		public static RuntimePlatform platform { get { return Player.Platform; } }
		public static SystemLanguage systemLanguage { get { return Player.Language; } }

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= levelCount)
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			else
				Player.pendingLevel = index;
		}

		public static void LoadLevel(string name)
		{
			if (Array.IndexOf(Player.scenes, name) < 0)
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else
				LoadLevel(Array.IndexOf(Player.scenes, name));
		}

		/// <summary>
		/// Unity's LoadLevelAsync returns an AsyncOperation and loads in the background. This one
		/// returns nothing and queues the same load as LoadLevel.
		/// </summary>
		public static void LoadLevelAsync(int index)
		{
			LoadLevel(index);
		}

		/// <summary>
		/// Fixed at false here, whereas Unity reports whether a Pro license is present.
		/// </summary>
		public static bool HasProLicense()
		{
			return false;
		}

		public static void Quit()
		{
			Player.Write("Application.Quit");
			Player.Quit();
		}

		public static void OpenURL(string url)
		{
			Player.Write("Application.OpenURL " + url);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Here this is the raw deltaTime; Unity's smoothDeltaTime is smoothed over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get { return Player.FrameTime; } }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }

		internal static void Advance(float realTime)
		{
			deltaTime = realTime * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			realtimeSinceStartup += realTime;
		}

		internal static void Reset()
		{
			timeScale = 1;
			deltaTime = time = realtimeSinceStartup = timeSinceLevelLoad = 0;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 480;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public struct Touch
	{
		public Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase)
		{
			this.position = position;
			this.deltaPosition = deltaPosition;
			this.phase = phase;
		}

		public Vector2 position { get; }
		public Vector2 deltaPosition { get; }
		public TouchPhase phase { get; }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool mouseHeld;

		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool multiTouchEnabled { get; set; }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouseHeld;
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Player.Write(message.ToString());
		}

		public static void LogError(object message)
		{
			Player.Write("error: " + message);
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void Save()
		{
			if (Player.PrefsFile != null)
				File.WriteAllLines(Player.PrefsFile, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Resources
	{
		static Dictionary<string, Object[]> loaded = new Dictionary<string, Object[]>();

		public static Object Load(string path)
		{
			return LoadFile(path).FirstOrDefault();
		}

		public static Object[] LoadAll(string path)
		{
			string folder = Path.Combine(Player.ResourcesFolder, path);
			if (!Directory.Exists(folder))
				return new Object[0];
			return Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
				.OrderBy(file => file, StringComparer.Ordinal)
				.SelectMany(file => Assets(file, Path.GetRelativePath(Player.ResourcesFolder, file).Replace('\\', '/'))).ToArray();
		}

		internal static Object[] LoadFile(string path)
		{
			string folder = Path.GetDirectoryName(Path.Combine(Player.ResourcesFolder, path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault() : null;
			return file == null ? new Object[0] : Assets(file, path);
		}

		// The assets of one file, read once; path is the file's path under Resources.
		static Object[] Assets(string file, string path)
		{
			Object[] assets;
			if (!loaded.TryGetValue(file, out assets))
			{
				assets = Read(file, path.Split('/').Contains("Sprites"));
				loaded[file] = assets;
			}
			return assets;
		}

		static Object[] Read(string file, bool sprite)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".txt":
				case ".json":
				case ".xml":
				case ".bytes":
					return new Object[] { new TextAsset { name = name, text = File.ReadAllText(file) } };
				case ".png":
				case ".jpg":
					// Images are never decoded: each one becomes a 1×1 texture, plus a sprite when
					// it sits under a Sprites folder. Unity's imported texture has the image's own
					// size and pixels.
					Texture2D texture = new Texture2D(1, 1) { name = name };
					return sprite ? new Object[] { texture, new Sprite { name = name, texture = texture } } : new Object[] { texture };
				case ".wav":
					return new Object[] { new AudioClip { name = name, length = WavLength(File.ReadAllBytes(file)) } };
				case ".ttf":
					return new Object[] { new Font { name = name } };
			}
			return new Object[0];
		}

		static float WavLength(byte[] wav)
		{
			int channels = 1, rate = 1, bits = 8;
			for (int at = 12; at + 8 <= wav.Length; at += 8 + BitConverter.ToInt32(wav, at + 4))
			{
				string chunk = System.Text.Encoding.ASCII.GetString(wav, at, 4);
				if (chunk == "fmt ")
				{
					channels = BitConverter.ToInt16(wav, at + 10);
					rate = BitConverter.ToInt32(wav, at + 12);
					bits = BitConverter.ToInt16(wav, at + 22);
				}
				else if (chunk == "data")
					return BitConverter.ToInt32(wav, at + 4) / (float)(rate * channels * bits / 8);
			}
			return 0;
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Player.Write("Handheld.Vibrate");
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		protected string className;

		public AndroidJavaObject(string className)
		{
			if (Application.platform != RuntimePlatform.Android)
				throw new Exception("AndroidJavaObject: no Java VM on " + Application.platform);
			this.className = className;
		}

		public void Dispose()
		{
		}

		public override string ToString()
		{
			return className;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)new AndroidJavaObject(className + "." + fieldName);
		}

		/// <summary>
		/// This only logs the call as class.method(args). Unity's CallStatic invokes the static
		/// Java method.
		/// </summary>
		public void CallStatic(string methodName, params object[] args)
		{
			Player.Write(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public enum KeyCode { None, Escape, Return, Space }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum RuntimePlatform { Android, IPhonePlayer, WP8Player }
	public enum SystemLanguage { English, Russian, Korean, German, French, Spanish, Italian, Japanese, Chinese, Unknown }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
