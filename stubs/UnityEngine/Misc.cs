/*
 * Stand-in for the Unity engine (UnityEngine): application and scenes, time, screen, input,
 * PlayerPrefs, logging, rendering and sound objects, yields and WWW. What needs a device here
 * (sound, video, a browser) writes to the log what it would do.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		/// <summary>
		/// Draws nothing in this stub; in Unity, the ray shows as a line in the scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.02 here; Unity reports the time the last frame actually took.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return Engine.time; } }
	}

	public static class Screen {
		public static int width { get; set; } = 880;
		public static int height { get; set; } = 560;
	}

	public static class Application {
		public static string loadedLevelName { get { return Engine.loadedLevel; } }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static bool CanStreamedLevelBeLoaded(string name) { return Engine.HasScene(name); }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		public static Vector3 mousePosition { get { return new Vector3(Engine.mouse.x, Screen.height - Engine.mouse.y, 0); } }
		/// <summary>
		/// Only button 0 can report a press here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseHeld; }
		public static bool GetKey(KeyCode key) { return Engine.keysHeld.Contains(key); }
		public static int touchCount { get { return Engine.touching ? 1 : 0; } }
		/// <summary>
		/// The index is ignored here; Unity throws for an index at or past touchCount.
		/// </summary>
		public static Touch GetTouch(int index) { return new Touch { position = Engine.touch }; }
	}

	// Kept in the file that PLAYERPREFS names, one key=value a line, or in memory when it is unset.
	public static class PlayerPrefs {
		static Dictionary<string, string> memory = new Dictionary<string, string>();

		static Dictionary<string, string> Load() {
			string file = Environment.GetEnvironmentVariable("PLAYERPREFS");
			if (string.IsNullOrEmpty(file)) return memory;
			if (!File.Exists(file)) return new Dictionary<string, string>();
			return File.ReadAllLines(file).Where(l => l.Contains('='))
				.ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
		}

		public static string GetString(string key, string defaultValue = "") {
			return Load().TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) {
			Dictionary<string, string> prefs = Load();
			// Line breaks become spaces here so the one-line-per-key file stays readable; Unity
			// stores the string as given.
			prefs[key] = value.Replace("\n", " ");
			string file = Environment.GetEnvironmentVariable("PLAYERPREFS");
			if (!string.IsNullOrEmpty(file)) File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class Texture : Object {
		public int width;
		public int height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class TextAsset : Object {
		public string text = string.Empty;
	}

	public class Material {
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		internal Material Copy() { return (Material)MemberwiseClone(); }
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material own;
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
	}

	public class Light : Behaviour { }

	public class Mesh : Object {
		public Vector2[] uv = new Vector2[0];
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class AudioClip : Object { }

	public static class AudioSource {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("PlayClipAtPoint: " + (clip ? clip.name : "null")); }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class Handheld {
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) {
			Debug.Log("PlayFullScreenMovie: " + path);
		}
	}

	public class AsyncOperation { }

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	// GET, or a form-encoded POST when a form is given, in the background. WWW_BASE, when set,
	// replaces the scheme and host of the address.
	public class WWW {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
		readonly Task<string[]> request;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form) {
			string address = Address(url);
			request = Task.Run(async () => {
				try {
					HttpResponseMessage response = form == null ? await client.GetAsync(address)
						: await client.PostAsync(address, new FormUrlEncodedContent(form.fields));
					string body = await response.Content.ReadAsStringAsync();
					return new[] { body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase };
				} catch (Exception e) {
					return new[] { string.Empty, e.Message };
				}
			});
		}

		static string Address(string url) {
			string b = Environment.GetEnvironmentVariable("WWW_BASE");
			return string.IsNullOrEmpty(b) ? url : b.TrimEnd('/') + new Uri(url).PathAndQuery;
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return isDone ? request.Result[0] : string.Empty; } }
		public string error { get { return isDone ? request.Result[1] : null; } }
	}
}
