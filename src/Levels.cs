/*
 * Level-selection screen built with immediate-mode GUI. It shows a horizontal carousel of level
 * cards with unlock state and per-level scores, then a loading overlay before a "Main<n>" scene
 * starts. Start resets state and, for signed-in users, requests completed levels; callbackNiveles
 * copies them into the shared Constants arrays. Update handles touch swipes that move the
 * carousel's target offset, pending scene loads and the loader animation, while guiMovil draws the
 * cards and eases animacionLevel toward offsetLevel. Tapping an unlocked card calls
 * getAuthorization, and the scene loads only after authorization, a 7-second countdown and a daily
 * play count under 50.
 */
using System;
using System.Text;
using UnityEngine;
using Boomlagoon.JSON;

public class Levels : MonoBehaviour {
	/// <summary>
	/// Static, so the help window's open state and page (0 to 3) carry over to later instances of
	/// this screen.
	/// </summary>
	static bool helpInterface = false;
	static int helpPage = 0;
	/// <summary>
	/// When true, the carousel is not drawn and swipes are ignored; only the back and help buttons,
	/// the help window, the skip button and the loader overlay can appear.
	/// </summary>
	public bool over = false;
	/// <summary>
	/// Horizontal distance between cards, in units of the 880x560 reference layout.
	/// </summary>
	int anchoLevel = 500;
	/// <summary>
	/// Target carousel position; each step changes it by anchoLevel.
	/// </summary>
	int offsetLevel;
	/// <summary>
	/// Position actually drawn; it moves by velCarrusel per GUI call until it reaches offsetLevel.
	/// </summary>
	int animacionLevel;
	/// <summary>
	/// 0 idle, 1 moving left (decreasing), 2 moving right (increasing); new steps are accepted only
	/// at 0.
	/// </summary>
	int direccionLevel;
	int velCarrusel;
	int levelSeleccionado;
	
	public Texture2D frameVideo;
	
	public Texture[] levelTextures;
	public Texture[] levelTexturesGray;
	public Texture[] loaderTextures;
	public Texture[] tipsTextures;
	public GUIStyle stlBackground;
	public GUIStyle stlBotonAtras;
	public GUIStyle stlBotonInstrucciones;
	public GUIStyle stlBotonIzq;
	public GUIStyle stlBotonDer;
	public GUIStyle stlLevelBtn;
	public GUIStyle stlFonts;
	
	/// <summary>
	/// Static touch state: initDrag is where the current touch began, and dragAcum is its
	/// displacement since then.
	/// </summary>
	static Vector2 dragAcum = Vector2.zero;
	static Vector2 initDrag = Vector2.zero;
	int currentLoader;
	int currentTip;
	float progress;
	float timeLoader;
	float timeToShowMessage;
	AsyncOperation async;
	string loadingLevel;
	float vSbarValue;
	public Vector2 scrollPosition;
	public Texture stlInstrucciones;
	
	public GUISkin skinScroll;
	public Texture2D helpPage0;
	public Texture2D helpPage1;
	public Texture2D helpPage2;
	public Texture2D helpPage3;
	public GUISkin skinScrollTransparente;
	public Texture2D buttonCloseHelpTexture;
	public Texture2D buttonArrowUp;
	public Texture2D buttonArrowDown;
	public Texture2D buttonSkip;
	
	public GUISkin emptySkin;
	
	public TextAsset json;
	/// <summary>
	/// Static and looked up only when null, so later instances reuse the first URLLoader found
	/// under "URL".
	/// </summary>
	private static URLLoader loader = null;
	
	/// <summary>
	/// authorized and cant gate the scene load in Update; loadNoMoreGames diverts to the
	/// NoMoreGames scene instead.
	/// </summary>
	private static bool authorized = false;
	private static int cant = 0;
	private static bool loadNoMoreGames = false;
	
	bool loadMenu = false;
	bool loadScene = false;
	float timeToLoad = 0f;
	
	/// <summary>
	/// Holds the tapped card index while the authorization request is pending.
	/// </summary>
	static int levelSeleccionadoTmp = 0;

