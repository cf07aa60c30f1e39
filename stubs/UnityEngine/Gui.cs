// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle, GUISkin, GUIUtility): only the members this game's scripts call.
// Nothing is rendered: each call in the OnGUI pass adds a text line to Player.Gui, and buttons answer the frame's click.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public int fontSize;
		public float fixedWidth;
		public float fixedHeight;

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			normal.textColor = other.normal.textColor;
			font = other.font;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			fontSize = other.fontSize;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
		}
	}

	public class GUISkin
	{
		Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string styleName)
		{
			if (!styles.ContainsKey(styleName))
				styles[styleName] = new GUIStyle();
			return styles[styleName];
		}
	}

	public static class GUI
	{
		internal static Vector2? click;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin = new GUISkin();

		static void Record(string kind, string content, Rect rect, string end = "")
		{
			float angle = (float)(Math.Atan2(matrix.m10, matrix.m00) * 180 / Math.PI);
			// the pivot of a turn is the point it leaves in place: (I - R) p = t
			float c = 1 - matrix.m00, s = matrix.m10, d = c * c + s * s;
			Player.Gui.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1} ({2:0.##}, {3:0.##}, {4:0.##}, {5:0.##}){6}{7}",
				kind, content, rect.x, rect.y, rect.width, rect.height, Math.Abs(angle) > 0.01 ? string.Format(CultureInfo.InvariantCulture, " angle {0:0.##} about ({1:0.##}, {2:0.##})", angle,
				(c * matrix.m03 - s * matrix.m13) / d, (s * matrix.m03 + c * matrix.m13) / d) : "", end));
		}

		static string Name(Texture texture)
		{
			return texture == null ? "none" : texture.name;
		}

		static bool Clicked(Rect rect)
		{
			if (click == null || !rect.Contains(click.Value))
				return false;
			click = null;
			return true;
		}

		public static void Label(Rect position, string text)
		{
			Record("label", "\"" + text + "\"", position);
		}

		/// <summary>
		/// The style is ignored, so font, size and alignment change nothing here. In Unity, the
		/// style decides how the text is drawn.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Label(position, text);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			bool clicked = Clicked(position);
			Record("button", "\"" + text + "\"", position, clicked ? " clicked" : "");
			return clicked;
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			bool clicked = Clicked(position);
			Record("button", Name(image), position, clicked ? " clicked" : "");
			return clicked;
		}

		public static bool RepeatButton(Rect position, Texture image, GUIStyle style)
		{
			bool held = Clicked(position) || Input.mouseHeld && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
			Record("repeat button", Name(image), position, held ? " held" : "");
			return held;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("texture", Name(image), position);
		}

		/// <summary>
		/// scaleMode and alphaBlend are dropped. In Unity they decide how the image fits the
		/// rectangle and whether it is blended.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			DrawTexture(position, image);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
		{
			DrawTexture(position, image);
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 pivot = pivotPoint;
			GUI.matrix = Matrix4x4.Translate(pivot) * Matrix4x4.Rotate(Quaternion.Euler(0, 0, angle)) * Matrix4x4.Translate(-pivot) * GUI.matrix;
		}
	}
}
