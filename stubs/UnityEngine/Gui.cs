// A plain stand-in for the game engine, not the engine: its immediate-mode GUI records what it
// draws in a frame, so that a host can show the screen. Layout groups place nothing.
using System;

namespace UnityEngine {
	public class GUIStyle {
		public string name;
	}

	// A skin's styles are blank placeholders that have names; there is no art.
	public class GUISkin : Object {
		readonly GUIStyle[] styles;

		public GUISkin(params string[] styleNames) {
			styles = Array.ConvertAll(styleNames, styleName => new GUIStyle { name = styleName });
		}

		public GUIStyle FindStyle(string styleName) {
			return Array.Find(styles, style => style.name == styleName);
		}
	}

	public static class GUI {
		public static GUISkin skin;

		public static void Label(Rect position, string text, GUIStyle style) {
			Engine.drawn.Add((style == null ? null : style.name, text, position));
		}

		// True when the host's click of this frame falls inside it.
		public static bool Button(Rect position, string text, GUIStyle style) {
			Label(position, text, style);
			return Engine.click.HasValue && position.Contains(Engine.click.Value);
		}
	}

	public static class GUILayout {
		public static void Label(string text) {
			GUI.Label(new Rect(), text, null);
		}

		public static void BeginArea(Rect screenRect) {
		}

		public static void EndArea() {
		}

		public static void BeginVertical() {
		}

		public static void EndVertical() {
		}

		public static void BeginHorizontal() {
		}

		public static void EndHorizontal() {
		}

		public static void FlexibleSpace() {
		}
	}
}
