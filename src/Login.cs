/*
 * A Unity login screen drawn with immediate-mode GUI, where OnGUI redraws every frame one of three
 * screens chosen by currentInterface. Credentials or a registration email are posted through a
 * URLLoader, and the response comes back to callback or callbackRegister, named by string. A
 * successful login or guest choice writes shared static state in Constants and sets loadMenu.
 * FixedUpdate then loads the "Levels" scene once it can be streamed. While cargador is true, a
 * modal overlay covers the screen and FixedUpdate cycles its loader frames.
 */
using Boomlagoon.JSON;
using System.Collections.Generic;
using System;
using UnityEngine;
public class Login : MonoBehaviour
{
	/// <summary>
	/// Screen ids compared against currentInterface; an unset int field is 0, so MAIN is shown
	/// first.
	/// </summary>
	public const int MAIN = 0;
	public const int ALTERNATE = 1;
	public const int SEND_MAIL = 2;
	
	public GUIStyle stlBackground;
	public GUIStyle stlBotonIngresar;
	public GUIStyle stlOlvido;
	public GUIStyle stlTransparente;
	public GUIStyle stlRegistro;
	public GUIStyle stlInvitado;
	public GUIStyle bgMessage;
	public GUIStyle stlBotonCerrar;
	public GUIStyle stlMessage;
	public Texture2D buttonUp;
	public Texture2D buttonDown;
	public Texture2D fondo2;
	public Texture2D fondoNewRegistro;
	public Texture2D btCloseNewRegistro;
	public Texture2D btInvitedNewRegistro;
	public Texture2D btSendMailNewRegistro;
	public Texture2D text1NewReg, text2NewReg;
	public GUIStyle bgProgress;
	public Texture2D[] tipsTextures;
	public Texture[] loaderTextures;
	/// <summary>
	/// While true, OnGUI draws the modal progress overlay and FixedUpdate advances the loader
	/// animation.
	/// </summary>
	private bool cargador;
	/// <summary>
	/// Seconds accumulated toward the next loader frame; reset to 0 after passing 1.
	/// </summary>
	private float progress;
	public Texture progressBarEmpty;
	public Texture2D progressBarFull;
	private string username = string.Empty;
	private string password = string.Empty;
	private string messageDialog = string.Empty;
	private string regMessageDialog = string.Empty;
	private string emailReg = string.Empty;
	/// <summary>
	/// Found in Start. POST is given this object and a method name as a string, and that method is
	/// expected to take the response text.
	/// </summary>
	private URLLoader loader;
	private bool loadMenu;
	private int currentTip, currentLoader,currentInterface;
	private bool successMail = false;
	public GUISkin emptySkin;
	//*********Color fondo No Conexion
	public Texture2D backgroundNoConexion;
	public Texture2D btCloseNoConexion;
	public Texture2D btInvitedNoConexion;

	void Start ()
	{
		// Layout uses an 880x560 reference. On a 1760x1120 screen both ratios are 2, so an x of 60
		// becomes 120. Screen.width is an int divided by a float, so the result keeps its
		// fraction.
		Constants.RELACION_X = Screen.width / 880f;
		Constants.RELACION_Y = Screen.height / 560f;
		loader = GameObject.Find("URL").GetComponentInChildren<URLLoader>();		
		System.Random rnd = new System.Random();				
		// Next(n) returns 0..n-1, so the tip picked here stays the same for the whole scene.
		currentTip = rnd.Next(tipsTextures.Length);
		currentLoader = 0;
	}

	void Awake ()
	{		
	}

