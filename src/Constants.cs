/*
 * Estado compartido del juego entre escenas: sesion del jugador, progreso de los niveles, textos
 * de la interfaz y la pantalla de "sin conexion" que dibujan Login, Menu, Levels y el juego.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public static class Constants {

	// Factores de escala respecto a la pantalla de referencia de 880 x 560.
	public static float RELACION_X;
	public static float RELACION_Y;

	public static bool guest = true;
	public static bool loggedIn = false;
	public static bool firstTimeVideo = true;
	public static bool internetError = false;

	public static string idUser = string.Empty;
	public static string idGame = "3";
	public static string avatar = "1";

	public static int level;
	public static int levelsUnlocked = 1;
	public static int levelsAllowed = 5;
	public static int[] scoreMaxLevels = new int[5];
	public static int[] moneyLevels = new int[5];
	public static int[] itemsLevels = new int[5];
	// Posicion x en la que termina cada uno de los cinco niveles.
	public static float[] levelSizes = {230, 250, 270, 290, 310};

	public static EthSecureNumber score = new EthSecureNumber();
	public static EthSecureNumber specialItems = new EthSecureNumber();

	public const string ERROR_EMAIL = "El correo electronico no es valido";
	public const string ERROR_INGRESAR = "Usuario o contrasena incorrectos";
	public const string CARGANDO = "Cargando...";
	public const string SENDING = "Enviando...";
	public const string EMAIL = "Correo electronico";
	public const string CONTRASENA = "Contrasena";

	public static bool IsValid(string email) {
		return email != null && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
	}

	public static bool isEqual(float a, float b, float tolerance) {
		return Mathf.Abs(a - b) <= tolerance;
	}

	public static void openBrowserTab(string url, string target) {
		Application.OpenURL(url);
	}

	/// <summary>
	/// -1 sin error de conexion; si no, dibuja la pantalla y responde 0, o 1 cuando el jugador
	/// sigue como invitado. Cerrar o seguir limpian internetError.
	/// </summary>
	public static int showScreenComunication(Texture2D background, Texture2D btClose, Texture2D btInvited, GUISkin skin) {
		if (!internetError) {
			return -1;
		}
		GUI.skin = skin;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
		if (GUI.Button(new Rect(0.88f * Screen.width, 0.03f * Screen.height, 0.09f * Screen.width, 0.09f * Screen.width), btClose)) {
			internetError = false;
			return 0;
		}
		if (GUI.Button(new Rect(0.35f * Screen.width, 0.7f * Screen.height, 0.3f * Screen.width, 0.15f * Screen.height), btInvited)) {
			internetError = false;
			return 1;
		}
		return 0;
	}
}
