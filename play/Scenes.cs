/*
 * The scenes that Unity would load, built in code: each set-up makes the objects that the scripts
 * look up, with their components and inspector values. Every texture, style, skin and clip field
 * left empty gets a blank placeholder named after its field; texture arrays get five.
 */
using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes {
	// Floors' tops; the runner stands on them.
	public const float TOP = 4;

	public static void Register() {
		Engine.RegisterScene("Intro", Intro);
		Engine.RegisterScene("Menu", () => { Shared(); Add<Menu>(new GameObject("Menu")); });
		Engine.RegisterScene("Login", () => { Shared(); Add<Login>(new GameObject("Login")); });
		Engine.RegisterScene("NoMoreGames", () => { Shared(); Add<NoMoreGames>(new GameObject("NoMoreGames")); });
		Engine.RegisterScene("Levels", () => {
			Shared();
			Add<Levels>(new GameObject("Levels"), l => l.over = false);
			Add<Levels>(new GameObject("LevelsOver"), l => l.over = true);
		});
		for (int i = 0; i < 5; i++) {
			int level = i;
			Engine.RegisterScene("Main" + (level + 1), () => Level(level));
		}
	}

	static T Add<T>(GameObject go, Action<T> set = null) where T : Component {
		T c = go.AddComponent<T>();
		Fill(c);
		if (set != null) set(c);
		return c;
	}

	static Texture2D Blank(string name) { return new Texture2D(name == "bgSup" ? 200 : 80, name == "bgSup" ? 120 : 80) { name = name }; }

	static void Fill(Component c) {
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.GetValue(c) != null) continue;
			Type t = f.FieldType;
			if (t == typeof(Texture) || t == typeof(Texture2D)) f.SetValue(c, Blank(f.Name));
			else if (t == typeof(GUISkin)) f.SetValue(c, new GUISkin { name = f.Name });
			else if (t == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
			else if (t == typeof(GUIStyle)) f.SetValue(c, new GUIStyle { name = f.Name, normal = new GUIStyleState { background = Blank(f.Name) } });
			else if (t == typeof(Texture[]) || t == typeof(Texture2D[])) {
				Array textures = Array.CreateInstance(t.GetElementType(), 5);
				for (int i = 0; i < 5; i++) textures.SetValue(Blank(f.Name + i), i);
				f.SetValue(c, textures);
			}
		}
	}

	static GameObject Obj(string name, float x, float y, float z, float sx, float sy, float sz, string tag = "Untagged", Transform parent = null) {
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		go.transform.localScale = new Vector3(sx, sy, sz);
		return go;
	}

	// In every scene: the loader, analytics and the main camera.
	static void Shared() {
		Add<URLLoader>(new GameObject("URL"));
		GameObject analytics = new GameObject("Analytics");
		Add<GoogleAnalytics>(analytics);
		Add<AnalyticsInstance>(analytics);
		Add<Camera>(Obj("Main Camera", 0, 0, -10, 1, 1, 1, "MainCamera"));
	}

	// The four tiles: 3 x 3 boxes around the camera; at 880 x 560 their centers are at GUI
	// (138, 280), (339, 280), (541, 280) and (742, 280).
	static void Intro() {
		Shared();
		Add<IntroGame>(new GameObject("Intro"));
		string[] tiles = { "Explosion", "Reto", "Rescate", "Aprendiz" };
		for (int i = 0; i < tiles.Length; i++)
			Add<Collider2D>(Obj(tiles[i], -5.4f + 3.6f * i, 0, 0, 3, 3, 1));
	}

	static GameObject Prefab(GameObject go) {
		Engine.Prefab(go);
		return go;
	}

	static GameObject Effect(string name, string cells = "0,1,2,3") {
		GameObject go = new GameObject(name);
		Add<Renderer>(go);
		Add<SpriteAnimator>(go, a => { a.filas = 1; a.columnas = 4; a.FPS = 12; a.animaciones = new[] { cells }; });
		return Prefab(go);
	}

	static GameObject Box(string name, float x, float y, float w, float h, string tag, bool trigger, Transform parent = null) {
		GameObject go = Obj(name, x, y, 0, w, h, 4, tag, parent);
		Add<Collider>(go, c => c.isTrigger = trigger);
		Add<Renderer>(go);
		return go;
	}

	static void Floor(string name, float from, float to) { Box(name, (from + to) / 2, TOP - 0.5f, to - from, 1, "Floor", false); }

	static void Animal(string name, float x) {
		GameObject go = Box(name, x, TOP + 0.5f, 1, 1, "Animal", true);
		Add<SpriteAnimator>(go, a => { a.filas = 2; a.columnas = 4; a.FPS = 10; a.animaciones = new[] { "0,1,2,3", "4,5,6,7" }; });
		Add<AnimalScript>(go);
	}

	static GameObject Wall(string name, float x, GameObject parent) {
		GameObject go = Box(name, x, TOP + 0.5f, 1, 1, "Obstacle", false);
		Add<BreakableObstacle>(go, b => b.parent = parent);
		return go;
	}

	// The collectables set, a prefab: the runner collects coins and the Bonus on its way, and the
	// five special items by jumping; the power-ups lie on the floors after the first gap.
	static GameObject Collectables() {
		GameObject set = new GameObject("Collectables");
		GameObject particles = Effect("Particulas");
		Action<string, float, float, Action<TriggerSpecialItem>> item = (name, x, y, flags) => {
			GameObject go = Box(name, x, y, 1, 1, "Untagged", true, set.transform);
			Add<TriggerSpecialItem>(go, t => { t.particles = particles; flags(t); });
		};
		foreach (float x in new[] { 5f, 6, 7 }) Add<TriggerMoney>(Box("Moneda", x, TOP + 0.5f, 1, 1, "Untagged", true, set.transform), t => t.particles = particles);
		Add<TriggerMoney>(Box("Bonus", 10, TOP + 0.5f, 1, 1, "Untagged", true, set.transform), t => t.particles = particles);
		for (int i = 0; i < 5; i++) item("Esp" + (i + 1), 14 + 2 * i, TOP + 2.3f, t => { });
		item("DobleSalto", 57, TOP + 0.5f, t => t.doubleJump = true);
		item("Revivir", 62, TOP + 0.5f, t => t.revive = true);
		item("Imparable", 82, TOP + 0.5f, t => t.unstoppable = true);
		item("SuperPoder", 110, TOP + 0.5f, t => t.superPower = true);
		item("Grande", 116, TOP + 0.5f, t => t.big = true);
		return Prefab(set);
	}

	// Main1..Main5: floors with two gaps, a breakable platform over a short one, a mobile
	// platform off the runner's path, two animals and two walls before the first gap, an animal
	// and two walls after the unstoppable power-up (in each pair the first wall's parent is the
	// second, so that an unstoppable runner breaks both), and the level's end at Constants.levelSizes.
	static void Level(int level) {
		Shared();
		Add<AudioManager>(new GameObject("AudioManager"));
		Add<Renderer>(Obj("Background", 0, 10, 30, 200, 40, 1));
		Add<Renderer>(Obj("Background2", 0, 10, 40, 200, 40, 1));

		GameObject set = Collectables();
		Object.Instantiate(set).name = "Collectables";

		Floor("Piso1", -20, 50);
		Floor("Piso2", 53, 75);
		Floor("Piso3", 78, 100);
		GameObject plataforma = Obj("PlataformaRompible", 100.75f, TOP - 0.5f, 0, 1, 1, 1);
		Add<BreakablePlatform>(Box("Rompible", 100.75f, TOP - 0.5f, 1.5f, 1, "Floor", false, plataforma.transform));
		Floor("Piso4", 101.5f, Constants.levelSizes[level] + 40);
		GameObject movil = Obj("PlataformaMovil", 70, TOP + 4, 10, 4, 1, 4, "Floor");
		Add<Collider>(movil);
		Add<MobilePlatform>(movil, m => m.range = 2);

		Animal("Pcerdo", 27);
		Animal("Ave", 35);
		Wall("Muro1", 43, Wall("Muro2", 44.5f, null));
		Animal("Pcerdo2", 90);
		Wall("Muro3", 96, Wall("Muro4", 97.5f, null));
		Add<ObstacleScript>(Box("Techo", 66, TOP + 4.5f, 2, 1, "Untagged", true));

		GameObject overlay = Obj("ambient", 0, 5, -5, 16, 10, 1);
		Add<Renderer>(overlay, r => r.enabled = false);
		Add<SpriteAnimator>(overlay, a => { a.filas = 1; a.columnas = 4; a.FPS = 10; a.animaciones = new[] { "0,1,2,3" }; });
		Add<ambient>(overlay);

		if (level == 4) Add<Night>(new GameObject("Noche"));
		GameObject faro = new GameObject("Luz");
		Add<Light>(faro, l => l.enabled = false);
		Add<luz>(faro);
		GameObject agua = Obj("Agua", 0, -2, 5, 200, 4, 1);
		Add<MeshFilter>(agua, m => m.mesh = new Mesh { uv = new[] {
			new Vector2(0, 0), new Vector2(0.25f, 0), new Vector2(0, 0.5f), new Vector2(0.25f, 0.5f),
			new Vector2(0.25f, 0), new Vector2(0.5f, 0), new Vector2(0.25f, 0.5f), new Vector2(0.5f, 0.5f) } });
		Add<MeshModifier>(agua);

		// The runner: its rotation turns its local z to world up, and it runs along local x.
		GameObject runner = Obj("Desoyo", 0, TOP, 0, 2.2f, 2.2f, 2.2f);
		runner.transform.rotation = Quaternion.Euler(-90, 0, 0);
		Add<Renderer>(runner);
		Add<SpriteAnimator>(runner, a => {
			a.filas = 5; a.columnas = 6; a.FPS = 12;
			// RUN, JUMP, FALL, JUMP2BREAK, JUMP2RUN (AnimationStates)
			a.animaciones = new[] { "0,1,2,3,4,5", "10,11,12,13,14", "15,16,17", "18,19,20,21", "24,25" };
		});
		Add<Collider>(runner);
		Add<Rigidbody>(runner);
		Add<big>(runner);
		GameObject[] children = new GameObject[4];
		string[] names = { "correr", "saltar", "itemReto", "itemPoder" };
		for (int i = 0; i < 4; i++) {
			children[i] = Obj(names[i], 0, TOP + 2, 0, 1, 1, 1, "Untagged", runner.transform);
			Add<Renderer>(children[i]);
			children[i].SetActive(false);
		}
		Add<PlayerController>(runner, p => {
			p.currentLevel = level;
			p.correr = children[0];
			p.saltar = children[1];
			p.itemReto = children[2];
			p.itemPoder = children[3];
			p.smokeJump = Effect("SmokeJump");
			Add<SmokeJump>(p.smokeJump);
			p.crashSparks = Effect("Chispas");
			p.MuerteCerdo = Effect("MuerteCerdo");
			p.MuertePajaro = Effect("MuertePajaro");
			p.ObstacleBreakable = Effect("MuroRoto");
			p.CollectablesInstance = set;
		});
	}
}
