/*
 * Runs level Main1 through four separate Juego sessions, each started from the reset static state
 * and disposed before the next, and checks the guest prompt, sound, help, pause and end-screen
 * buttons by the texts drawn in the last GUI pass. Runner movement is read from Corredor.Pos:
 * equal positions across game-time waits show that play is frozen, and larger ones show that it
 * resumed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameMenuTests {
	[Fact] // The guest tips, sound off and on, help pages, pause (continue, again, levels, exit) and the end screens' buttons.
	public void MenusDelJuego() {
		// No id is passed, so the prefs file holds only video=1, and the guest prompt
		// bckgrndUnlogued is expected over the level.
		using (Juego j = new Juego("Main1")) {
			j.Run("wait 0.3");
			// After 0.3 s of frames an x of exactly 0 means the runner has not moved while the
			// prompt is up.
			Assert.True(j.Shows("bckgrndUnlogued") && Corredor.Pos.x == 0);
			j.Click("btnContinueUnlogued");
			Corredor.Correr(j, () => Corredor.Pos.x > 9);
			j.Click("botSound");
			Assert.Equal(0, AudioListener.volume);
			j.Click("botNoSound");
			Assert.Equal(1, AudioListener.volume);
			j.Click("buttonHelpTexture");
			// x is taken with help open, and the equality at the second help page check shows that
			// paging help does not move the runner.
			float x = Corredor.Pos.x;
			j.Click("buttonArrowDown");
			Assert.True(j.Shows("helpPage1"));
			j.Click("buttonArrowUp");
			Assert.True(j.Shows("helpPage0") && Corredor.Pos.x == x);
			j.Click("buttonCloseHelpTexture");
			Assert.False(j.Shows("helpPage0"));
			j.Click("buttonPauseTexture");
			x = Corredor.Pos.x;
			j.Run("wait 0.3");
			Assert.True(j.Shows("pauseInterfaceTexture") && Corredor.Pos.x == x);
			j.Click("buttonContinueTexture");
			j.Run("wait 0.3");
			Assert.True(Corredor.Pos.x > x);
			j.Click("buttonPauseTexture");
			j.Click("buttonAgainTexture");
			// Again must put the runner back below x 1, zero the score and drop the pause window.
			Assert.True(Corredor.Pos.x < 1 && Constants.score.getValue() == 0 && !j.Shows("pauseInterfaceTexture"));
			j.Click("buttonPauseTexture");
			j.Click("buttonInitTexture");
			Assert.True(j.WaitFor(() => j.Scene == "Levels", 1));
		}
		// This session dismisses the prompt with close instead of continue, then exits from pause.
		using (Juego j = new Juego("Main1")) {
			j.Click("btnCloseUnlogued");
			j.Click("buttonPauseTexture");
			j.Click("buttonExitTexture");
			Assert.True(j.WaitFor(() => j.Scene == "Menu", 1));
		}
		using (Juego j = Corredor.Nivel("Main1", true)) {
			Assert.False(j.Shows("bckgrndUnlogued"));
			// Only the route steps below x 45 are given, so the run stops once the fall screen
			// appears.
			Corredor.Correr(j, () => j.Shows("fallInterfaceTexture"), Corredor.Ruta.Where(s => s.x < 45));
			j.Click("buttonAgainTexture");
			// 30 game seconds allows up to 1500 frames of 0.02 s for the restart to settle the
			// runner at y 4.
			Assert.True(j.WaitFor(() => Corredor.Pos.x < 1 && Corredor.Pos.y == 4, 30));
			Corredor.Correr(j, () => j.Shows("endGameInterfaceTexture"), Corredor.Ruta);
			j.Click("buttonContinueTexture");
			Assert.True(j.WaitFor(() => j.Scene == "Main2", 30));
			// Log is the captured error stream, so this checks that the session wrote a line
			// containing Response auth.
			Assert.Contains("Response auth", j.Log);
		}
		using (Juego j = Corredor.Nivel("Main1")) {
			Corredor.Correr(j, () => j.Shows("endGameInterfaceTexture"), Corredor.Ruta);
			j.Click("buttonAgainTexture");
			Assert.True(Corredor.Pos.x < 1 && !j.Shows("endGameInterfaceTexture"));
			Corredor.Correr(j, () => j.Shows("fallInterfaceTexture"), Corredor.Ruta.Where(s => s.x < 45));
			j.Click("buttonLevelsTexture");
			Assert.True(j.WaitFor(() => j.Scene == "Levels", 1));
		}
	}
}