	public Texture2D backgroundNoConexion;
	public Texture2D btCloseNoConexion;
	public Texture2D btInvitedNoConexion;
	
	/// <summary>
	/// True while the completed-levels request is outstanding; OnGUI then shows the loader overlay
	/// when over is set.
	/// </summary>
	static bool cargador = false;
	
	void Start() {
		// animacionLevel starts at 0, not 105, and nothing animates until the first step. With 5
		// cards, left steps go 105, -395, -895, -1395, -1895, because the bound check in Update
		// needs the offset to stay above 2*500 - 500*5 = -1500 before stepping.
		offsetLevel = 105;
		animacionLevel = 0;
		direccionLevel = 0;
		levelSeleccionado = 0;
		authorized = false;
		cant = 0;
		loadNoMoreGames = false;
		currentLoader = 0;
		
		if (loader == null)
			loader = GameObject.Find("URL").GetComponentInChildren<URLLoader>();
		// Scale factors from the 880x560 reference layout, used by every rect here; a 1760-wide
		// screen gives RELACION_X = 2.0.
		Constants.RELACION_X = Screen.width/880.0f;
		Constants.RELACION_Y = Screen.height/560.0f;
		System.Random myRnd = new System.Random();
		// Picks one tip image, index 0 to Length-1, for the loading overlay in this scene.
		currentTip = myRnd.Next(tipsTextures.Length);
		loadingLevel = string.Empty;
		// Integer division, so a 1280-wide screen moves the carousel 12 units per GUI call.
		velCarrusel = Screen.width/100;
		
		// Guests skip the request, so levelsUnlocked keeps whatever value Constants already holds.
		if (!Constants.guest) {
			loader.GET("http://www.game-portal.example/api/usuario/conseguirNievelesCompletos?idUsuario=" + Constants.idUser + "&key=YOUR_API_KEY&format=JSON", this, "callbackNiveles");
			print("http://www.game-portal.example/api/usuario/conseguirNievelesCompletos?idUsuario=" + Constants.idUser + "&format=JSON");
			// "1" is the value IntroGame stores once the movie has started, so the video flag is
			// cleared and the loader overlay shows until callbackNiveles runs.
			if (PlayerPrefs.GetString("video", string.Empty) == "1") {
				Constants.firstTimeVideo = false;
				cargador = true;
			}
		}
	}
	
	/// <summary>
	/// A null parse result, or a response containing "success" or "status", unlocks only level 1.
	/// Otherwise one level beyond the completed count is unlocked, capped at 5: 2 completed gives
	/// 3, and 6 completed gives 5.
	/// </summary>
	public void callbackNiveles(string resp) {
		cargador = false;
		print ("resp - " + resp);
		resp = formatString(resp);
		JSONObject elements = JSONObject.Parse(resp);
		if(elements == null || elements.ContainsKey("success")){
			Constants.levelsUnlocked = 1;
		} else if(elements.ContainsKey("status")){
			Constants.levelsUnlocked = 1;
		} else {
			JSONArray array = elements.GetArray("array");
			Constants.levelsUnlocked = array.Length + 1;
			Constants.levelsUnlocked = Constants.levelsUnlocked > 5 ? 5 : Constants.levelsUnlocked;
			for(int i = 0; i < array.Length; i++){
				// Array order maps to level index; values arrive as strings and are converted, and
				// missing keys become 0.
				Constants.scoreMaxLevels[i] = array[i].Obj.ContainsKey("puntos") ? System.Convert.ToInt32(array[i].Obj.GetString("puntos")) : 0;
				Constants.moneyLevels[i] = array[i].Obj.ContainsKey("monedas") ? System.Convert.ToInt32(array[i].Obj.GetString("monedas")) : 0;
				Constants.itemsLevels[i] = array[i].Obj.ContainsKey("items") ?  System.Convert.ToInt32(array[i].Obj.GetString("items")) : 0;
			}
		}
	}
	
