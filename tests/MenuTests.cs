using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class MenuTests {
	static bool Cargando() { return GUI.lastPass.Any(c => c.kind == "Window"); }
	static string[] Lineas(Juego j, int desde = 0) { return j.Log.Substring(desde).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray(); }

	static Juego Cargado(string idUser) {
		Juego j = new Juego("Menu", idUser);
		Assert.True(j.WaitFor(() => !Cargando(), 30));
		return j;
	}

	static string Portal(Juego j, string ruta) {
		using (HttpClient c = new HttpClient()) return c.GetStringAsync(j.portal.BaseUrl + ruta).Result;
	}

	// The first start plays the video once; the tiles open the store pages and Reto opens Menu.
	[Fact]
	public void Intro_VideoUnaVezYTiles() {
		using (Juego j = new Juego("Intro")) {
			File.WriteAllText(Environment.GetEnvironmentVariable("PLAYERPREFS"), "");
			Engine.LoadScene("Intro");
			j.Run("wait 0.02");
			Engine.LoadScene("Intro");
			j.Run("wait 0.02");
			Assert.Single(Lineas(j), "PlayFullScreenMovie: video.mp4");
			Assert.Equal("1", PlayerPrefs.GetString("video"));
			j.Run("click 138 280");
			j.Run("click 541 280");
			j.Run("click 742 280");
			Assert.Equal(new[] {
				"OpenURL: https://play.google.com/store/apps/details?id=com.garlero.mathcookie",
				"OpenURL: https://play.google.com/store/apps/details?id=com.garlero.jump",
				"OpenURL: https://play.google.com/store/apps/details?id=com.GarleRo.Aprendiz" },
				Lineas(j).Where(l => l.StartsWith("OpenURL")));
			j.Run("click 339 280");
			Assert.Equal("Menu", j.Scene);
		}
	}

	// A guest's site button opens the site and Play opens Login.
	[Fact]
	public void Menu_InvitadoSitioYJugar() {
		using (Juego j = new Juego("Menu")) {
			j.Click("buttonZalmevia");
			Assert.Contains("OpenURL: http://www.kids-world.example/", Lineas(j));
			j.Click("button");
			Assert.True(j.WaitFor(() => j.Scene == "Login", 1));
		}
	}

	// A saved id restores the session; the overlay waits for the user and profile, then Play opens Levels.
	[Fact]
	public void Menu_SesionGuardadaCargaUsuarioYPerfil() {
		using (Juego j = new Juego("Menu", "8")) {
			Assert.True(Cargando());
			Assert.True(j.WaitFor(() => !Cargando(), 30));
			j.Click("buttonHome");
			Assert.True(j.Shows("LuisPerez") && j.Shows("girlAvatarLarge"));
			j.Click("buttonRight");
			Assert.True(j.Shows("girlCancel") && j.Shows("boyCancel") && !j.Shows("boyAvatar2"));
			j.Click("buttonCloseProfile");
			j.Click("button");
			Assert.True(j.WaitFor(() => j.Scene == "Levels", 1));
		}
	}

	// The profile window shows name and points, switches pages, and the portal keeps the avatar chosen.
	[Fact]
	public void Perfil_EligeAvataresYCierra() {
		using (Juego j = Cargado("7")) {
			j.Click("buttonHome");
			Assert.True(j.Shows("AnaGomez") && j.Shows("1200"));
			j.Click("girlAvatar");
			Assert.True(j.WaitFor(() => Portal(j, "/api/usuario/?id=7").Contains("\"avatar\":\"2\""), 30));
			j.Click("buttonRight");
			j.Click("boyAvatar2");
			Assert.True(j.WaitFor(() => Portal(j, "/api/usuario/?id=7").Contains("\"avatar\":\"4\""), 30));
			Assert.True(j.Shows("boyAvatarLarge2"));
			j.Click("buttonLeft");
			Assert.True(j.Shows("girlAvatar") && !j.Shows("boyAvatar2"));
			j.Click("buttonCloseProfile");
			Assert.False(j.Shows("bgProfile"));
		}
	}

	// Logout makes a guest, clears progress and the saved id, so the next start stays a guest.
	[Fact]
	public void Menu_CerrarSesion() {
		using (Juego j = Cargado("7")) {
			Constants.scoreMaxLevels[1] = 300;
			j.Click("buttonLogout");
			Assert.False(j.Shows("bgSup"));
			Assert.Equal(0, Constants.scoreMaxLevels[1]);
			Assert.Equal("", PlayerPrefs.GetString("idUser", "?"));
			Engine.LoadScene("Menu");
			j.Run("wait 0.02");
			Assert.False(j.Shows("bgSup") || Cargando());
			j.Click("button");
			Assert.True(j.WaitFor(() => j.Scene == "Login", 1));
		}
	}

	// Coins are grouped the es-CO way in the profile window: 12500 and 300.
	[Fact]
	public void Perfil_MonedasFormatoColombiano() {
		foreach (string[] caso in new[] { new[] { "7", "12.500 Monedas" }, new[] { "8", "300 Monedas" } })
			using (Juego j = Cargado(caso[0])) {
				j.Click("buttonHome");
				Assert.Contains(GUI.lastPass, c => c.kind == "Label" && c.text.Trim() == caso[1]);
			}
	}

	// showScreenComunication answers -1 without error, 0 while shown and for close, 1 for the guest button.
	[Fact]
	public void SinConexion_RespuestasDeLaPantalla() {
		using (Juego j = new Juego("Menu")) {
			Assert.Equal("-1", Lineas(j).Last());
			Constants.internetError = true;
			j.Run("wait 0.02");
			Assert.Equal("0", Lineas(j).Last());
			int desde = j.Log.Length;
			j.Click("btCloseNoConexion");
			Assert.Equal(new[] { "0", "-1" }, Lineas(j, desde));
			Assert.False(Constants.internetError || j.Shows("backgroundNoConexion"));
			Constants.internetError = true;
			j.Run("wait 0.02");
			desde = j.Log.Length;
			j.Click("btInvitedNoConexion");
			Assert.Equal(new[] { "1", "-1" }, Lineas(j, desde));
			Assert.False(Constants.internetError);
		}
	}

	// The closing screen's button opens the terms page.
	[Fact]
	public void NoMoreGames_AbreTerminos() {
		using (Juego j = new Juego("NoMoreGames")) {
			j.Click("transparent");
			Assert.Contains("OpenURL: http://www.kids-world.example/terminos", Lineas(j));
		}
	}

	// Each scene logs its screen name and the login logs its event.
	[Fact]
	public void Analitica_PantallasYEventos() {
		using (Juego j = new Juego("Intro")) {
			j.Run("click 339 280");
			j.Click("button");
			Assert.True(j.WaitFor(() => j.Shows(Constants.EMAIL), 1));
			j.Click(Constants.EMAIL);
			j.Run("type ana@example.com");
			j.Click(Constants.CONTRASENA);
			j.Run("type clave123");
			j.Run("key Return");
			Assert.True(j.WaitFor(() => j.Scene == "Levels", 30));
			j.Run("wait 0.02");
			foreach (string pantalla in new[] { "Intro", "Menu", "Login", "AnaGomez Se logueo", "Levels" })
				Assert.Contains("GoogleAnalytics LogScreen: " + pantalla, Lineas(j));
		}
	}

	public class ComboPrueba : MonoBehaviour {
		public Pair<string, bool> ultimo = new Pair<string, bool>("Color", false);

		void OnGUI() {
			ultimo = CustomComponents.Combobox(new Rect(300, 100, 200, 20), ultimo.First, new[] { "Rojo", "Verde", "Azul" }, ultimo.Second, GUI.skin, null);
		}
	}

	// A click opens the combobox's list under its button, and a click on an item selects it and closes the list.
	[Fact]
	public void Combobox_AbreYElige() {
		using (Juego j = new Juego("Intro")) {
			ComboPrueba combo = new GameObject("Combo").AddComponent<ComboPrueba>();
			j.Run("wait 0.04");
			Assert.False(j.Shows("Verde"));
			j.Click("Color");
			Assert.True(combo.ultimo.Second && j.Shows("Rojo") && j.Shows("Azul"));
			Assert.Equal((300f, 120f, 300f, 160f), (j.Control("Rojo").rect.x, j.Control("Rojo").rect.y, j.Control("Azul").rect.x, j.Control("Azul").rect.y));
			j.Click("Verde");
			Assert.Equal("Verde", combo.ultimo.First);
			Assert.False(combo.ultimo.Second || j.Shows("Rojo"));
		}
	}
}
