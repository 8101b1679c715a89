/*
 * Test helper: starts the game as play/ does, on the scenes that play/ registers, with a fresh
 * portal stand-in on a free loopback port, PlayerPrefs in a temporary file, the game's static
 * state as at a new start, and the log captured.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Portal;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Juego : IDisposable {
	public readonly PortalServer portal;
	readonly StringWriter log = new StringWriter();
	readonly string prefs = Path.GetTempFileName();

	static Dictionary<FieldInfo, object> inicial;

	// The game's static fields as the process starts, before any test runs.
	[ModuleInitializer]
	internal static void Snapshot() {
		inicial = typeof(Constants).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
	}

	public static void Reset() {
		foreach (KeyValuePair<FieldInfo, object> f in inicial)
			f.Key.SetValue(null, f.Value is Array a ? a.Clone() : f.Value is EthSecureNumber n ? new EthSecureNumber(n.getValue()) : f.Value);
		AudioListener.volume = 1;
	}

	public Juego(string scene = "Intro", string idUser = null, bool portalUp = true) {
		Reset();
		portal = new PortalServer(0);
		if (portalUp) portal.Start();
		Environment.SetEnvironmentVariable("WWW_BASE", portal.BaseUrl);
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		File.WriteAllText(prefs, "video=1\n" + (idUser != null ? "idUser=" + idUser + "\n" : ""));
		Console.SetError(TextWriter.Synchronized(log));
		Scenes.Register();
		Engine.LoadScene(scene);
		Run("wait 0.02");
	}

	public string Log { get { return log.ToString(); } }
	public string Scene { get { return Application.loadedLevelName; } }

	public void Run(string command) { Host.Run(command, false); }

	public DrawnControl Control(string text) { return GUI.lastPass.LastOrDefault(c => c.text == text); }
	public bool Shows(string text) { return Control(text) != null; }

	public void Click(string text) {
		DrawnControl c = Control(text);
		Assert.True(c != null, text + " is not drawn: " + string.Join(", ", GUI.lastPass.Select(d => d.text)));
		Run("click " + (c.rect.x + c.rect.width / 2) + " " + (c.rect.y + c.rect.height / 2));
	}

	// Lets frames run until the condition holds, at most the given game seconds.
	public bool WaitFor(Func<bool> condition, float seconds = 5) {
		for (int i = 0; i < seconds * 50 && !condition(); i++) {
			Run("wait 0.02");
			if (!condition()) System.Threading.Thread.Sleep(i > 20 ? 1 : 0);
		}
		return condition();
	}

	public void Dispose() {
		portal.Dispose();
		File.Delete(prefs);
	}
}