	/// <summary>
	/// A bare JSON array like [{...}] becomes {"array":[{...}]}, so the object parser can read it
	/// and callbackNiveles can fetch it with GetArray("array").
	/// </summary>
	private string formatString(string str){
		if(str.StartsWith("[")){
			str = "{\"array\":" + str + "}";
		}
		return str;
    }
	
	void Update(){
		// Takes priority over everything else in Update and returns early, so the loader animation
		// and swipes also stop.
		if(loadNoMoreGames){
			if(Application.CanStreamedLevelBeLoaded("NoMoreGames")){
				Application.LoadLevel("NoMoreGames");
			}
			return ;
		}
		// Waits until the Menu scene is streamable before loading it, and clears the flag so the
		// load is requested only once.
		if(loadMenu && Application.CanStreamedLevelBeLoaded("Menu")) {
			loadMenu = false;
			Application.LoadLevel("Menu");
		}
		if(loadScene && authorized){
			// A load waits for the scene to be streamable and for timeToLoad, set to 7 on
			// selection, to drop below 0. A play count of 50 or more goes to NoMoreGames instead.
			if(cant < 50){
				if(loadScene && Application.CanStreamedLevelBeLoaded(loadingLevel) && timeToLoad < 0){
					loadScene = false;
					Application.LoadLevel(loadingLevel);
				} else {
					timeToLoad -= Time.deltaTime;
				}
			} else {
				loadNoMoreGames = true;
			}
		}
		
		// Advances the loader animation one frame per second, wrapping around loaderTextures.
		progress += Time.deltaTime;
		timeLoader += Time.deltaTime;
		if(progress > 1){
			currentLoader = (currentLoader + 1) % loaderTextures.Length;
			progress = 0;
		}
		
		
		if(!over){
			if(Input.touchCount > 0){
				if(initDrag == Vector2.zero){
					initDrag = Input.GetTouch(0).position;
				}
				dragAcum = (Input.GetTouch(0).position - initDrag);
				
				// The swipe threshold is a tenth of the screen width, 128 px on a 1280-wide
				// screen. While the finger stays past it, a new step starts each time the previous
				// animation ends, until the bound stops it.
				if(dragAcum.x < -Screen.width/10){
					if(direccionLevel == 0){
						if(offsetLevel > (2*anchoLevel) - (anchoLevel*levelTextures.Length)){
							offsetLevel = offsetLevel - anchoLevel;
							direccionLevel = 1;
						}
					}
				} else if(dragAcum.x > Screen.width/10){
					if(direccionLevel == 0){
						if(offsetLevel < 0){
							offsetLevel = offsetLevel + anchoLevel;
							direccionLevel = 2;
						}
					}
				}
			} else {
				// Releasing the touch resets drag state, so the next touch starts fresh and the
				// card buttons in guiMovil become clickable again.
				initDrag = Vector2.zero;
				dragAcum = Vector2.zero;
			}
		}
	}
	
	/// <summary>
	/// Guests get the same state the authorization callback would set, with a play count of 0, so
	/// Update can load at once. Signed-in users only start a request, and nothing loads until
	/// authorizacionCallback succeeds.
	/// </summary>
	void getAuthorization(int i){
		if(Constants.guest){
			levelSeleccionado = i;
			timeLoader = 0;
			loadingLevel = "Main" + (levelSeleccionado + 1);
			Constants.level = levelSeleccionado;
			loadScene = true;
			timeToLoad = 7;
			authorized = true;
			cant = 0;
		} else {
			levelSeleccionadoTmp = i;
			loader.GET("http://www.game-portal.example/api/juego/getPlaysByDay?idUsuario=" + Constants.idUser + "&idJuego=" + Constants.idGame + "&key=YOUR_API_KEY", this, "authorizacionCallback");
		}
	}
	
