using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The player: enters a level and presses Space when the runner's x reaches given points.
internal static class Corredor {
	public static Vector3 Pos { get { return GameObject.Find("Desoyo").transform.position; } }
	public static float Escala { get { return GameObject.Find("Desoyo").transform.localScale.x; } }

	// Jumps (x where Space goes down, seconds held): the five specials, the pig, the bird, the walls, both gaps.
	public static readonly (float x, float s)[] Ruta = { (12.3f, 0.02f), (16.3f, 0.02f), (20.3f, 0.02f), (24.5f, 0.02f), (32.5f, 0.02f), (41, 0.2f), (48.5f, 0.2f), (73.5f, 0.2f) };

	public static Juego Nivel(string escena, bool logueado = false) {
		Juego j = new Juego(escena, logueado ? "7" : null);
		if (!logueado) {
			j.Click("btnContinueUnlogued");
			return j;
		}
		Constants.guest = false;
		Constants.loggedIn = true;
		Constants.idUser = "7";
		Engine.LoadScene(escena);
		j.Run("wait 0.02");
		return j;
	}

	public static void Correr(Juego j, Func<bool> hasta, IEnumerable<(float x, float s)> saltos = null) {
		Queue<(float x, float s)> cola = new Queue<(float x, float s)>((saltos ?? Enumerable.Empty<(float x, float s)>()).Where(s => s.x >= Pos.x));
		for (int i = 0; i < 3000 && !hasta(); i++) {
			if (cola.Count > 0 && Pos.x >= cola.Peek().x) j.Run("key Space " + cola.Dequeue().s.ToString(CultureInfo.InvariantCulture));
			j.Run("wait 0.02");
		}
	}

	public static float Pico(Juego j, params string[] comandos) {
		float y = 0;
		foreach (string c in comandos) {
			j.Run(c);
			y = Math.Max(y, Pos.y);
		}
		for (int i = 0; i < 200 && (i < 5 || Pos.y > 4.0001f); i++) {
			j.Run("wait 0.02");
			y = Math.Max(y, Pos.y);
		}
		return y;
	}

	public static void Hasta(Juego j, float tiempo) {
		while (Time.time < tiempo - 0.001f) j.Run("wait 0.02");
	}

	public static string[] Etiquetas(string desde) {
		return GUI.lastPass.SkipWhile(c => c.text != desde).Where(c => c.kind == "Label").Select(c => c.text).ToArray();
	}

	public static int Veces(Juego j, string clip) { return Regex.Matches(j.Log, "PlayClipAtPoint: " + clip + "\r?\n").Count; }

	public static string Portal(Juego j, string ruta) { return new HttpClient().GetStringAsync(j.portal.BaseUrl + ruta).Result; }
}

public class RunTests {
	[Fact] // Untouched, the runner runs right, takes 1 a coin and 10 for the Bonus, and the pig knocks it back for 10.
	public void CorreRecogeYChocaConElCerdo() {
		using (Juego j = Corredor.Nivel("Main1")) {
			Corredor.Correr(j, () => Corredor.Pos.x > 7.5f);
			Assert.Equal(3, Constants.score.getValue());
			Corredor.Correr(j, () => Corredor.Pos.x > 9);
			Assert.Equal(13, Constants.score.getValue());
			Assert.Equal(new[] { 3, 1 }, new[] { Corredor.Veces(j, "moneda"), Corredor.Veces(j, "superMoneda") });
			Corredor.Correr(j, () => j.Log.Contains("tropiezaCerdo"));
			float x = Corredor.Pos.x;
			j.Run("wait 0.3");
			Assert.Equal(3, Constants.score.getValue());
			Assert.True(Corredor.Pos.x < x - 0.5f);
		}
	}

	[Fact] // Space held jumps higher than a tap; a click and a touch jump too; the runner lands back on the floor.
	public void SaltaConEspacioClicOToque() {
		using (Juego j = Corredor.Nivel("Main1")) {
			float corto = Corredor.Pico(j, "key Space"), largo = Corredor.Pico(j, "key Space 0.4");
			Assert.True(corto > 4.8f && largo > corto + 1, corto + " " + largo);
			Assert.True(Corredor.Pico(j, "click 440 300") > 4.8f);
			Assert.True(Corredor.Pico(j, "drag 0") > 4.8f);
			Assert.Equal(4, Corredor.Pos.y, 3);
		}
	}

