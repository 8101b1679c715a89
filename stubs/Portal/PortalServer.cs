/*
 * Stand-in for the game's web portal, which can't be had here: a small HTTP server on
 * 127.0.0.1 that answers the portal's API requests. Users come from users.json; every
 * other piece of state (mails, level records, coins, points, plays) lives in memory.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace Portal {
	public class PortalServer : IDisposable {
		class Usuario {
			public string email, contrasenha, id, nombre, apellido, avatar;
			public long puntos, monedas;
			public List<string> avatares = new List<string> ();
		}

		class Nivel {
			public int nivel;
			public long puntos, monedas, items;
			public bool completo;
		}

		static readonly Regex formatoMail = new Regex (@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

		readonly object candado = new object ();
		readonly List<Usuario> usuarios = new List<Usuario> ();
		readonly HashSet<string> mails = new HashSet<string> (StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, Dictionary<int, Nivel>> niveles = new Dictionary<string, Dictionary<int, Nivel>> ();
		readonly Dictionary<(string, string, DateTime), int> jugadas = new Dictionary<(string, string, DateTime), int> ();
		readonly HttpListener listener = new HttpListener ();
		Thread hilo;

		public int Port { get; }
		public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }

		public PortalServer (int port) {
			if (port == 0) {
				TcpListener libre = new TcpListener (IPAddress.Loopback, 0);
				libre.Start ();
				port = ((IPEndPoint)libre.LocalEndpoint).Port;
				libre.Stop ();
			}
			Port = port;
			using (JsonDocument doc = JsonDocument.Parse (File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "users.json")))) {
				foreach (JsonElement e in doc.RootElement.EnumerateArray ()) {
					Usuario u = new Usuario {
						email = e.GetProperty ("email").GetString (),
						contrasenha = e.GetProperty ("contrasenha").GetString (),
						id = Texto (e.GetProperty ("id")),
						nombre = e.GetProperty ("nombre").GetString (),
						apellido = e.GetProperty ("apellido").GetString (),
						avatar = Texto (e.GetProperty ("avatar")),
						puntos = long.Parse (Texto (e.GetProperty ("puntos"))),
						monedas = long.Parse (Texto (e.GetProperty ("monedas")))
					};
					foreach (JsonElement a in e.GetProperty ("avatares").EnumerateArray ())
						u.avatares.Add (Texto (a));
					usuarios.Add (u);
				}
			}
			listener.Prefixes.Add (BaseUrl + "/");
		}

		static string Texto (JsonElement e) {
			return e.ValueKind == JsonValueKind.String ? e.GetString () : e.GetRawText ();
		}

		public void Start () {
			listener.Start ();
			hilo = new Thread (Escuchar) { IsBackground = true };
			hilo.Start ();
		}

		public void Dispose () {
			listener.Close ();
		}

		void Escuchar () {
			while (true) {
				HttpListenerContext ctx;
				try {
					ctx = listener.GetContext ();
				} catch (Exception) {
					return;
				}
				ThreadPool.QueueUserWorkItem (_ => Atender (ctx));
			}
		}

		void Atender (HttpListenerContext ctx) {
			try {
				string ruta = ctx.Request.Url.AbsolutePath.TrimEnd ('/');
				NameValueCollection campos;
				if (ctx.Request.HttpMethod == "POST") {
					using (StreamReader sr = new StreamReader (ctx.Request.InputStream, Encoding.UTF8))
						campos = HttpUtility.ParseQueryString (sr.ReadToEnd ());
				} else {
					campos = HttpUtility.ParseQueryString (ctx.Request.Url.Query);
				}
				object respuesta;
				lock (candado)
					respuesta = Responder (ctx.Request.HttpMethod + " " + ruta, campos);
				if (respuesta == null) {
					ctx.Response.StatusCode = 404;
					respuesta = new Dictionary<string, object> { { "error", "not found" } };
				}
				byte[] cuerpo = Encoding.UTF8.GetBytes (JsonSerializer.Serialize (respuesta));
				ctx.Response.ContentType = "application/json";
				ctx.Response.ContentLength64 = cuerpo.Length;
				ctx.Response.OutputStream.Write (cuerpo, 0, cuerpo.Length);
			} catch (Exception) {
				ctx.Response.Abort ();
				return;
			}
			ctx.Response.Close ();
		}

		static Dictionary<string, object> Exito (bool ok) {
			return new Dictionary<string, object> { { "success", ok } };
		}

		Usuario Buscar (string id) {
			return usuarios.FirstOrDefault (u => u.id == id);
		}

		object Responder (string pedido, NameValueCollection c) {
			Usuario u;
			switch (pedido) {
			case "POST /api/login":
				u = usuarios.FirstOrDefault (x => string.Equals (x.email, c["email"], StringComparison.OrdinalIgnoreCase) && x.contrasenha == c["contrasenha"]);
				if (u == null)
					return Exito (false);
				return new Dictionary<string, object> { { "success", true }, { "id", u.id }, { "nombre", u.nombre }, { "apellido", u.apellido } };
			case "POST /api/usuario/guardarMailMovil":
				string mail = (c["email"] ?? "").Trim ();
				return Exito (formatoMail.IsMatch (mail) && mails.Add (mail));
			case "GET /api/usuario/conseguirNievelesCompletos":
				if (Buscar (c["idUsuario"]) == null)
					return Exito (false);
				Dictionary<int, Nivel> propios;
				niveles.TryGetValue (c["idUsuario"], out propios);
				List<Dictionary<string, string>> completos = (propios ?? new Dictionary<int, Nivel> ()).Values
					.Where (n => n.completo).OrderBy (n => n.nivel)
					.Select (n => new Dictionary<string, string> { { "nivel", n.nivel.ToString () }, { "puntos", n.puntos.ToString () }, { "monedas", n.monedas.ToString () }, { "items", n.items.ToString () } })
					.ToList ();
				if (completos.Count == 0)
					return new Dictionary<string, object> { { "status", "sin niveles" } };
				return completos;
			case "GET /api/juego/getPlaysByDay":
				int cantidad;
				jugadas.TryGetValue ((c["idUsuario"], c["idJuego"], DateTime.Today), out cantidad);
				return new Dictionary<string, object> { { "cantidad", cantidad.ToString () } };
			case "POST /api/usuario/guardarNivel":
				int nivel;
				long puntos, monedas, items;
				if (Buscar (c["idUsuario"]) == null || !int.TryParse (c["nivel"], out nivel) || !long.TryParse (c["puntos"], out puntos)
					|| !long.TryParse (c["monedas"], out monedas) || !long.TryParse (c["items"], out items))
					return Exito (false);
				if (!niveles.ContainsKey (c["idUsuario"]))
					niveles[c["idUsuario"]] = new Dictionary<int, Nivel> ();
				Nivel guardado;
				if (!niveles[c["idUsuario"]].TryGetValue (nivel, out guardado) || puntos >= guardado.puntos) {
					bool completo = items >= 5 || (guardado != null && guardado.completo);
					niveles[c["idUsuario"]][nivel] = new Nivel { nivel = nivel, puntos = puntos, monedas = monedas, items = items, completo = completo };
				} else if (items >= 5) {
					guardado.completo = true;
				}
				return Exito (true);
			case "POST /api/usuario/agregarPuntaje":
				u = Buscar (c["id"]);
				if (u == null || string.IsNullOrEmpty (c["idJuego"]) || !long.TryParse (c["monedas"], out monedas) || !long.TryParse (c["puntos"], out puntos))
					return Exito (false);
				u.monedas += monedas;
				u.puntos += puntos;
				var clave = (u.id, c["idJuego"], DateTime.Today);
				jugadas.TryGetValue (clave, out cantidad);
				jugadas[clave] = cantidad + 1;
				return Exito (true);
			case "GET /api/usuario":
				u = Buscar (c["id"]);
				if (u == null)
					return Exito (false);
				return new Dictionary<string, object> { { "id", u.id }, { "nombre", u.nombre }, { "apellido", u.apellido }, { "avatar", u.avatar } };
			case "POST /api/usuario/perfil":
			case "GET /api/usuario/perfil":
				u = Buscar (c["id"]);
				if (u == null)
					return Exito (false);
				if (pedido.StartsWith ("POST") && u.avatares.Contains (c["avatar"]))
					u.avatar = c["avatar"];
				return new Dictionary<string, object> {
					{ "nombre", u.nombre }, { "apellido", u.apellido }, { "puntos", u.puntos.ToString () }, { "monedas", u.monedas.ToString () },
					{ "avatares", new[] { "1", "2", "3", "4" }.Select (a => new Dictionary<string, object> { { "avatar", a }, { "exist", u.avatares.Contains (a) } }).ToList () }
				};
			default:
				return null;
			}
		}
	}
}
