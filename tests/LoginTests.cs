/*
 * Tests the Login scene: signing in, input errors, guest entry, registration and the no-connection
 * screen, plus the email check in Constants.IsValid. Escribir fills a field by clicking the last
 * drawn control of a kind and typing. Fallos counts logged internal-error lines, so the offline
 * test can wait for an exact number. Post returns the portal's reply so that tests can inspect it.
 */
using System.Linq;
using System.Net.Http;
using System.Text;
using UnityEngine;
using Xunit;

public class LoginTests {
	static bool Cargando() { return GUI.lastPass.Any(c => c.kind == "Window"); }

	/// <summary>
	/// Splits the whole log on newlines and counts lines that begin with the error prefix, so the
	/// count only grows within a session.
	/// </summary>
	static int Fallos(Juego j) { return j.Log.Split('\n').Count(l => l.StartsWith("Reportando error interno")); }

	/// <summary>
	/// Last throws if no control of that kind is drawn, and the click goes to the field's centre
	/// before typing.
	/// </summary>
	static void Escribir(Juego j, string kind, string texto) {
		Rect r = GUI.lastPass.Last(c => c.kind == kind).rect;
		j.Run("click " + (r.x + r.width / 2) + " " + (r.y + r.height / 2));
		j.Run("type " + texto);
	}

	/// <summary>
	/// Unlike LevelsTests.Post, this asserts nothing and hands back the body.
	/// </summary>
	static string Post(Juego j, string ruta, string campos) {
		using (HttpClient c = new HttpClient())
			return c.PostAsync(j.portal.BaseUrl + ruta, new StringContent(campos, Encoding.UTF8, "application/x-www-form-urlencoded")).Result.Content.ReadAsStringAsync().Result;
	}

	// Return in the password field sends the login; success stores name and id and opens Levels.
	[Fact]
	public void Login_IngresaYAbreNiveles() {
		using (Juego j = new Juego("Login")) {
			Escribir(j, "TextField", "ana@example.com");
			Escribir(j, "PasswordField", "clave123");
			// Return in the password field sends the form without a click on the login button.
			j.Run("key Return");
			Assert.True(j.WaitFor(() => j.Scene == "Levels", 30));
			Assert.Equal("7", PlayerPrefs.GetString("idUser"));
			Assert.Equal("AnaGomez", PlayerPrefs.GetString("namePlayer"));
		}
	}

	// Login errors: an empty field sends nothing, a malformed email, a wrong password.
	[Fact]
	public void Login_Errores() {
		using (Juego j = new Juego("Login")) {
			// Only the password is filled, so the error shows with no Window, meaning that nothing
			// was sent.
			Escribir(j, "PasswordField", "mala");
			j.Click("stlBotonIngresar");
			Assert.True(j.Shows(Constants.ERROR_INGRESAR) && !Cargando());
			Escribir(j, "TextField", "ana@example");
			j.Click("stlBotonIngresar");
			Assert.True(j.Shows(Constants.ERROR_EMAIL) && !Cargando());
			// The field already holds ana@example, so after this step the address passes the local
			// check. The error then comes from the portal rejecting the password, hence WaitFor.
			Escribir(j, "TextField", ".com");
			j.Click("stlBotonIngresar");
			Assert.True(j.WaitFor(() => j.Shows(Constants.ERROR_INGRESAR), 30));
			// A failed login must leave no saved id.
			Assert.Equal("", PlayerPrefs.GetString("idUser"));
		}
	}

	// The guest button clears the progress and opens Levels as a guest.
	[Fact]
	public void Login_Invitado() {
		using (Juego j = new Juego("Login")) {
			// Progress and the guest flag are set first so that the assertions after the click
			// show that the guest button changed both.
			Constants.scoreMaxLevels[0] = 900;
			Constants.guest = false;
			j.Click("stlInvitado");
			Assert.True(j.WaitFor(() => j.Scene == "Levels", 1));
			// One more frame lets Levels draw before its controls are checked.
			j.Run("wait 0.02");
			Assert.True(Constants.guest);
			Assert.True(j.Shows("buttonSkip") && !j.Shows("900"));
		}
	}