	public void authorizacionCallback(string resp){
		print ("Response[" + over + "] : " + resp);
		// On "ERROR" no state changes, so the tap is dropped and the card can be tapped again.
		if(resp != "ERROR"){
			levelSeleccionado = levelSeleccionadoTmp;
			print("nivel seleccionado: " + levelSeleccionado);
			timeLoader = 0;
			loadingLevel = "Main" + (levelSeleccionado + 1);
			Constants.level = levelSeleccionado;
			loadScene = true;
			timeToLoad = 7;
			JSONObject elements = JSONObject.Parse(resp);
			// The daily play count from "cantidad" is read as a string and converted; Update
			// compares it against 50.
			cant = System.Convert.ToInt32(elements.GetString("cantidad"));
			authorized = true;
		}
	}
	
	void OnGUI() {
		if(over){
			GUI.depth = 1;
		} else {
			GUI.depth = 2;
		}
		
		// A non-negative result clears the loader overlay and skips all other drawing for this GUI
		// call.
		int op = Constants.showScreenComunication(backgroundNoConexion, btCloseNoConexion, btInvitedNoConexion, emptySkin);
		if(op >= 0){
			cargador = false;
			return ;
		}
		// During the first-time video, only the skip button is drawn, and the carousel is skipped.
		if(Constants.firstTimeVideo == true && over){
			GUI.skin = emptySkin;
			if(GUI.Button(new Rect(Screen.width - buttonSkip.width - 20, Screen.height - buttonSkip.height - 50, buttonSkip.width, buttonSkip.height), buttonSkip)){
				Constants.firstTimeVideo = false;
			}
			return ;
		}
		guiMovil();
		
		if(helpInterface && over){
			// The help and loader windows both use window id 1.
			GUI.ModalWindow (1, new Rect(0, 0, Screen.width, Screen.height), showHelpMobile, string.Empty);
		}
		
		if(over && cargador){
			GUI.ModalWindow (1, new Rect(0, 0, Screen.width, Screen.height), showProgressBar, string.Empty);
		}
	}
	