	/// <summary>
	/// Requires both fields non-empty and the username accepted by Constants.IsValid. cargador is
	/// set before the request so the overlay covers the screen until callback decides the outcome.
	/// </summary>
	void sendLogin ()
	{
		if (username.Length > 0 && password.Length > 0) {
			if(!Constants.IsValid(username))
			{
				messageDialog=Constants.ERROR_EMAIL;
			}else
			{
				cargador = true;
				Dictionary<string, string> parameters = new Dictionary<string, string> ();
				parameters.Add ("email", username);
				parameters.Add ("contrasenha", password);
				parameters.Add ("key", "YOUR_API_KEY");
				parameters.Add ("format", "JSON");			
				loader.POST("https://www.game-portal.example/api/login/", parameters, this, "callback");
				messageDialog = Constants.CARGANDO;
			}
		} else 
		{
			messageDialog = Constants.ERROR_INGRESAR;			
		}
	}
	/// <summary>
	/// A response without "success", or with it false, shows the error on the register screen. A
	/// true value switches that screen to its confirmation layout through successMail.
	/// </summary>
	public void callbackRegister(string resp)
	{
		print("Llego como respuesta al reg de correo : " + resp);
		JSONObject response = JSONObject.Parse(resp);
		if (response.ContainsKey("success") == false) {
			cargador = false;
			regMessageDialog = Constants.ERROR_INGRESAR;
		} else {
			if (response.GetBoolean("success") == false) {
				cargador = false;
				regMessageDialog = Constants.ERROR_INGRESAR;
			}
			else 
			{	
				successMail = true;
			}	
		}	
	}
	/// <summary>
	/// A missing or false "success" hides the overlay and shows the error. On success, cargador
	/// stays true so the overlay remains until FixedUpdate loads the next scene.
	/// </summary>
	public void callback (string resp)
	{			
		JSONObject response = JSONObject.Parse (resp);
		if (response.ContainsKey ("success") == false) {
			cargador = false;
			messageDialog = Constants.ERROR_INGRESAR;
		} else {
			if (response.GetBoolean ("success") == true) {
				string playerName = response.GetString ("nombre").ToString ();
				// First and last names are joined with no separator, so "Ana" and "Ruiz" become
				// "AnaRuiz".
				playerName = playerName + response.GetString ("apellido").ToString ();
				
				PlayerPrefs.SetString ("namePlayer", playerName);
				Constants.loggedIn = true;
				Constants.guest = false;
				Constants.firstTimeVideo = true;
				cargador = true;
				loadMenu = true;
				GoogleAnalytics.instance.LogScreen (PlayerPrefs.GetString ("namePlayer") + " Se logueo");
				// The id is kept both in Constants for this session and in PlayerPrefs.
				Constants.idUser = response.GetString ("id");
				PlayerPrefs.SetString ("idUser", Constants.idUser);
			} else {			
				cargador = false;
				messageDialog = Constants.ERROR_INGRESAR;
			}			
		}		
	}
			
	void openRecoverEmail ()
	{
	}

	void OnGUI ()
	{
		// The returned code decides the frame. -1 and any value not listed fall through to normal
		// drawing. 0 hides the overlay and skips the rest of this frame. 1 does the same and also
		// enters guest mode.
		switch (Constants.showScreenComunication (backgroundNoConexion, btCloseNoConexion, btInvitedNoConexion, emptySkin)) {
		case -1:
			break;
		case 0:
			cargador = false;
			return;
		case 1:
			cargador = false;
			configureAsInvited ();
			return;
		default:
			break;
		}
		// The screen is drawn before the modal overlay, so the overlay covers it.
		if (currentInterface == MAIN) {
			buildMainInterface ();
		} else if (currentInterface == ALTERNATE) {
			buildAlternate ();
		} else if (currentInterface == SEND_MAIL) {
			buildNewRegister();
		}		
		if (cargador) {			
			GUI.ModalWindow (1, new Rect (0, 0, Screen.width, Screen.height), showProgressBar, string.Empty);
		}
		// The login message is drawn over whichever screen is active.
		if (messageDialog.Length > 0) {
			GUI.skin = emptySkin;
			// Font size follows screen height: at 560 pixels, 0.036 gives 20.
			GUI.skin.label.fontSize = (int)(0.036f * Screen.height);
			GUI.contentColor = new Color (0.72f, 0.22f, 0.26f);
			// The left edge is 0.26 of the width minus 350 pixels. At 880 wide that is 228.8 - 350
			// = -121.2.
			GUI.Label (new Rect (0.26f*Screen.width - 350, 0.6f*Screen.height, 700, 80), messageDialog);
		}
		// Resets the tint so the next frame's controls are not drawn in the message color.
		GUI.contentColor = Color.white;		
	}
	