	// A valid address is recorded by the portal and the success screen shows; close returns to the form.
	[Fact]
	public void Registro_EnviaCorreo() {
		using (Juego j = new Juego("Login")) {
			j.Click("stlRegistro");
			Escribir(j, "TextField", "nuevo@example.com");
			j.Click("btSendMailNewRegistro");
			Assert.True(j.WaitFor(() => j.Shows("text1NewReg"), 30));
			Assert.True(j.Shows("btInvitedNewRegistro"));
			// A second send of the same address returns success false, which shows the portal kept
			// the first one.
			Assert.Contains("\"success\":false", Post(j, "/api/usuario/guardarMailMovil/", "email=nuevo%40example.com"));
			j.Click("btCloseNewRegistro");
			Assert.True(j.Shows("stlBotonIngresar"));
		}
	}

	// Register errors: a malformed address, then one that the portal refuses.
	[Fact]
	public void Registro_Errores() {
		using (Juego j = new Juego("Login")) {
			// The address is registered beforehand so that the later send of it is refused.
			Post(j, "/api/usuario/guardarMailMovil/", "email=usado%40example.com");
			j.Click("stlRegistro");
			Escribir(j, "TextField", "usado");
			j.Click("btSendMailNewRegistro");
			Assert.True(j.Shows(Constants.ERROR_EMAIL));
			// Appended to usado, this forms the pre-registered address.
			Escribir(j, "TextField", "@example.com");
			j.Click("btSendMailNewRegistro");
			Assert.True(j.WaitFor(() => j.Shows(Constants.ERROR_INGRESAR), 30));
			Assert.False(j.Shows("text1NewReg"));
		}
	}

	// With the portal down the no-connection screen covers Login, Menu and Levels; close dismisses it, guest goes on.
	[Fact]
	public void SinConexion_PantallaCerrarEInvitado() {
		using (Juego j = new Juego("Login", null, false)) {
			Escribir(j, "TextField", "ana@example.com");
			Escribir(j, "PasswordField", "clave123");
			j.Click("stlBotonIngresar");
			Assert.True(j.WaitFor(() => j.Shows("backgroundNoConexion"), 30));
			j.Click("btCloseNoConexion");
			Assert.True(j.Shows("stlBotonIngresar") && !j.Shows("backgroundNoConexion"));
			j.Click("stlBotonIngresar");
			Assert.True(j.WaitFor(() => j.Shows("backgroundNoConexion"), 30));
			j.Click("btInvitedNoConexion");
			Assert.True(j.WaitFor(() => j.Scene == "Levels", 1));
		}
		// A saved id with the portal down makes Menu's two loads fail, so the screen appears after
		// two logged errors.
		using (Juego j = new Juego("Menu", "7", false)) {
			Assert.True(j.WaitFor(() => Fallos(j) == 2 && j.Shows("backgroundNoConexion"), 30));
			j.Click("btCloseNoConexion");
			Assert.False(j.Shows("backgroundNoConexion") || Cargando());
			j.Click("buttonHome");
			j.Click("buttonRight");
			Assert.True(j.Shows("girlCancel") && j.Shows("boyCancel"));
			j.Click("buttonCloseProfile");
			j.Click("button");
			// Play makes two more failing requests, bringing the count to four.
			Assert.True(j.WaitFor(() => Fallos(j) == 4 && j.Shows("backgroundNoConexion"), 30));
			j.Click("btCloseNoConexion");
			Assert.True(j.Shows("stlBotonAtras") && !Cargando());
			Engine.LoadScene("Main1");
			j.WaitFor(() => Corredor.Pos.x > 3);
			j.Click("buttonPauseTexture");
			// Again with the portal down brings up the screen, and its guest button lets the
			// restarted run go on.
			j.Click("buttonAgainTexture");
			Assert.True(j.WaitFor(() => j.Shows("backgroundNoConexion"), 30));
			j.Run("wait 0.1");
			j.Click("btInvitedNoConexion");
			Assert.True(Corredor.Pos.x < 1 && !j.Shows("backgroundNoConexion"));
			Assert.True(j.WaitFor(() => Corredor.Pos.x > 2));
		}
	}

	// Constants.IsValid accepts name@host.domain only.
	[Fact]
	public void Constants_IsValid() {
		foreach (string bueno in new[] { "ana@example.com", "a.b-c@mail.example.co" })
			Assert.True(Constants.IsValid(bueno), bueno);
		// Null, empty, missing parts, a doubled @, inner spaces and trailing text are all
		// rejected.
		foreach (string malo in new[] { null, "", "ana", "ana@example", "@example.com", "ana@.com.", "an a@example.com", "ana@@example.com", "ana@example.com x" })
			Assert.False(Constants.IsValid(malo), malo);
	}
}
