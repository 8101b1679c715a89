/*
 * Stand-in for the Unity engine (UnityEngine): immediate-mode GUI. One pass a frame with that
 * frame's input event; buttons and text fields take clicks, and every control drawn is kept in
 * GUI.lastPass with its rect and text (or its texture's or style's name) for the host to show.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum EventType { MouseDown, MouseUp, KeyDown, Repaint, Layout, Used }
	public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Event {
		public EventType type;
		public KeyCode keyCode;
		public Vector2 mousePosition;
		public static Event current { get; internal set; }
		public void Use() { type = EventType.Used; }
	}

	public class GUIStyleState {
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle {
		public string name = string.Empty;
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public TextAnchor alignment;
	}

	public class GUISkin : Object {
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle textField = new GUIStyle { name = "textfield" };
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle box = new GUIStyle { name = "box" };
	}

	public class DrawnControl {
		public string kind;
		public Rect rect;
		public string text;
		public override string ToString() { return kind + " [" + rect + "] " + text; }
	}

	public static class GUIUtility {
		// Rotation is not drawn here; the controls keep their rects.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}

	public static class GUI {
		public delegate void WindowFunction(int id);

		static GUISkin skinInUse;
		static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
		public static GUISkin skin { get { return skinInUse ?? defaultSkin; } set { skinInUse = value; } }
		public static Color contentColor = Color.white;
		public static int depth;

		public static List<DrawnControl> lastPass = new List<DrawnControl>();
		static List<DrawnControl> drawing = new List<DrawnControl>();
		static Stack<Vector2> offsets = new Stack<Vector2>();
		static Vector2 offset;
		internal static bool modalLastPass;
		static bool modalThisPass;
		static int insideModal;
		static string nextName, focused = string.Empty;
		static int fieldCount;

		// Runs every OnGUI of the frame, the front one (lowest depth) first so that it takes the click.
		internal static void Pass(List<MonoBehaviour> behaviours) {
			Event.current = Engine.mouseDown ? new Event { type = EventType.MouseDown, mousePosition = Engine.mouse }
				: Engine.keyEvent != KeyCode.None ? new Event { type = EventType.KeyDown, keyCode = Engine.keyEvent }
				: new Event { type = EventType.Repaint };
			if (Event.current.type == EventType.MouseDown) focused = string.Empty;
			drawing = new List<DrawnControl>();
			modalThisPass = false;
			fieldCount = 0;
			behaviours.Sort((a, b) => a.guiDepth.CompareTo(b.guiDepth));
			foreach (MonoBehaviour b in behaviours) {
				if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				skinInUse = null;
				contentColor = Color.white;
				depth = b.guiDepth;
				offsets.Clear();
				offset = Vector2.zero;
				insideModal = 0;
				Engine.Call(b, Engine.Method(b.GetType(), "OnGUI", 0), null);
				b.guiDepth = depth;
			}
			modalLastPass = modalThisPass;
			lastPass = drawing;
		}

		static Rect Record(string kind, Rect position, string text) {
			Rect r = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
			drawing.Add(new DrawnControl { kind = kind, rect = r, text = text ?? string.Empty });
			return r;
		}

		// The first control that a mouse-down falls in takes it; under a modal window shown in the
		// last pass only controls inside modal windows can.
		static bool Clicked(Rect r) {
			Event e = Event.current;
			if (e == null || e.type != EventType.MouseDown || !r.Contains(e.mousePosition)) return false;
			if (modalLastPass && insideModal == 0) return false;
			e.Use();
			return true;
		}

		static string Name(Object o) { return o ? o.name : string.Empty; }
		static string Text(string text, GUIStyle style) { return string.IsNullOrEmpty(text) && style != null ? style.name : text; }

		public static bool Button(Rect position, string text) { return Clicked(Record("Button", position, text)); }
		public static bool Button(Rect position, Texture image) { return Clicked(Record("Button", position, Name(image))); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(Record("Button", position, Text(text, style))); }

		public static void Label(Rect position, string text) { Record("Label", position, text); }
		/// <summary>
		/// The style argument is ignored here, so the text is recorded as given; Unity draws the
		/// label with that style.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text); }
		public static void Box(Rect position, string text) { Record("Box", position, text); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, Text(text, style)); }
		public static void Box(Rect position, Texture image) { Record("Box", position, Name(image)); }
		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, Name(image)); }
		/// <summary>
		/// The scale mode is ignored here; Unity uses it to fit the texture into the rect.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Record("Texture", position, Name(image)); }

		public static void SetNextControlName(string name) { nextName = name; }
		public static string GetNameOfFocusedControl() { return focused.StartsWith("#") ? string.Empty : focused; }

		/// <summary>
		/// The style is ignored, and typed text is only appended to the end (see Field); Unity
		/// edits the text at the cursor and handles keys such as Backspace.
		/// </summary>
		public static string TextField(Rect position, string text, GUIStyle style) { return Field("TextField", position, text, text); }

		public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style) {
			return Field("PasswordField", position, password, new string(maskChar, password.Length));
		}

		// A click inside gives the field focus; typed text goes to the focused field.
		static string Field(string kind, Rect position, string text, string shown) {
			string id = nextName ?? "#" + fieldCount;
			nextName = null;
			fieldCount++;
			if (Clicked(Record(kind, position, shown))) focused = id;
			if (focused == id && Engine.typed.Length > 0) {
				text += Engine.typed;
				Engine.typed = string.Empty;
			}
			return text;
		}

		public static void ModalWindow(int id, Rect clientRect, WindowFunction func, string text) {
			modalThisPass = true;
			Record("Window", clientRect, text);
			BeginGroup(clientRect);
			insideModal++;
			func(id);
			insideModal--;
			EndGroup();
		}

		/// <summary>
		/// Only shifts later rects by the group's position; unlike Unity, nothing drawn inside is
		/// clipped to the group.
		/// </summary>
		public static void BeginGroup(Rect position) {
			offsets.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup() { offset = offsets.Pop(); }

		/// <summary>
		/// Gives back the scroll position unchanged and clips nothing; in Unity, the user's
		/// scrolling changes the returned position.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) {
			offsets.Push(offset);
			offset = new Vector2(offset.x + position.x - viewRect.x - scrollPosition.x, offset.y + position.y - viewRect.y - scrollPosition.y);
			return scrollPosition;
		}

		public static void EndScrollView() { offset = offsets.Pop(); }

		/// <summary>
		/// Records the bar and returns the value unchanged; in Unity, the returned value follows
		/// the user's dragging.
		/// </summary>
		public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue) {
			Record("Scrollbar", position, value.ToString());
			return value;
		}
	}
}