	void showHelpMobile(int windowId){
		GUI.skin = emptySkin;
		switch(helpPage){
			case 0:
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpPage0, ScaleMode.StretchToFill);
				break;
			case 1:
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpPage1, ScaleMode.StretchToFill);
				break;
			case 2:
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpPage2, ScaleMode.StretchToFill);
				break;
			case 3:
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpPage3, ScaleMode.StretchToFill);
				break;
		}
		// The close button scales with the reference layout, while the page images stretch to fill
		// the whole screen.
		if(GUI.Button(new Rect(0.9f*Screen.width, 0.01f*Screen.height, buttonCloseHelpTexture.width*Constants.RELACION_X, buttonCloseHelpTexture.height*Constants.RELACION_Y), buttonCloseHelpTexture)){
			helpInterface = false;
		}
		// The up and down arrows keep helpPage between 0 and 3, matching the four cases above.
		if(helpPage > 0){
			if(GUI.Button (new Rect(0.93f*Screen.width, 0.7f*Screen.height, buttonArrowUp.width*Constants.RELACION_X, buttonArrowUp.height*Constants.RELACION_Y), buttonArrowUp)){
				helpPage--;
			}
		}
		if(helpPage < 3){
			if(GUI.Button (new Rect(0.93f*Screen.width, 0.88f*Screen.height, buttonArrowDown.width*Constants.RELACION_X, buttonArrowDown.height*Constants.RELACION_Y), buttonArrowDown)){
				helpPage++;
			}
		}
	}
	
	/// <summary>
	/// The close button rect is not scaled. The scrollbar range is 0 to 500, and its value is
	/// copied into scrollPosition.y on every call, so the bar drives the view's vertical scroll.
	/// </summary>
	void showHelp(int windowId){
		GUI.skin = skinScroll;
		if(GUI.Button(new Rect(775, 14, 97, 93), buttonCloseHelpTexture)){
			helpInterface = false;
		}
		GUI.skin = skinScrollTransparente;
		scrollPosition = GUI.BeginScrollView(new Rect(30*Constants.RELACION_X, 15*Constants.RELACION_Y, 776*Constants.RELACION_X, 500*Constants.RELACION_Y), scrollPosition, new Rect(0, 0, 740*Constants.RELACION_X, 1500*Constants.RELACION_Y));
		GUI.Box(new Rect(130*Constants.RELACION_X, 30*Constants.RELACION_Y, stlInstrucciones.width*Constants.RELACION_X, stlInstrucciones.height*Constants.RELACION_Y), stlInstrucciones);
		GUI.EndScrollView();
		GUI.skin = skinScroll;
		vSbarValue = GUI.VerticalScrollbar (new Rect(824*Constants.RELACION_X, 156*Constants.RELACION_Y, 10*Constants.RELACION_X, 274*Constants.RELACION_Y), vSbarValue, 1f, 0f, 500f);
		scrollPosition.y =  vSbarValue;
	}
	
	void guiWeb() {
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, stlBackground);
		
		if(GUI.Button(new Rect(19*Constants.RELACION_X, 17*Constants.RELACION_Y, 84*Constants.RELACION_X, 84*Constants.RELACION_Y), string.Empty, stlBotonAtras)){
			loadMenu = true;
		}
		if(GUI.Button(new Rect(789*Constants.RELACION_X, 17*Constants.RELACION_Y, 84*Constants.RELACION_X, 84*Constants.RELACION_Y), string.Empty, stlBotonInstrucciones)){
			helpInterface = true;
		}
		// The left arrow moves the cards right (offset +500) and the right arrow moves them left.
		// Both follow the same bounds and the same idle-only rule as the swipes in Update.
		if(GUI.Button(new Rect(24*Constants.RELACION_X, 204*Constants.RELACION_Y, 103*Constants.RELACION_X, 162*Constants.RELACION_Y), string.Empty, stlBotonIzq)){
			if(direccionLevel == 0){
				if(offsetLevel < 0){
					offsetLevel = offsetLevel + anchoLevel;
					direccionLevel = 2;
				}
			}
		}
		if(GUI.Button(new Rect(759*Constants.RELACION_X, 204*Constants.RELACION_Y, 101*Constants.RELACION_X, 162*Constants.RELACION_Y), string.Empty, stlBotonDer)){
			if(direccionLevel == 0){
				if(offsetLevel > (2*anchoLevel) - (anchoLevel*levelTextures.Length)){
					offsetLevel = offsetLevel - anchoLevel;
					direccionLevel = 1;
				}
			}
		}
		GUI.BeginGroup(new Rect(100*Constants.RELACION_X, 5*Constants.RELACION_Y, 690*Constants.RELACION_X, 550*Constants.RELACION_Y));
		for(int i = 0; i < levelTextures.Length; i++){
			Rect rect;
			// Card x is (animacionLevel + i*500) reference units; at animacionLevel 105, card 1
			// sits at 605.
			rect = new Rect((animacionLevel + (i*anchoLevel))*Constants.RELACION_X, 0, 330*Constants.RELACION_X, 451*Constants.RELACION_Y);
			if(i < Constants.levelsAllowed){
				if(GUI.Button(rect, string.Empty, stlLevelBtn)){
					// This variant starts the level directly, without the authorization request; a
					// locked card shows the message for 5 seconds.
					if(i < Constants.levelsUnlocked){
						levelSeleccionado = i;
						timeLoader = 0;
						loadingLevel = "Main" + (levelSeleccionado + 1);
						Constants.level = levelSeleccionado;
						loadScene = true;
						timeToLoad = 7;
					} else {
						timeToShowMessage = 5;
					}
				}
				GUI.DrawTexture(new Rect((animacionLevel + (i*anchoLevel))*Constants.RELACION_X, 0, 330*Constants.RELACION_X, 451*Constants.RELACION_Y), levelTextures[i]);
			} else {
				GUI.DrawTexture(rect, stlLevelBtn.normal.background);
				GUI.DrawTexture(new Rect((animacionLevel + (i*anchoLevel))*Constants.RELACION_X, 0, 330*Constants.RELACION_X, 451*Constants.RELACION_Y), levelTexturesGray[i]);
			}
			stlFonts.normal.textColor = new Color(0.24f, 0.39f, 0.031f);
			stlFonts.fontSize = (int)(32*Constants.RELACION_Y);
			GUI.Label(new Rect((animacionLevel + (i*anchoLevel) + 20)*Constants.RELACION_X, 174*Constants.RELACION_Y, 20*Constants.RELACION_X, 20*Constants.RELACION_Y), string.Empty + (i+1), stlFonts);
			stlFonts.normal.textColor = new Color(0.47f, 0.21f, 0.090f);
			stlFonts.fontSize = (int)(19*Constants.RELACION_Y);
			GUI.Label(new Rect((animacionLevel + (i*anchoLevel) + 110)*Constants.RELACION_X, 120*Constants.RELACION_Y, 200*Constants.RELACION_X, 20*Constants.RELACION_Y), string.Empty + Constants.scoreMaxLevels[i], stlFonts);
			GUI.Label(new Rect((animacionLevel + (i*anchoLevel) + 40)*Constants.RELACION_X, 404*Constants.RELACION_Y, 200*Constants.RELACION_X, 20*Constants.RELACION_Y), Constants.moneyLevels[i] + string.Empty, stlFonts);
			GUI.Label(new Rect((animacionLevel + (i*anchoLevel) + 113)*Constants.RELACION_X, 404*Constants.RELACION_Y, 200*Constants.RELACION_X, 20*Constants.RELACION_Y), string.Empty + Constants.itemsLevels[i], stlFonts);
		}
		GUI.EndGroup();
		
		// Runs once per OnGUI call, which Unity may make more than once per frame.
		if(direccionLevel == 1){
			animacionLevel -= velCarrusel;
			if(animacionLevel <= offsetLevel){
				animacionLevel = offsetLevel;
				direccionLevel = 0;
			}
		} else if(direccionLevel == 2){
			animacionLevel += velCarrusel;
			if(animacionLevel >= offsetLevel){
				animacionLevel = offsetLevel;
				direccionLevel = 0;
			}
		}
		
		if(loadingLevel.Length > 0){
			GUI.ModalWindow (1, new Rect(0, 0, Screen.width, Screen.height), showProgressBar, string.Empty);
		}
		if(timeToShowMessage > 0){
			timeToShowMessage -= Time.deltaTime;
			GUI.Label(new Rect(400*Constants.RELACION_X, 480*Constants.RELACION_Y, 100*Constants.RELACION_X, 20*Constants.RELACION_Y), "Debes completar el nivel anterior para jugar este!", stlFonts);
		}
	}
	
	void showProgressBar(int windowId){
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tipsTextures[currentTip]);
		GUI.DrawTexture(new Rect(278*Constants.RELACION_X, 442*Constants.RELACION_Y, 405*Constants.RELACION_X, 128*Constants.RELACION_Y), loaderTextures[currentLoader]);
	}

	void guiMovil() {
		if(!over){
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, stlBackground);
			Rect rect;
			// Cards are 20% larger here: 330x451 becomes 396x541.2 reference units.
			float tamanoNivel = 1.2f;
			for(int i = 0; i < levelTextures.Length; i++){
				rect = new Rect((animacionLevel + (i*anchoLevel))*Constants.RELACION_X, 0, 330*Constants.RELACION_X*tamanoNivel, 451*Constants.RELACION_Y*tamanoNivel);

				if(i < Constants.levelsAllowed){
					// While a drag is in progress, the card is drawn as a plain texture instead of
					// a button, so a swipe does not also count as a tap.
					if(dragAcum.magnitude > 5){
						GUI.DrawTexture(rect, stlLevelBtn.normal.background);
					} else if(GUI.Button(rect, string.Empty, stlLevelBtn)){
						if(i < Constants.levelsUnlocked){
							getAuthorization(i);
						} else {
							timeToShowMessage = 5;
						}
					}
					GUI.DrawTexture(new Rect((animacionLevel + (i*anchoLevel))*Constants.RELACION_X, 0, 330*Constants.RELACION_X*tamanoNivel, 451*Constants.RELACION_Y*tamanoNivel), levelTextures[i]);
				} else {
					GUI.DrawTexture(rect, stlLevelBtn.normal.background);
					GUI.DrawTexture(new Rect((animacionLevel + (i*anchoLevel))*Constants.RELACION_X, 0, 330*Constants.RELACION_X*tamanoNivel, 451*Constants.RELACION_Y*tamanoNivel), levelTexturesGray[i]);
				}
				stlFonts.normal.textColor = new Color(0.24f, 0.39f, 0.031f);
				stlFonts.fontSize = (int)(32*Constants.RELACION_Y);
				GUI.Label(new Rect((animacionLevel + (i*anchoLevel) + 22)*Constants.RELACION_X, 174*Constants.RELACION_Y, 20*Constants.RELACION_X, 20*Constants.RELACION_Y), string.Empty + (i+1), stlFonts);
				stlFonts.normal.textColor = new Color(0.47f, 0.21f, 0.090f);
				stlFonts.fontSize = (int)(19*Constants.RELACION_Y);
				GUI.Label(new Rect((animacionLevel + (i*anchoLevel) + 150)*Constants.RELACION_X, 145*Constants.RELACION_Y, 200*Constants.RELACION_X, 20*Constants.RELACION_Y), string.Empty + Constants.scoreMaxLevels[i], stlFonts);
				GUI.Label(new Rect((animacionLevel + (i*anchoLevel) + 70)*Constants.RELACION_X, 484*Constants.RELACION_Y, 200*Constants.RELACION_X, 20*Constants.RELACION_Y), Constants.moneyLevels[i] + string.Empty, stlFonts);
				GUI.Label(new Rect((animacionLevel + (i*anchoLevel) + 153)*Constants.RELACION_X, 484*Constants.RELACION_Y, 200*Constants.RELACION_X, 20*Constants.RELACION_Y), string.Empty + Constants.itemsLevels[i], stlFonts);
			}
			
			// Runs once per OnGUI call, and the last step snaps to the target. With velCarrusel
			// 12, moving from 0 to -395 takes 33 calls, since -396 overshoots and is clamped to
			// -395.
			if(direccionLevel == 1){
				animacionLevel -= velCarrusel;
				if(animacionLevel <= offsetLevel){
					animacionLevel = offsetLevel;
					direccionLevel = 0;
				}
			} else if(direccionLevel == 2){
				animacionLevel += velCarrusel;
				if(animacionLevel >= offsetLevel){
					animacionLevel = offsetLevel;
					direccionLevel = 0;
				}
			}
			
			// Once a level has been chosen, the full-screen tip and loader window covers the
			// carousel until the scene loads.
			if(loadingLevel.Length > 0){
				GUI.ModalWindow (1, new Rect(0, 0, Screen.width, Screen.height), showProgressBar, string.Empty);
			}
			
			// The timer counts down by Time.deltaTime on each call that shows the message.
			if(timeToShowMessage > 0){
				timeToShowMessage -= Time.deltaTime;
				GUI.Label(new Rect(400*Constants.RELACION_X, 80*Constants.RELACION_Y, 100*Constants.RELACION_X, 20*Constants.RELACION_Y), "Debes completar el nivel anterior para jugar este!", stlFonts);
			}
		} else {
			// With over set, only the back and instructions buttons are drawn.
			if(GUI.Button(new Rect(19*Constants.RELACION_X, 17*Constants.RELACION_Y, 84*Constants.RELACION_X, 84*Constants.RELACION_Y), string.Empty, stlBotonAtras)){
				loadMenu = true;
			}
			if(GUI.Button(new Rect(789*Constants.RELACION_X, 17*Constants.RELACION_Y, 84*Constants.RELACION_X, 84*Constants.RELACION_Y), string.Empty, stlBotonInstrucciones)){
				helpInterface = true;
			}
		}
	}
	
	void OnApplicationQuit(){
		
	}
}
