using System;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads the menu, then runs frames from the commands typed on standard
/// input, one a line, until the input ends.
/// </summary>
public static class Program {
	public static void Main() {
		Levels.Load("TeamTwoSee");
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words[0] == "show")
				Show();
			else if (words[0] != "click")
				Hold(words);
			else if (words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y)) {
				Engine.click = new Vector3(x, y, 0);
				Engine.Step();
			} else
				Console.WriteLine("usage: click X Y");
		}
	}

	// KEY... [N]: holds the keys for N frames, 1 if N is left out.
	static void Hold(string[] words) {
		int frames = 1, keys = words.Length;
		if (int.TryParse(words[keys - 1], out int count)) {
			frames = count;
			keys--;
		}
		for (int i = 0; i < keys; i++) {
			if (Array.IndexOf(Enum.GetNames<KeyCode>(), words[i]) < 0) {
				Console.WriteLine("unknown command or key: " + words[i]);
				Input.held.Clear();
				return;
			}
			Input.held.Add(Enum.Parse<KeyCode>(words[i]));
		}
		for (int frame = 0; frame < frames; frame++)
			Engine.Step();
		Input.held.Clear();
	}

	// The level, what the GUI drew in the last frame, what is shown and what sounds.
	static void Show() {
		Console.WriteLine("level: " + Application.loadedLevelName);
		foreach ((string style, string text, Rect rect) in Engine.drawn)
			Console.WriteLine("gui: " + (string.IsNullOrEmpty(text) ? style : text));
		foreach (GameObject gameObject in Engine.scene) {
			Renderer renderer = gameObject.renderer;
			if (renderer != null && renderer.enabled)
				Console.WriteLine("shown: " + gameObject.name + " " + gameObject.transform.position + (renderer.material == null ? "" : " " + renderer.material.name));
			foreach (AudioSource source in gameObject.GetComponents<AudioSource>()) {
				if (source.isPlaying)
					Console.WriteLine("plays: " + gameObject.name + " " + source.clip.name);
				if (source.oneShot != null)
					Console.WriteLine("played once: " + gameObject.name + " " + source.oneShot.name);
				source.oneShot = null;
			}
		}
	}
}
