/*
 * The start: what Unity would do for the game's scripts. It registers the scenes (Scenes.cs),
 * starts with Intro, and runs the frame loop on commands read from standard input, one a line,
 * pacing frames at 50 a second.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Host {
	static Stopwatch clock = Stopwatch.StartNew();
	static long frames;

	public static void Main(string[] args) {
		Scenes.Register();
		Engine.LoadScene("Intro");
		Engine.Step();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string shown = Run(line, true);
			if (shown == null) break;
			Console.Write(shown);
		}
	}

	/// <summary>
	/// Runs one command (each runs at least one frame) and answers what it prints, or null for
	/// quit. Unpaced, the frames run as fast as they can, as the tests run them.
	/// </summary>
	public static string Run(string line, bool paced) {
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : string.Empty;
		string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0]) {
			case "click":
				Engine.MouseDown(Number(args[0]), Number(args[1]));
				Frames(1, paced);
				Engine.MouseUp();
				Frames(1, paced);
				break;
			case "type":
				Engine.Type(rest);
				Frames(1, paced);
				break;
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), args[0], true);
				Engine.KeyDown(key);
				Frames(args.Length > 1 ? Seconds(args[1]) : 1, paced);
				Engine.KeyUp(key);
				break;
			case "drag":
				float dx = Number(args[0]);
				for (int i = 0; i <= 10; i++) {
					Engine.Touch(new Vector2(Screen.width / 2 + dx * i / 10, Screen.height / 2));
					Frames(1, paced);
				}
				Engine.Touch(null);
				Frames(1, paced);
				break;
			case "wait":
				Frames(Seconds(args[0]), paced);
				break;
			case "show":
				Frames(1, paced);
				return "scene " + Application.loadedLevelName + "\n" + string.Concat(GUI.lastPass.Select(c => c + "\n")) + Seen();
			case "quit":
				return null;
			default:
				Frames(1, paced);
				return "unknown command: " + line + "\n";
		}
		return string.Empty;
	}

	// The renderer's stand-in: each active object with an enabled Renderer inside the main camera's
	// view (the screen's corners in the world), with its world position.
	static string Seen() {
		Vector3 low = Camera.main.ScreenToWorldPoint(Vector3.zero), high = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		string seen = string.Empty;
		foreach (GameObject go in Engine.Objects) {
			Renderer r = go.GetComponent<Renderer>();
			Vector3 p = go.transform.position;
			if (r && r.enabled && p.x >= low.x && p.x <= high.x && p.y >= low.y && p.y <= high.y)
				seen += string.Format(CultureInfo.InvariantCulture, "Object {0} {1:0.0} {2:0.0}\n", go.name, p.x, p.y);
		}
		return seen;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static int Seconds(string s) { return Math.Max(1, (int)Math.Round(Number(s) / Time.deltaTime)); }

	static void Frames(int count, bool paced) {
		for (int i = 0; i < count; i++) {
			Engine.Step();
			frames++;
			if (paced) {
				long wait = frames * 20 - clock.ElapsedMilliseconds;
				if (wait > 0) Thread.Sleep((int)wait);
				else if (wait < -200) frames = clock.ElapsedMilliseconds / 20;
			}
		}
	}
}
