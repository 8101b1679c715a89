using System.Linq;
using System.Net.Http;
using System.Text;
using UnityEngine;
using Xunit;

public class LevelsTests {
	/// <summary>
	/// True while any control of kind Window was drawn in the latest GUI pass.
	/// </summary>
	static bool Cargando() { return GUI.lastPass.Any(c => c.kind == "Window"); }

	/// <summary>
	/// Blocks on the request and asserts that the response body contains true, so a refused seed
	/// fails the test here.
	/// </summary>
	static void Post(Juego j, string ruta, string campos) {
		using (HttpClient c = new HttpClient())
			Assert.Contains("true", c.PostAsync(j.portal.BaseUrl + ruta, new StringContent(campos, Encoding.UTF8, "application/x-www-form-urlencoded")).Result.Content.ReadAsStringAsync().Result);
	}

	/// <summary>
	/// Waits for the Window to go, clicks Play, then waits for both the Levels scene and no Window,
	/// up to 1500 frames each.
	/// </summary>
	static void Entrar(Juego j) {
		Assert.True(j.WaitFor(() => !Cargando(), 30));
		j.Click("button");
		Assert.True(j.WaitFor(() => j.Scene == "Levels" && !Cargando(), 30));
	}

	/// <summary>
	/// nivel is 1-based; ElementAt throws if fewer buttons are drawn. The click is at a fixed y of
	/// 270 and 100 to the right of the button's left edge clamped at 0, e.g. r.x of -40 clicks at x
	/// 100.
	/// </summary>
	static void ClickNivel(Juego j, int nivel) {
		Rect r = GUI.lastPass.Where(c => c.text == "stlLevelBtn").ElementAt(nivel - 1).rect;
		j.Run("click " + (System.Math.Max(r.x, 0) + 100) + " 270");
	}

	// The completed levels load from the portal and an unlocked level opens after the portal's play count.
	[Fact]
	public void Niveles_RecordsYAbreNivel() {
		using (Juego j = new Juego("Menu", "7")) {
			// The record is seeded before entering, so Levels loads it on its first request.
			Post(j, "/api/usuario/guardarNivel", "idUsuario=7&nivel=1&puntos=450&monedas=37&items=5");
			Entrar(j);
			Assert.True(j.Shows("450") && j.Shows("37"));
			// The items value must sit at x 153 exactly, which pins the layout.
			Assert.Contains(GUI.lastPass, c => c.text == "5" && c.rect.x == 153);
			ClickNivel(j, 2);
			Assert.True(j.WaitFor(Cargando, 30));
			Assert.True(j.WaitFor(() => j.Scene == "Main2", 8));
		}
	}

	// 50 plays today or more opens NoMoreGames.
	[Fact]
	public void Niveles_CincuentaJugadas() {
		using (Juego j = new Juego("Menu", "7")) {
			// Fifty identical scores for user 7 reach the limit of fifty plays named above.
			for (int i = 0; i < 50; i++)
				Post(j, "/api/usuario/agregarPuntaje", "id=7&idJuego=3&monedas=0&puntos=0");
			Entrar(j);
			ClickNivel(j, 1);
			Assert.True(j.WaitFor(() => j.Scene == "NoMoreGames", 30));
		}
	}

	// A guest: skip hides the video prompt, help pages, the drag, the locked level's message, a level opens without a request, back opens Menu.
	[Fact]
	public void Niveles_Invitado() {
		// The portal is created but not started, so requests to its address fail.
		using (Juego j = new Juego("Levels", null, false)) {
			Assert.False(j.Shows("stlBotonAtras"));
			j.Click("buttonSkip");
			Assert.True(j.Shows("stlBotonAtras") && !j.Shows("buttonSkip"));
			j.Click("stlBotonInstrucciones");
			j.Click("buttonArrowDown");
			Assert.True(j.Shows("helpPage1"));
			j.Click("buttonArrowUp");
			Assert.True(j.Shows("helpPage0"));
			j.Click("buttonCloseHelpTexture");
			Assert.False(Cargando());
			j.Run("drag -200");
			j.Run("wait 2");
			// After a drag of -200 and 2 s to settle, the first level texture must sit at x -395.
			Assert.Equal(-395, j.Control("levelTextures0").rect.x);
			ClickNivel(j, 2);
			Assert.True(j.Shows("Debes completar el nivel anterior para jugar este!") && !Cargando());
			// The list is dragged back first so that the first button is under the click point
			// again.
			j.Run("drag 200");
			j.Run("wait 2");
			ClickNivel(j, 1);
			Assert.True(j.WaitFor(() => j.Scene == "Main1", 8));
			Assert.False(Constants.internetError);
		}
		using (Juego j = new Juego("Levels")) {
			j.Click("buttonSkip");
			j.Click("stlBotonAtras");
			Assert.True(j.WaitFor(() => j.Scene == "Menu", 1));
		}
	}

	// callbackNiveles: a success key or a status key leaves one level; an array unlocks the next, at most five.
	[Fact]
	public void CallbackNiveles_TresRespuestas() {
		using (Juego j = new Juego("Levels")) {
			// Calls the callback directly, so no portal request is involved.
			Levels levels = GameObject.Find("Levels").GetComponent<Levels>();
			foreach (string resp in new[] { "{\"success\":false}", "{\"status\":\"sin niveles\"}" }) {
				// Setting 4 before each response shows that the callback resets the count to 1
				// rather than leaving it.
				Constants.levelsUnlocked = 4;
				levels.callbackNiveles(resp);
				Assert.Equal(1, Constants.levelsUnlocked);
			}
			// The second entry has no monedas, so the assert below shows the missing field writes
			// 0 over this 9.
			Constants.moneyLevels[1] = 9;
			levels.callbackNiveles("[{\"puntos\":\"450\",\"monedas\":\"37\",\"items\":\"5\"},{\"puntos\":\"90\"}]");
			// Two entries unlock three levels.
			Assert.Equal(3, Constants.levelsUnlocked);
			Assert.Equal(new[] { 450, 90 }, Constants.scoreMaxLevels.Take(2));
			Assert.Equal(new[] { 37, 0 }, Constants.moneyLevels.Take(2));
			Assert.Equal(new[] { 5, 0 }, Constants.itemsLevels.Take(2));
			// Five entries still give 5, not 6, so the count is capped.
			levels.callbackNiveles("[{},{},{},{},{}]");
			Assert.Equal(5, Constants.levelsUnlocked);
		}
	}
}
