/*
 * Stand-in for the Unity engine (UnityEngine): objects, game objects, components, transforms and
 * behaviours with their coroutines. Destroyed objects compare equal to null, as in Unity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		/// <summary>
		/// Compares references only, so a destroyed object doesn't equal null here; in Unity,
		/// Equals treats it as null, the same as ==.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) {
			// Only a GameObject can be cloned here, since other objects fail the cast; Unity also
			// clones components and assets.
			return Engine.Clone((GameObject)original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Clone((GameObject)original, position, rotation);
		}

		public static void Destroy(Object obj, float t = 0) {
			if (obj) Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject go in Engine.scene.ToList())
				if (go.activeInHierarchy) {
					Component c = go.GetComponent(type);
					if (c) return c;
				}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitFor;
		internal int frame;
		internal float until;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal int guiDepth;

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.routines.Add(c);
			Engine.Resume(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName) {
			IEnumerator routine = (IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null);
			Coroutine c = StartCoroutine(routine);
			c.methodName = methodName;
			return c;
		}

		public void StopCoroutine(string methodName) {
			Engine.routines.RemoveAll(c => c.owner == (object)this && c.methodName == methodName);
		}

		public void StopAllCoroutines() {
			Engine.routines.RemoveAll(c => c.owner == (object)this);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal bool activeSelf = true;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		/// <summary>
		/// Unity names a GameObject made without a name "New Game Object", not "GameObject".
		/// </summary>
		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Sets the flag only; in Unity, this also sends OnEnable or OnDisable to the object's
		/// behaviours.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent(Type type) {
			return Attach((Component)Activator.CreateInstance(type, true));
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public T[] GetComponents<T>() {
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>() {
			if (!activeInHierarchy) return default(T);
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform.children) {
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public static GameObject Find(string name) {
			return Engine.scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		// Calls the method on every component of this object that has it, public or not; a
		// receiver's exception is logged and the others still get the message, as in Unity.
		public void SendMessage(string methodName, object value) {
			foreach (Component c in components.ToList()) {
				if (c.destroyed) continue;
				MethodInfo m = Engine.Method(c.GetType(), methodName, 1) ?? Engine.Method(c.GetType(), methodName, 0);
				// When no component has the method, nothing happens here; Unity by default logs an
				// error because it requires a receiver.
				if (m != null) Engine.Call(c, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
		}
	}

	public enum Space { World, Self }

	public class Transform : Component {
		Vector3 localPos;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

		// A child keeps its offset from its parent; the parent's rotation and scale don't apply.
		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.position + localPos; }
			set { localPos = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) {
			position = position + (relativeTo == Space.World ? translation : rotation * translation);
		}
	}
}
