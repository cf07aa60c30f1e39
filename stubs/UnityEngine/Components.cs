// Stand-in for the Unity engine's built-in components and assets (audio, animation, camera, renderers, textures, GUIText):
// only the members this game's scripts call. Sound and animation are not played: each call is logged for the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool muted, playing;
		float playStart;

		public bool mute
		{
			get { return muted; }
			set
			{
				if (value != muted)
					Player.Write("audio " + name + ": mute " + value.ToString().ToLower());
				muted = value;
			}
		}

		public bool isPlaying
		{
			get { return playing && (loop || clip == null || Time.realtimeSinceStartup - playStart < clip.length); }
		}

		internal override void OnEnabled(bool value)
		{
			Player.Write("audio " + name + ": enabled " + value.ToString().ToLower());
			if (!value)
				playing = false;
		}

		public void Play()
		{
			if (!enabled)
			{
				Player.Write("audio " + name + ": can not play a disabled audio source");
				return;
			}
			playing = true;
			playStart = Time.realtimeSinceStartup;
			Player.Write("audio " + name + ": play " + (clip == null ? "nothing" : clip.name) + (loop ? " (loop)" : "") + (muted ? " (muted)" : ""));
		}

		public void Stop()
		{
			if (isPlaying)
				Player.Write("audio " + name + ": stop");
			playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (!enabled)
				Player.Write("audio " + name + ": can not play a disabled audio source");
			else
				Player.Write("audio " + name + ": one shot " + clip.name);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Player.Write("audio: clip at point " + clip.name);
		}
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;

		/// <summary>
		/// This stub always logs and returns true, even for a name with no clip. Unity's
		/// Animation.Play returns false when the animation can't be played.
		/// </summary>
		public bool Play(string animation)
		{
			Player.Write("animation " + name + ": play " + animation + " (" + wrapMode + ")");
			return true;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Player.objects)
					if (go.tag == "MainCamera" && go.GetComponent<Camera>() != null)
						return go.GetComponent<Camera>();
				return null;
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		Material own;

		/// <summary>
		/// A box of zero size at the object's position. Unity's Renderer.bounds instead encloses
		/// the rendered mesh or sprite in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Material material { get { return own ?? (own = new Material()); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public int fontSize;
		public Color color = Color.white;
	}

	public class Collision
	{
		public Collision(GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Font : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		int width;

		public Texture2D(int width, int height)
		{
			this.width = width;
			pixels = new Color[width * height];
		}

		public void SetPixels(Color[] colors)
		{
			colors.CopyTo(pixels, 0);
		}

		public void SetPixel(int x, int y, Color color)
		{
			pixels[y * width + x] = color;
		}

		public Color GetPixel(int x, int y)
		{
			return pixels[y * width + x];
		}

		public void Apply()
		{
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; internal set; }
	}
}