	void buildNewRegister()
	{
		GUI.skin = emptySkin;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fondoNewRegistro, ScaleMode.StretchToFill);		
		// The close button is a square with sides of 14% of the height, and its right edge sits at
		// 99% of the width.
		float coordX = Screen.width*0.99f - Screen.height*0.14f, coordY = Screen.height*0.02f, width = Screen.height*0.14f, height = Screen.height*0.14f;
		if (GUI.Button(new Rect(coordX, coordY, width, height), btCloseNewRegistro)) {
			currentInterface = MAIN;
		}
		// These positions are centers. Each Rect subtracts half its size, so 0.677 - 0.2365 with
		// width 0.473 centers the texture on 0.677.
		float posxRegister = 0.677f, posyRegister=0.703f;
		if (successMail) {
			posyRegister = 0.653f;
			GUI.DrawTexture(new Rect((posxRegister - 0.2365f) * Screen.width, (posyRegister - 0.128f) * Screen.height, 0.473f * Screen.width, 0.256f * Screen.height), text1NewReg);
			posxRegister = 0.668f;
			posyRegister = 0.889f;			
			if (GUI.Button(new Rect((posxRegister - 0.1345f) * Screen.width, (posyRegister - 0.077f) * Screen.height, 0.269f * Screen.width, 0.154f * Screen.height), btInvitedNewRegistro)) {
				configureAsInvited();
				regMessageDialog = string.Empty;
			}
		}
		else{
			GUI.DrawTexture(new Rect((posxRegister - 0.2300f) * Screen.width, (posyRegister - 0.181f) * Screen.height, 0.460f * Screen.width, 0.212f * Screen.height), text2NewReg);
			posxRegister = 0.833f;
			posyRegister = 0.889f;			
			if (GUI.Button(new Rect((posxRegister - 0.1345f) * Screen.width, (posyRegister - 0.077f) * Screen.height, 0.269f * Screen.width, 0.154f * Screen.height), btInvitedNewRegistro)) {
				configureAsInvited();
				regMessageDialog = string.Empty;
			}
			posxRegister = 0.541f;
			posyRegister = 0.895f;			
			if (GUI.Button(new Rect((posxRegister - 0.1275f) * Screen.width, (posyRegister - 0.0625f) * Screen.height,0.255f * Screen.width, 0.125f * Screen.height), btSendMailNewRegistro)) {
				print("pasando "+emailReg);
				// Empty or whitespace-only input is rejected before IsValid runs, and the trimmed
				// address is what gets sent.
				if (emailReg==string.Empty || emailReg.Trim()==string.Empty ||
				    !Constants.IsValid(emailReg)) {
					regMessageDialog = Constants.ERROR_EMAIL;
				}else {
					regMessageDialog = Constants.SENDING;
					Dictionary<string, string> parameters = new Dictionary<string, string> ();
					parameters.Add ("email", emailReg.Trim());		
					parameters.Add ("key", "YOUR_API_KEY");
					parameters.Add ("format", "JSON");	
					loader.POST ("https://www.game-portal.example/api/usuario/guardarMailMovil/", parameters, this, "callbackRegister");
				}
			}
			
			posxRegister = 0.468f;
			posyRegister = 0.663f;
			emailReg = GUI.TextField(new Rect(posxRegister*Screen.width, posyRegister*Screen.height, 0.416f*Screen.width, 0.078f*Screen.height), emailReg, stlTransparente);
			if (regMessageDialog.Length > 0) {
				GUI.skin = emptySkin;
				GUI.skin.label.fontSize = (int)(0.04f * Screen.height);
				GUI.contentColor = new Color (0.72f, 0.22f, 0.26f);
				// Registration messages are drawn separately from messageDialog, just under the
				// email field.
				GUI.Label (new Rect (0.4479f * Screen.width, 0.72f * Screen.height, 0.416f * Screen.width, 0.12f*Screen.height), regMessageDialog);
			}
		}
	}
	void buildMainInterface ()
	{
		GUI.Box (new Rect (0, 0, Screen.width, Screen.height), string.Empty, stlBackground);
		// Pressing Return while the control named "pass" has focus submits the login, the same as
		// the button.
		if ((Event.current.type == EventType.KeyDown) && (Event.current.keyCode == KeyCode.Return) && (GUI.GetNameOfFocusedControl().CompareTo("pass") == 0)) {
			sendLogin();
		}
		GUI.skin.textField.fontSize = (int) (0.04f*Screen.height);
		// The names set here are what the focus checks and the placeholder labels compare against.
		GUI.SetNextControlName("nick");
		username = GUI.TextField (new Rect (60*Constants.RELACION_X, 227*Constants.RELACION_Y, 325*Constants.RELACION_X, 28*Constants.RELACION_Y), username, stlTransparente);
		GUI.SetNextControlName("pass");
		password = GUI.PasswordField (new Rect (60*Constants.RELACION_X, 293*Constants.RELACION_Y, 325*Constants.RELACION_X, 28*Constants.RELACION_Y), password, '*', stlTransparente);
		// Placeholder text is drawn over an empty field only while that field is not focused.
		if (username.CompareTo (string.Empty) == 0 && GUI.GetNameOfFocusedControl().CompareTo("nick") != 0) {
			GUI.Label (new Rect (60*Constants.RELACION_X, 227*Constants.RELACION_Y, 325*Constants.RELACION_X, 28*Constants.RELACION_Y), Constants.EMAIL, stlTransparente);
		}
		if (password.CompareTo (string.Empty) == 0 && GUI.GetNameOfFocusedControl().CompareTo("pass") != 0) {
			GUI.Label (new Rect (60*Constants.RELACION_X, 293*Constants.RELACION_Y, 325*Constants.RELACION_X, 28*Constants.RELACION_Y), Constants.CONTRASENA, stlTransparente);
		}
		if (GUI.Button (new Rect (94*Constants.RELACION_X, 375*Constants.RELACION_Y, 278*Constants.RELACION_X, 72*Constants.RELACION_Y), string.Empty, stlBotonIngresar)) {
			sendLogin();
		}

		// The font size change above applies to the skin active before this switch. The remaining
		// buttons use emptySkin.
		GUI.skin = emptySkin;

		if (GUI.Button (new Rect (95*Constants.RELACION_X, 465*Constants.RELACION_Y, 277*Constants.RELACION_X, 58*Constants.RELACION_Y), string.Empty, stlRegistro)) {
			// Both message strings are cleared before entering the register screen.
			messageDialog=string.Empty;
			regMessageDialog = string.Empty;
			currentInterface=SEND_MAIL;
		}	
		
		if (GUI.Button (new Rect (527*Constants.RELACION_X, 380*Constants.RELACION_Y, 275*Constants.RELACION_X, 72*Constants.RELACION_Y), string.Empty, stlInvitado)) {
			configureAsInvited();
		}		
	}

	void buildAlternate ()
	{
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fondo2, ScaleMode.StretchToFill);
		if (GUI.Button (new Rect (505*Constants.RELACION_X, 330*Constants.RELACION_Y, 233*Constants.RELACION_X, 53*Constants.RELACION_Y), string.Empty, stlRegistro)) {
			currentInterface=SEND_MAIL;
		}
		if (GUI.Button (new Rect (527*Constants.RELACION_X, 475*Constants.RELACION_Y, 186*Constants.RELACION_X, 54*Constants.RELACION_Y), string.Empty, stlInvitado)) {
			configureAsInvited();
		}	
		GUI.skin = emptySkin;
		if (GUI.Button (new Rect (795*Constants.RELACION_X, 210*Constants.RELACION_Y, buttonUp.width*Constants.RELACION_X, buttonUp.height*Constants.RELACION_Y), buttonUp)) {
			currentInterface = MAIN;
		}
	}

	void configureAsInvited ()
	{
		// The loop bound comes from scoreMaxLevels.Length, so itemsLevels and moneyLevels must be
		// at least that long.
		for (int i = 0; i < Constants.scoreMaxLevels.Length; i++) {
			Constants.scoreMaxLevels [i] = 0;
			Constants.itemsLevels [i] = 0;
			Constants.moneyLevels [i] = 0;
		}	
		Constants.idUser = string.Empty;
		Constants.guest = true;
		// Guest mode clears progress and the user id, then hands off to FixedUpdate through
		// loadMenu.
		loadMenu = true;
	}

	/// <summary>
	/// Window function for the modal overlay: it draws the chosen tip full screen, with the current
	/// loader frame near the bottom.
	/// </summary>
	void showProgressBar (int windowId)
	{
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), tipsTextures [currentTip]);
		GUI.DrawTexture (new Rect (278 * Constants.RELACION_X, 442 * Constants.RELACION_Y, 405 * Constants.RELACION_X, 128 * Constants.RELACION_Y), loaderTextures [currentLoader]);
	}
	
	void FixedUpdate ()
	{
		// Waits until the scene can be streamed. loadMenu is then cleared so the load is requested
		// only once.
		if (loadMenu && Application.CanStreamedLevelBeLoaded("Levels")) {
			cargador=false;
			Application.LoadLevel ("Levels");
			loadMenu=false;
		}
		if (cargador) {
			progress += Time.deltaTime;
			if (progress > 1.0f) {
				// Frames advance roughly once per second and wrap with the modulo: with 4
				// textures, frame 3 goes back to 0.
				currentLoader = (currentLoader + 1) % loaderTextures.Length;
				progress = 0;
			}
		}
	}
}
