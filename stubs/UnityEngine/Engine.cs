/*
 * Stand-in for the Unity engine (UnityEngine): the frame loop that Unity runs. This part is the
 * stand-in's own API for the host (play/ and the tests): register scenes, keep prefabs out of the
 * scene, give input and step frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string pendingLevel;
		internal static string loadedLevel = string.Empty;
		internal static int frame;
		internal static float time;

		// Input for the next frame, set by the host.
		internal static Vector2 mouse;
		internal static bool mouseHeld, mouseDown, touching;
		internal static Vector2 touch;
		internal static KeyCode keyEvent = KeyCode.None;
		internal static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		internal static string typed = string.Empty;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static List<GameObject> Objects { get { return scene.Where(go => go.activeInHierarchy).ToList(); } }
		internal static bool HasScene(string name) { return name != null && scenes.ContainsKey(name); }

		// Builds the named scene at once, in place of the current one.
		public static void LoadScene(string name) {
			foreach (GameObject go in scene.ToList()) DestroyNow(go);
			scene.Clear();
			routines.Clear();
			destroys.Clear();
			GUI.modalLastPass = false;
			loadedLevel = name;
			pendingLevel = null;
			scenes[name]();
		}

		// Takes an object and its children out of the scene, as a prefab that only Instantiate copies.
		public static void Prefab(GameObject go) {
			scene.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
		}

		public static void MouseDown(float x, float y) { mouse = new Vector2(x, y); mouseDown = true; mouseHeld = true; }
		public static void MouseUp() { mouseHeld = false; }
		public static void KeyDown(KeyCode key) { keyEvent = key; keysHeld.Add(key); }
		public static void KeyUp(KeyCode key) { keysHeld.Remove(key); }
		public static void Type(string text) { typed += text; }
		public static void Touch(Vector2? position) { touching = position.HasValue; if (position.HasValue) touch = position.Value; }

		public static void Step() {
			RunPending();
			// FixedUpdate runs exactly once each step here, and time moves on by one fixed
			// deltaTime per frame, whereas Unity may run FixedUpdate zero or several times in a
			// frame and lets frame time vary.
			Each("FixedUpdate");
			Physics.Step();
			RunPending();
			Each("Update");
			RunRoutines(false);
			GUI.Pass(Behaviours().Where(b => b.started && Method(b.GetType(), "OnGUI", 0) != null).ToList());
			RunRoutines(true);
			foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= time + 1e-4f).ToList()) {
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLevel != null) LoadScene(pendingLevel);
			frame++;
			time = frame * Time.deltaTime;
			mouseDown = false;
			keyEvent = KeyCode.None;
			typed = string.Empty;
		}

		static IEnumerable<MonoBehaviour> Behaviours() {
			return scene.ToList().Where(go => go.activeInHierarchy).SelectMany(go => go.components.ToList()).OfType<MonoBehaviour>();
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void RunPending() {
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken).ToList()) {
				b.awoken = true;
				Invoke(b, "Awake");
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started && b.enabled).ToList()) {
				b.started = true;
				if (Invoke(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
			}
		}

		static void Each(string name) {
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToList())
				if (Live(b)) Invoke(b, name);
		}

		static object Invoke(MonoBehaviour b, string name) {
			MethodInfo m = Method(b.GetType(), name, 0);
			return m == null ? null : Call(b, m, null);
		}

		// Finds an instance method by name and parameter count, public or not, up to MonoBehaviour.
		internal static MethodInfo Method(Type type, string name, int parameters) {
			string key = type.FullName + ":" + name + ":" + parameters;
			if (!methods.TryGetValue(key, out MethodInfo found)) {
				for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == parameters);
				methods[key] = found;
			}
			return found;
		}

		// A script's exception is written to the log and the frame goes on, as in Unity.
		internal static object Call(object target, MethodInfo m, object[] args) {
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.Log("Exception: " + e.InnerException);
				return null;
			}
		}

		internal static void Resume(Coroutine c) {
			try {
				if (!c.routine.MoveNext()) {
					routines.Remove(c);
					return;
				}
			} catch (Exception e) {
				Debug.Log("Exception: " + e);
				routines.Remove(c);
				return;
			}
			c.waitFor = c.routine.Current;
			c.frame = frame;
			if (c.waitFor is WaitForSeconds w) c.until = time + w.seconds;
		}

		static void RunRoutines(bool endOfFrame) {
			foreach (Coroutine c in routines.ToList()) {
				if (!routines.Contains(c)) continue;
				if (c.owner.destroyed) { routines.Remove(c); continue; }
				// A coroutine whose object is inactive is only skipped here and goes on once the
				// object is active again, whereas Unity stops every coroutine on an object when
				// that object is deactivated.
				if (!c.owner.gameObject.activeInHierarchy || (c.waitFor is WaitForEndOfFrame) != endOfFrame) continue;
				bool ready = c.waitFor is WaitForSeconds ? time >= c.until - 1e-4f
					: c.waitFor is WWW www ? www.isDone
					: endOfFrame || frame > c.frame;
				if (ready) Resume(c);
			}
		}

		internal static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			// Unlike Unity, no OnDisable or OnDestroy is called on the destroyed object's scripts.
			obj.destroyed = true;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				scene.Remove(go);
			} else if (obj is Component comp) {
				comp.gameObject.components.Remove(comp);
			}
			routines.RemoveAll(c => c.owner.destroyed);
		}

		// Copies a game object with its children and components; fields that point at the
		// original's own objects are pointed at their copies.
		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation) {
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CloneTree(original, null, map);
			copy.name = original.name + "(Clone)";
			// The copy is always active here, whereas Unity's Instantiate keeps the original's
			// active state, so an inactive original gives an inactive copy.
			copy.activeSelf = true;
			foreach (KeyValuePair<object, object> pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			return copy;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<object, object> map) {
			GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.parent = parent;
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components)
				if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in original.transform.children)
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map) {
			// Every instance field is copied, private and unserialized ones too, whereas Unity's
			// Instantiate copies only serialized fields and leaves the rest at their defaults.
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(from);
					// Each Material gets a copy of its own here, where Unity keeps pointing the
					// clone at the same material the original references.
					if (value is Material m) value = m.Copy();
					else if (value != null && map.TryGetValue(value, out object mapped)) value = mapped;
					f.SetValue(to, value);
				}
		}
	}
}