	[Fact] // Landing on the pig and on the bird: their sounds and deaths, they go, and the runner bounces.
	public void PisaAlCerdoYAlAve() {
		using (Juego j = Corredor.Nivel("Main1")) {
			Corredor.Correr(j, () => j.Log.Contains("pisaCerdo"), Corredor.Ruta);
			j.Run("wait 0.3");
			Assert.True(GameObject.Find("Pcerdo") == null && GameObject.Find("MuerteCerdo(Clone)") != null);
			Assert.True(Corredor.Pos.y > 5.5f);
			Corredor.Correr(j, () => j.Log.Contains("pisaAve"), Corredor.Ruta);
			j.Run("wait 0.3");
			Assert.True(GameObject.Find("Ave") == null && GameObject.Find("MuertePajaro(Clone)") != null);
			Assert.True(Corredor.Pos.y > 5.5f);
			Assert.Equal(13, Constants.score.getValue());
		}
	}

	[Theory] // A wall knocks the runner back, and costs 10 points only on levels 4 and 5.
	[InlineData("Main1", 13)]
	[InlineData("Main4", 3)]
	public void ChocaConUnMuro(string escena, int puntos) {
		using (Juego j = Corredor.Nivel(escena)) {
			Corredor.Correr(j, () => j.Log.Contains("tropiezaMuro"), Corredor.Ruta.Where(s => s.x < 40));
			float x = Corredor.Pos.x;
			j.Run("wait 0.3");
			Assert.Equal(puntos, Constants.score.getValue());
			Assert.True(Corredor.Pos.x < x);
		}
	}

	[Fact] // Without the jump over the first gap the runner falls and loses.
	public void CaeEnElHuecoYPierde() {
		using (Juego j = Corredor.Nivel("Main1")) {
			Corredor.Correr(j, () => j.Shows("fallInterfaceTexture"), Corredor.Ruta.Where(s => s.x > 24 && s.x < 45));
			Assert.True(Corredor.Pos.y < -10 && Corredor.Pos.x > 50);
			Assert.Equal(new[] { "13", "0", "13" }, Corredor.Etiquetas("fallInterfaceTexture"));
			Assert.Equal(1, Corredor.Veces(j, "caer"));
			Assert.True(j.Shows("buttonLevelsTexture") && j.Shows("buttonAgainTexture"));
		}
	}

	[Fact] // With the five specials the level's end wins: next level unlocked, points, specials times 20 and total.
	public void GanaConCincoEspeciales() {
		using (Juego j = Corredor.Nivel("Main1")) {
			Corredor.Correr(j, () => j.Shows("endGameInterfaceTexture"), Corredor.Ruta);
			Assert.True(Corredor.Pos.x > 122);
			Assert.Equal(new[] { "13", "100", "113" }, Corredor.Etiquetas("endGameInterfaceTexture"));
			Assert.Equal(2, Constants.levelsUnlocked);
			Assert.Equal(1, Corredor.Veces(j, "cierreNivel"));
		}
	}

	[Fact] // With fewer than five specials the level's end loses.
	public void PierdeAlFinalSinCincoEspeciales() {
		using (Juego j = Corredor.Nivel("Main1")) {
			Corredor.Correr(j, () => j.Shows("fallInterfaceTexture"), Corredor.Ruta.Skip(1));
			Assert.True(Corredor.Pos.x > 122);
			Assert.Equal(new[] { "13", "80", "13" }, Corredor.Etiquetas("fallInterfaceTexture"));
			Assert.Equal(1, Constants.levelsUnlocked);
			Assert.Equal(1, Corredor.Veces(j, "caer"));
		}
	}

	[Fact] // A logged-in win posts the level record and the score; the portal keeps them and Levels shows them.
	public void SubeElPuntajeAlPortal() {
		using (Juego j = Corredor.Nivel("Main1", true)) {
			Corredor.Correr(j, () => j.Shows("endGameInterfaceTexture"), Corredor.Ruta);
			Assert.True(j.WaitFor(() => Corredor.Portal(j, "/api/usuario/perfil?id=7").Contains("\"puntos\":\"1313\""), 30));
			Assert.Contains("\"monedas\":\"12513\"", Corredor.Portal(j, "/api/usuario/perfil?id=7"));
			Assert.Equal("[{\"nivel\":\"1\",\"puntos\":\"113\",\"monedas\":\"13\",\"items\":\"5\"}]", Corredor.Portal(j, "/api/usuario/conseguirNievelesCompletos?idUsuario=7"));
			Juego.Reset();
			Constants.guest = false;
			Constants.loggedIn = true;
			Constants.idUser = "7";
			Engine.LoadScene("Levels");
			j.Run("wait 0.02");
			Assert.True(j.WaitFor(() => j.Shows("113"), 30));
			Assert.Equal(new[] { "1", "113", "13", "5", "2" }, GUI.lastPass.Where(c => c.kind == "Label").Take(5).Select(c => c.text));
		}
	}
}
