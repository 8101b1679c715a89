using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunnerRulesTests {
	class Oyente : ListenerAnimation {
		public List<int> celdas = new List<int>();
		public int acciones;
		public override void enterFrame(int frame) { celdas.Add(frame); }
		public override void action() { acciones++; }
	}

	[Fact] // EthSecureNumber gives back any int it was given, and adds across the sign.
	public void EthSecureNumberGuardaCualquierEntero() {
		foreach (int n in new[] { -1, -12345, 0, 7, 1 << 30, int.MinValue, int.MaxValue }) {
			EthSecureNumber numero = new EthSecureNumber(n);
			Assert.Equal(n, numero.getValue());
			numero.setValue(-n);
			Assert.Equal(-n, numero.getValue());
		}
		EthSecureNumber suma = new EthSecureNumber(3);
		suma.add(-10);
		Assert.Equal(-7, suma.getValue());
		suma.add(int.MaxValue);
		Assert.Equal(int.MaxValue - 7, suma.getValue());
	}

	[Fact] // SpriteAnimator: a cell's offset in the grid, blank entries keep the states' places, the sequence loops, enterFrame each step, action on each last index but not while paused.
	public void SpriteAnimatorRecorreLasCeldas() {
		using (Juego j = new Juego("Main1")) {
			GameObject go = new GameObject("Sprite");
			Renderer r = go.AddComponent<Renderer>();
			SpriteAnimator a = go.AddComponent<SpriteAnimator>();
			a.filas = 2;
			a.columnas = 4;
			a.FPS = 25;
			a.animaciones = new[] { "0,1", "5,6,7" };
			GameObject huecos = new GameObject("Huecos");
			huecos.AddComponent<Renderer>();
			SpriteAnimator b = huecos.AddComponent<SpriteAnimator>();
			b.filas = 1;
			b.columnas = 4;
			b.FPS = 25;
			b.animaciones = new[] { "0,1", " ", "2,,3," };
			j.Run("wait 0.02");
			Assert.True(r.material.mainTextureScale == new Vector2(0.25f, 0.5f) && r.material.mainTextureOffset == new Vector2(0, 0.5f));
			Oyente oyente = new Oyente();
			a.setStateListener(1, oyente);
			Oyente enHuecos = new Oyente();
			b.setStateListener(2, enHuecos);
			j.Run("wait 0.3");
			Assert.Equal(new[] { 2, 3, 2, 3 }, enHuecos.celdas.Take(4));
			Assert.Equal(new[] { 5, 6, 7, 5, 6, 7, 5 }, oyente.celdas);
			Assert.Equal(2, oyente.acciones);
			Assert.True(r.material.mainTextureOffset == new Vector2(0.25f, 0));
			j.Run("wait 0.08");
			Assert.True(r.material.mainTextureOffset == new Vector2(0.75f, 0));
			a.pause();
			j.Run("wait 0.2");
			Assert.True(oyente.celdas.Skip(9).All(c => c == 7) && oyente.celdas.Count > 11);
			Assert.Equal(3, oyente.acciones);
		}
	}

	[Theory] // updateScore at a level's end (a fall here), logged in or guest: five specials keep points+100, specials and coins; fewer keep points and specials.
	[InlineData(false, 5, 113, 13)]
	[InlineData(false, 4, 13, 0)]
	[InlineData(true, 5, 113, 13)]
	[InlineData(true, 4, 13, 0)]
	public void ActualizaLosRecordsDelNivel(bool logueado, int especiales, int puntos, int monedas) {
		using (Juego j = Corredor.Nivel("Main1", logueado)) {
			Corredor.Correr(j, () => j.Shows("fallInterfaceTexture"), Corredor.Ruta.Where(s => s.x < 45 && (especiales == 5 || s.x != 16.3f)));
			Assert.Equal(especiales, Constants.specialItems.getValue());
			Assert.Equal(new[] { puntos, especiales, monedas }, new[] { Constants.scoreMaxLevels[0], Constants.itemsLevels[0], Constants.moneyLevels[0] });
		}
	}
}
