/*
 * Plays level 5 and the level 1 camera listing through the Corredor helpers, checking scene state
 * at fixed points of a run. The scenery test's steps depend on each other: values read early
 * (platform height, background offsets, the time the overlay turns on) are compared after later
 * stretches of running. The second test checks the text the show command returns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests {
	[Fact] // Level 5's scenery: light, water UVs, mobile platform, jump smoke, scrolling, dusk, chained walls, ambient overlay, breakable platform.
	public void EscenarioDelNivel() {
		using (Juego j = Corredor.Nivel("Main5")) {
			Light luz = GameObject.Find("Luz").GetComponent<Light>();
			// Counts how many of ten 0.02 s frames leave the light on; exactly five must.
			Assert.Equal(5, Enumerable.Range(0, 10).Count(i => { j.Run("wait 0.02"); return luz.enabled; }));
			Vector2[] uv = GameObject.Find("Agua").GetComponent<MeshFilter>().mesh.uv;
			Assert.True(uv[3] == new Vector2(0.25f, 0.5f) && uv.Skip(4).All(v => v == Vector2.zero));
			Assert.NotNull(GameObject.Find("Muro4"));
			Transform movil = GameObject.Find("PlataformaMovil").transform;
			// Height before the run, so the platform's drop of over 1 can be checked once the
			// smoke appears.
			float y = movil.position.y;

			Corredor.Correr(j, () => GameObject.Find("SmokeJump(Clone)") != null, Corredor.Ruta);
			j.Run("wait 0.5");
			Assert.Null(GameObject.Find("SmokeJump(Clone)"));
			Assert.True(y - movil.position.y > 1 && movil.position.y > 6);
			Material fondo = GameObject.Find("Background").GetComponent<Renderer>().material, fondo2 = GameObject.Find("Background2").GetComponent<Renderer>().material;
			float x = fondo.mainTextureOffset.x, x2 = fondo2.mainTextureOffset.x;
			Assert.True(x > 0.1f && x2 > 0.02f);

			Renderer ambiente = GameObject.Find("ambient").GetComponent<Renderer>();
			Assert.False(ambiente.enabled);
			Corredor.Correr(j, () => ambiente.enabled, Corredor.Ruta);
			// The overlay's switch-on time: it must still be on at t+4.8 and off by t+5.
			float t = Time.time;
			Assert.True(fondo.mainTextureOffset.x > x && fondo2.mainTextureOffset.x > x2);

			// Runs with no jumps until Muro3 breaks; by then Muro4 must be gone too, with two
			// break sounds.
			Corredor.Correr(j, () => GameObject.Find("Muro3") == null);
			Assert.True(GameObject.Find("Muro4") == null && Corredor.Veces(j, "rompeMuro") == 2);
			Corredor.Correr(j, () => Corredor.Pos.x >= 100);
			Transform rompible = GameObject.Find("Rompible").transform;
			// Still at 3.5 after 0.18 s, but below 3.4 another 0.1 s later.
			j.Run("wait 0.18");
			Assert.Equal(3.5f, rompible.position.y);
			j.Run("wait 0.1");
			Assert.True(rompible.position.y < 3.4f);

			j.Click("buttonPauseTexture");
			Corredor.Hasta(j, t + 4.8f);
			Assert.True(ambiente.enabled);
			Corredor.Hasta(j, t + 5);
			Assert.False(ambiente.enabled);
			Assert.True(fondo.color.r == 1 && fondo.color.g < 1 && fondo.color.b < 1);
			Assert.True(fondo2.color.r == 1 && fondo2.color.g < fondo.color.g && fondo2.color.b < 1);
		}
	}

	[Fact] // show: after the GUI, each active object with an enabled renderer in the camera's view, at its position.
	public void Show_ListaLoQueVeLaCamara() {
		using (Juego j = Corredor.Nivel("Main1")) {
			j.Run("wait 0.1");
			string visto = Host.Run("show", false);
			// The scene line comes first, the pause button before the runner, and the runner is at
			// x 0.something, y 4.0.
			Assert.Matches(@"^scene Main1\n(.*\n)*Button \[.*\] buttonPauseTexture\n(.*\n)*Object Desoyo 0\.\d 4\.0\n", visto);
			Assert.Contains("\nObject Esp1 14.0 6.3\n", visto);
			foreach (string oculto in new[] { "Pcerdo", "ambient", "correr" }) Assert.DoesNotContain(oculto, visto);
		}
	}
}
