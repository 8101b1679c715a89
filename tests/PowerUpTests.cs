using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class PowerUpTests {
	[Fact] // A second Space in the air does nothing until DobleSalto, which gives a second, higher jump.
	public void DobleSaltoEnElAire() {
		using (Juego j = Corredor.Nivel("Main1")) {
			float simple = Corredor.Pico(j, "key Space", "wait 0.2", "key Space");
			Corredor.Correr(j, () => Corredor.Pos.x > 58.5f, Corredor.Ruta);
			float doble = Corredor.Pico(j, "key Space", "wait 0.2", "key Space");
			Assert.True(doble > simple + 0.7f, simple + " " + doble);
		}
	}

	[Fact] // Imparable: speed 8, the pig dies on contact and the wall breaks, with no points lost on level 5.
	public void ImparableRompeYMata() {
		using (Juego j = Corredor.Nivel("Main5")) {
			Corredor.Correr(j, () => Corredor.Pos.x > 86, Corredor.Ruta);
			float x = Corredor.Pos.x;
			j.Run("wait 0.2");
			Assert.InRange(Corredor.Pos.x - x, 1.55f, 1.65f);
			Corredor.Correr(j, () => GameObject.Find("Pcerdo2") == null);
			Assert.True(Corredor.Pos.x < 90 && GameObject.Find("MuerteCerdo(Clone)") != null);
			Corredor.Correr(j, () => GameObject.Find("Muro3") == null);
			x = Corredor.Pos.x;
			j.Run("wait 0.1");
			Assert.True(Corredor.Pos.x > x + 0.7f && j.Log.Contains("rompeMuro"));
			Assert.Equal(13, Constants.score.getValue());
		}
	}

	[Fact] // After a fall Revivir's save button lifts the runner onto the next floor; SuperPoder then brings revive, double jump and unstoppable until superPowerOff.
	public void RevivirYSuperPoder() {
		using (Juego j = Corredor.Nivel("Main1")) {
			Corredor.Correr(j, () => j.Shows("buttonSaveText"), Corredor.Ruta.Where(s => s.x < 70));
			Assert.True(Corredor.Pos.y < -10);
			j.Click("buttonSaveText");
			Assert.True(j.WaitFor(() => Corredor.Pos.y == 4, 3));
			Assert.True(Corredor.Pos.x > 78 && !j.Shows("fallInterfaceTexture"));
			Corredor.Correr(j, () => Corredor.Pos.x > 105);
			Assert.False(PlayerController.revive || j.Shows("tosh"));
			Corredor.Correr(j, () => j.Shows("tosh"));
			float t = Time.time;
			Assert.True(PlayerController.revive && PlayerController.unstoppableEnabled && PlayerController.doubleJumpEnabled && PlayerController.timeDoubleJump == 13 && !itemPoder.master);
			Assert.NotNull(Camera.main.GetComponent<superPowerOff>());
			Corredor.Hasta(j, t + 13.5f);
			Assert.True(PlayerController.doubleJumpEnabled && PlayerController.revive2);
			Corredor.Hasta(j, t + 14.2f);
			Assert.False(PlayerController.doubleJumpEnabled);
			Assert.True(PlayerController.revive2 && Camera.main.GetComponent<superPowerOff>() == null);
		}
		using (Juego j = Corredor.Nivel("Main1")) { // With no floor ahead up to the level's end, the save button ends the level as a fall.
			Corredor.Correr(j, () => PlayerController.revive, Corredor.Ruta.Where(s => s.x < 70));
			Object.Destroy(GameObject.Find("Piso4"));
			GameObject.Find("Desoyo").transform.position = new Vector3(Constants.levelSizes[0] - 3, -11, 0);
			Assert.True(j.WaitFor(() => j.Shows("buttonSaveText"), 1));
			bool perdio = false;
			Thread salvar = new Thread(() => { j.Click("buttonSaveText"); perdio = j.WaitFor(() => j.Shows("fallInterfaceTexture"), 1); }) { IsBackground = true };
			salvar.Start();
			Assert.True(salvar.Join(10000) && perdio);
		}
	}

	[Fact] // Grande: the runner grows to 3.3 and runs unstoppable for 12 s, then shrinks back to 2.2 at speed 6.
	public void GrandeCreceYVuelve() {
		using (Juego j = Corredor.Nivel("Main5")) {
			Corredor.Correr(j, () => Corredor.Escala > 2.2f, Corredor.Ruta);
			float t = Time.time;
			Corredor.Correr(j, () => Corredor.Escala >= 3.3f);
			Assert.NotNull(GameObject.Find("correr"));
			Corredor.Correr(j, () => Corredor.Escala < 3.3f);
			Assert.InRange(Time.time - t, 11.9f, 12.6f);
			Corredor.Correr(j, () => Corredor.Escala <= 2.2f);
			Assert.True(PlayerController.MAX_VELOCITY == 6 && GameObject.Find("correr") == null);
			Assert.False(j.Shows("endGameInterfaceTexture"));
		}
	}
}
