/*
 * Stand-in for the game's web portal, which can't be had here: a small local server
 * that answers the portal requests the game makes. All state is kept in memory.
 */
using System;
using System.Threading;

namespace Portal {
	public static class Program {
		public static void Main (string[] args) {
			int port = args.Length > 0 ? int.Parse (args[0]) : 5080;
			PortalServer servidor = new PortalServer (port);
			servidor.Start ();
			Console.WriteLine ("Portal stand-in on " + servidor.BaseUrl);
			Thread.Sleep (Timeout.Infinite);
		}
	}
}
