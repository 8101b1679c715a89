/*
 * Runs one side-scrolling level: it moves the runner, handles its jumps and collisions, draws the
 * HUD and the end-of-level screens, and reports results to a remote service. FixedUpdate drives
 * the level. It decrements timers, reads input, advances a state machine over AnimationStates,
 * then calls doRaycast for ground and side hits and updateCameraPosition, which also moves the
 * runner forward. OnGUI only raises flags such as loadLevels, exitGame, loadAnotherLevel and
 * cargador, and FixedUpdate acts on them, so scene changes happen on the next physics tick. Much
 * of the state is static or lives in Constants, so Start and resetGame must clear it on every
 * level start. Restarting or continuing first waits for getAuthorization to set authorized, either
 * at once for guests or through an HTTP callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// Script que controla los tipos de colisiones del jugador, dependiendo de los choques con las plataformas,
/// se definen valores inscritos su transform
/// </summary>
public class PlayerController : MonoBehaviour {

    /// <summary>
    /// Static cap that velocity eases toward in scrollOverBackground; it is static so other scripts
    /// can change it, and Start, resetGame and the end of the unstoppable timer put it back to 6.
    /// </summary>
    public static float MAX_VELOCITY = 6;
    public const float GRAVITY = 16.8f; //9.8f es la gravedad normal, pero la gravedad en juegos se siente parado, se aumenta esta variable para evitar esa sensacion
    /// <summary>
    /// resetVelocity drops velocity to this value, and scrollOverBackground then raises it by 0.1
    /// per call, so getting back to 6 takes 58 calls.
    /// </summary>
    public const float MIN_VELOCITY = 0.2f;//Velocidad inicial de la plataforma, es la velocidad a la que viene arrastrada por la plataforma
    public GameObject correr;
    public GameObject saltar;
    public GameObject itemReto;
    public GameObject itemPoder;

	public Texture2D avatarNino;
	public Texture2D avatarNina;
	public Texture2D avatarNino2;
	public Texture2D avatarNina2;

    /// <summary>
    /// Current horizontal speed, in units per second; scrollOverBackground multiplies it by
    /// Time.deltaTime, and doJump uses it as the jump's starting vertical speed.
    /// </summary>
    float velocity = 6;
    /// <summary>
    /// Current AnimationStates value, the one that the switch in FixedUpdate and the landing logic
    /// in doRaycast branch on.
    /// </summary>
    int state = AnimationStates.RUN;
    
    SpriteAnimator animator;
    
    /// <summary>
    /// Zero-based index copied into Constants.level; it selects entries in levelSizes and the
    /// per-level score arrays, and the next scene loaded is "Main" plus this value plus 2.
    /// </summary>
    public int currentLevel;//Numero de nivel, se asigna en el inspector de Unity(Cambiar manualmente para cada main alguno)
    
    public GameObject smokeJump;
    public GameObject crashSparks;
    public GameObject CollectablesInstance;
    public GameObject MuerteCerdo;
    public GameObject MuertePajaro;
    public GameObject ObstacleBreakable;
    
    public GUISkin skin;
    public Texture2D scoreTexture, specialItemCounterTexture, powerTexture;
    public Texture2D buttonPauseTexture, buttonHelpTexture, pauseInterfaceTexture, fallInterfaceTexture, fallInterfaceTextureGirl,fallInterfaceTexture2, fallInterfaceTextureGirl2;
    public Texture2D endGameInterfaceTexture,endGameInterfaceTextureGirl, endGameInterfaceTexture2, endGameInterfaceTextureGirl2, buttonContinueTexture, buttonCloseHelpTexture,buttonInitTexture, buttonAgainTexture, buttonLevelsTexture, buttonExitTexture;
    public Texture2D bg, minichip, festVerde, ducales,tosh, botSound, botNoSound, grayTexture;
	public Texture2D buttonSave, buttonSaveText;
	
	
    
    /// <summary>
    /// Starting amount added to the jump's initial speed on a held-jump tick; doJump copies it into
    /// gravityDeltaVelocity, which then shrinks by 0.005 per held tick.
    /// </summary>
    float gravityInitDeltaVelocity = 0.3f;
    /// <summary>
    /// Name of the collider last stood on, which getBestPlatform prefers so that overlapping
    /// platforms do not swap from tick to tick.
    /// </summary>
    string lastPlatformName = "";
    
    GameObject collectables;
	/// <summary>
	/// Static HUD flags that pick which power-up icons OnGUI draws; Start and resetGame clear
	/// texturaMinichip2, and collideWithObstacle clears it too.
	/// </summary>
	public static bool texturaMinichip;
    public static bool texturaMinichip2;
	public static bool texturaFestival;
    public static bool texturaTosh;
	/// <summary>
	/// Horizontal movement mode read by scrollOverBackground: 0 moves forward, a negative value
	/// moves backward after a crash, and a positive value moves nothing.
	/// </summary>
	int stopped = 0;

    /// <summary>
    /// Jump input as read on the previous tick; it is used both to find the moment of a new press
    /// and to tell when the button is being held.
    /// </summary>
    bool lastJump;
    
    /// <summary>
    /// Modal screen flags; while any of these (or showingTips) is set, FixedUpdate returns before
    /// any movement.
    /// </summary>
    bool showInterface, showInterfaceLose, pausedInterface, helpInterface;
    
    /// <summary>
    /// Set once the extra jump of a double jump has been used in the air, or during a crash hop, so
    /// that only one extra jump happens before the next landing.
    /// </summary>
    bool flagJump;
    float gravityVelocity;//Velocidad en la gravedad 
    float gravityAcceleration;//Aceleracion en la gravedad
    /// <summary>
    /// Trajectory parameters: start height, start vertical speed, time since the jump began, the
    /// height at the last tick, and the per-tick boost given for a held jump.
    /// </summary>
    float gravityVelInit, gravityTimeJump, gravityLastRegister, gravityInit, gravityDeltaVelocity;
    
    GameObject bckgrnd, bckgrnd2;

    /// <summary>
    /// Tracks a crash: false after collideWithObstacle, true once the first bounce or crash
    /// animation step finishes; a second landing or animation end then restores running.
    /// </summary>
    bool firstCondition;
    public static bool doubleJumpEnabled;
    /// <summary>
    /// Seconds left on the double-jump power-up; the HUD checks it above zero, and
    /// collideWithObstacle zeroes it.
    /// </summary>
    public static float timeDoubleJump;

	public static bool lifeGuardPlayer;

    public static bool unstoppableEnabled;
    public static float timeUnstoppable;

    /// <summary>
    /// revive allows one save after falling below y -10; revive2 and revive3 only choose which icon
    /// the HUD shows; reviving is true while throwRayToRevive lifts the runner.
    /// </summary>
    public static bool revive;
    public static bool revive2;
    public static bool revive3;
    public static bool reviving;
    /// <summary>
    /// Seconds left to press the save button after a fall; counted down in FixedUpdate, and when it
    /// runs out the loss screen is shown.
    /// </summary>
    public static float timeToRevive;
    /// <summary>
    /// Spawn position saved in Start so that resetGame can put the runner back without reloading
    /// the scene.
    /// </summary>
    Vector3 initPosition;

    bool sound = true;

    /// <summary>
    /// When true, a full-screen panel covers the game and blocks both the HUD and gameplay until it
    /// is closed; Start sets it for guests.
    /// </summary>
    bool showingTips;

    public Texture2D bckgrndUnlogued, btnCloseUnlogued, btnContinueUnlogued;
    private float vSbarValue;
    public Vector2 scrollPosition;
    public Texture2D helpPage0, helpPage1, helpPage2, helpPage3;
    public Texture2D buttonArrowUp, buttonArrowDown;
    public GUISkin skinScroll, skinScrollTransparente;

    /// <summary>
    /// HTTP helper found under the "URL" object; its POST and GET take a target object and the name
    /// of a callback method to run with the response text.
    /// </summary>
    private URLLoader loader;
    /// <summary>
    /// Scene-change requests set by GUI buttons and acted on in FixedUpdate once the target scene
    /// can be loaded.
    /// </summary>
    private bool exitGame, loadLevels, loadAnotherLevel;

    public Texture[] loaderTextures;
    public Texture[] tipsTextures;
    /// <summary>
    /// Indices into loaderTextures (frame of the loading animation) and tipsTextures (a random tip
    /// picked in Start).
    /// </summary>
    int currentLoader, currentTip;
    /// <summary>
    /// Seconds since the loader frame last changed; after more than one second the frame moves on.
    /// </summary>
    float progress;
    /// <summary>
    /// While true, OnGUI draws the loading overlay and FixedUpdate animates it; the connection
    /// screen result or a finished reset clears it.
    /// </summary>
    bool cargador;

    /// <summary>
    /// Help page shown by showHelp, kept within 0 to 3 by the arrow buttons.
    /// </summary>
    int helpPage;
    
    
    
    
    /// <summary>
    /// Height target for a revive; Vector3.zero means no target has been found yet.
    /// </summary>
    private Vector3 toPosition = Vector3.zero;
    
    /// <summary>
    /// Platform whose floor hits doRaycast ignores; it is cleared on landing and on reset.
    /// </summary>
    GameObject avoidObjectToCollide;
    GameObject currentPlatform;
    
    /// <summary>
    /// Set when a play-count answer has arrived, or at once for guests; FixedUpdate then either
    /// resets the level, loads the next one, or shows the no-more-games scene.
    /// </summary>
    bool authorized;

    /// <summary>
    /// Play count parsed from the authorization response; at 50 or more, FixedUpdate loads the
    /// "NoMoreGames" scene instead of starting another run.
    /// </summary>
    int cant;

    bool loadNoMoreGames;


    public Texture2D backgroundNoConexion;
    public Texture2D btCloseNoConexion;
    public Texture2D btInvitedNoConexion;


    void Start () {
        // Logs to analytics a screen name built from the stored player name.
        GoogleAnalytics.instance.LogScreen(PlayerPrefs.GetString("namePlayer")+" Empezó a jugar desde un dispositivo Android");
		
		
		print("ancho alto: " + Screen.width + " "+ Screen.height );
		// The GUI scale factors are static and only computed when still 0, against a reference
		// layout of 880x560; for example, a 1760x1120 screen gives 2.0 for both.
		if(Constants.RELACION_X == 0){
           Constants.RELACION_X = Screen.width/880.0f;    
           Constants.RELACION_Y = Screen.height/560.0f;
		}
		print("desoyes alto: " + Constants.RELACION_X + " "+ Constants.RELACION_Y );
		
        System.Random r = new System.Random();
        // Chooses one tip image at random for the loading overlay; Next(n) returns a value from 0
        // to n-1.
        currentTip = r.Next(tipsTextures.Length);

        currentLoader = 0;
        // The avatar codes "1" to "4" choose the runner's skin; any other value leaves the
        // material's texture unchanged.
        if(Constants.avatar == "1")
        {
            this.gameObject.GetComponent<Renderer>().material.mainTexture = avatarNino;
        }
        else if (Constants.avatar == "2")
        {
            this.gameObject.GetComponent<Renderer>().material.mainTexture = avatarNina;
        }
        else if (Constants.avatar == "3")
        {
            this.gameObject.GetComponent<Renderer>().material.mainTexture = avatarNina2;
        }
        else if (Constants.avatar == "4")
        {
            this.gameObject.GetComponent<Renderer>().material.mainTexture = avatarNino2;
        }
        texturaMinichip2 = false;
        // Makes the inspector's level index global, since the GUI, scoring and scene loading all
        // read Constants.level.
        Constants.level = currentLevel;
        initPosition = this.gameObject.transform.position;

        animator = this.gameObject.GetComponent<SpriteAnimator>();
        bckgrnd = GameObject.Find("Background");
        bckgrnd2 = GameObject.Find("Background2");
        
        // Score and item counters are shared in Constants and would otherwise carry over from the
        // last level played.
        Constants.score.setValue(0);
        Constants.specialItems.setValue(0);
        
        showInterface = false;
        showInterfaceLose = false;
        


        //Inicializacion de las variables en la clase
        gravityVelocity = 0;
        gravityAcceleration = 0;
        gravityVelInit = 0;
        gravityTimeJump = 0;
        gravityLastRegister = 0;
        gravityInit = 0;

        // These statics outlive scene loads, so power-ups from an earlier run must be turned off
        // here.
        doubleJumpEnabled = false;
        unstoppableEnabled = false;

        pausedInterface = false;
        timeDoubleJump = 0;
        timeUnstoppable = 0;
        MAX_VELOCITY = 6;

        revive = false;
        revive2 = false;
        revive3 = false;

        
        collectables = GameObject.Find("Collectables");
        // The runner starts in the fall pose, held on frame 2, until the first landing in
        // doRaycast calls doRun.
        animator.setState(AnimationStates.FALL);//Se aplica la animacion de caida
        animator.setStep(2);
        animator.pause();//Y se detiene
        
		if (Constants.guest) {
			showingTips = true;
		}
        // Needs a scene object named "URL" with a URLLoader child; without it, loader is not set
        // and later server calls fail.
        loader = GameObject.Find("URL").GetComponentInChildren<URLLoader>();
	}
	
	void OnGUI () {
        // The tips panel draws over the whole screen; either of its two buttons closes it, and the
        // early return skips the rest of the HUD.
        UnityEngine.GUI.skin = skin;
        if(showingTips)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bckgrndUnlogued, ScaleMode.ScaleToFit);
            if(GUI.Button(new Rect(0.55f*Screen.width,0.8f*Screen.height,btnContinueUnlogued.width*Constants.RELACION_X, btnContinueUnlogued.height*Constants.RELACION_Y), btnContinueUnlogued) || GUI.Button(new Rect(0.85f*Screen.width,0.08f*Screen.height,btnCloseUnlogued.width*Constants.RELACION_X, btnCloseUnlogued.height*Constants.RELACION_Y), btnCloseUnlogued))
            {
                showingTips = false;
            }
            return;
        }


        Color old = UnityEngine.GUI.contentColor;
		
		
		// Pads a one-digit score with a leading zero: 7 becomes "07", while 12 and 105 stay as
		// they are.
		string score = ""+Constants.score.getValue();
		score = score.Length == 1? "0" +score : score; 
		UnityEngine.GUI.DrawTexture(new Rect(Screen.width*0.01f, Screen.height*0.01f, 175 * Constants.RELACION_X, 86 * Constants.RELACION_Y), scoreTexture, ScaleMode.ScaleToFit);
        
		UnityEngine.GUI.contentColor = new Color(0.72f, 0.22f, 0.26f);//189,9,47 valores que usa el font score.
		UnityEngine.GUI.skin.label.fontSize = (int)(24f * Constants.RELACION_Y);

		UnityEngine.GUI.Label(new Rect(Screen.width*0.01f + 95* Constants.RELACION_X,Screen.height*0.018f + 20* Constants.RELACION_Y,75* Constants.RELACION_X,50* Constants.RELACION_Y), score);
		UnityEngine.GUI.contentColor = old;
		
        UnityEngine.GUI.DrawTexture(new Rect(Screen.width*0.28f, Screen.height*0.01f, 222 * Constants.RELACION_X, 108 * Constants.RELACION_Y), specialItemCounterTexture, ScaleMode.ScaleToFit);
        UnityEngine.GUI.contentColor = UnityEngine.Color.white;

		UnityEngine.GUI.skin.label.fontSize = (int)(34f *  Constants.RELACION_Y);
        // Shows the count of special items followed by a slash; the level needs 5 of them to be
        // won.
        UnityEngine.GUI.Label(new Rect(Screen.width*0.28f + 135* Constants.RELACION_X, Screen.height*0.01f + 28* Constants.RELACION_Y, 50* Constants.RELACION_X, 50* Constants.RELACION_Y), Constants.specialItems.getValue() + "/");
        // With texturaTosh set, one combined icon shows only while double jump and unstoppable are
        // both running; otherwise each icon follows its own timer or flag.
        if(texturaTosh)
        {
            if(timeDoubleJump > 0 && timeUnstoppable > 0 )
            {
                GUI.DrawTexture(new Rect(Screen.width*0.62f,18,tosh.width * Constants.RELACION_X/2,tosh.height * Constants.RELACION_Y/2),tosh, ScaleMode.ScaleToFit);
            }
        }
        else
        {
            if(texturaMinichip)
            {
                if(timeDoubleJump > 0)
                {
                    GUI.DrawTexture(new Rect(Screen.width*0.7f, 18,minichip.width * Constants.RELACION_X/2,minichip.height * Constants.RELACION_Y/2),minichip, ScaleMode.ScaleToFit);
                }
            }
            if(texturaFestival)
            {
                if(timeUnstoppable > 0)
                {
                    GUI.DrawTexture(new Rect(Screen.width*0.63f,18,festVerde.width * Constants.RELACION_X/2,festVerde.height * Constants.RELACION_Y/2),festVerde, ScaleMode.ScaleToFit);
                }
            }

            if(revive3)
            {
                GUI.DrawTexture(new Rect(Screen.width*0.56f, 18,ducales.width * Constants.RELACION_X/2,ducales.height * Constants.RELACION_Y/2),ducales, ScaleMode.ScaleToFit);
            }
        }

        if(revive2)
        {
            GUI.DrawTexture(new Rect(Screen.width*0.56f, 18,ducales.width * Constants.RELACION_X/2,ducales.height * Constants.RELACION_Y/2),ducales, ScaleMode.ScaleToFit);
        }

        if(texturaMinichip2)
        {

            GUI.DrawTexture(new Rect(Screen.width*0.7f, 18,minichip.width * Constants.RELACION_X/2,minichip.height * Constants.RELACION_Y/2),minichip, ScaleMode.ScaleToFit);
        }


        float buttonPauseWidth = 55* Constants.RELACION_X;
        float buttonPauseHeight = 60* Constants.RELACION_X;

        // The pause, help and sound buttons share this size, first clamped to at least 41x45 and
        // then scaled by RELACION_Y.
        buttonPauseWidth = buttonPauseWidth < 41? 41: buttonPauseWidth;
        buttonPauseHeight = buttonPauseHeight < 45? 45: buttonPauseHeight;

        if (UnityEngine.GUI.Button(new Rect(Screen.width - 80 * Constants.RELACION_X, 20*Constants.RELACION_Y, buttonPauseWidth * Constants.RELACION_Y, buttonPauseHeight * Constants.RELACION_Y), buttonPauseTexture)) {
            pausedInterface = true;
        }
        
        if (UnityEngine.GUI.Button(new Rect(Screen.width - 130 * Constants.RELACION_X, 20*Constants.RELACION_Y, buttonPauseWidth * Constants.RELACION_Y, buttonPauseHeight * Constants.RELACION_Y), buttonHelpTexture)) {
            helpInterface = true;
        }
        // The sound toggle mutes or unmutes everything through the global AudioListener volume,
        // and the button image shows the current state.
        if(sound)
        {
            if (UnityEngine.GUI.Button(new Rect(Screen.width - 180 * Constants.RELACION_X, 20*Constants.RELACION_Y, buttonPauseWidth * Constants.RELACION_Y, buttonPauseHeight * Constants.RELACION_Y), botSound))
            {
                sound = false;
                AudioListener.volume = 0;
                
            }
        }
        else if (UnityEngine.GUI.Button(new Rect(Screen.width - 180 * Constants.RELACION_X, 20*Constants.RELACION_Y, buttonPauseWidth * Constants.RELACION_Y, buttonPauseHeight * Constants.RELACION_Y), botNoSound))
        {
            sound = true;
            AudioListener.volume = 1;
        }


        // The pause menu buttons only set flags or call resetGame(true); the actual scene change
        // or reset happens later in FixedUpdate.
        if (pausedInterface) {
            // Logged on every GUI pass while the pause menu is open.
            GoogleAnalytics.instance.LogScreen(PlayerPrefs.GetString("namePlayer")+" Esta en pausa");
            UnityEngine.GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), pauseInterfaceTexture);
            UnityEngine.GUI.contentColor = UnityEngine.Color.white;

            if (UnityEngine.GUI.Button(new Rect(Screen.width * 0.24f, Screen.height * 0.6f - 89 * Constants.RELACION_Y/2 , 105 * Constants.RELACION_Y, 89 * Constants.RELACION_Y), buttonContinueTexture)) {
                pausedInterface = false;
            }
            
            if (UnityEngine.GUI.Button(new Rect(Screen.width * 0.4f , Screen.height * 0.6f - 89 * Constants.RELACION_Y/2 , 80 * Constants.RELACION_Y, 89 * Constants.RELACION_Y), buttonInitTexture)) {
                loadLevels = true;
            }
            
            if (UnityEngine.GUI.Button(new Rect(Screen.width * 0.54f , Screen.height * 0.6f - 89 * Constants.RELACION_Y/2 , 93 * Constants.RELACION_Y, 89 * Constants.RELACION_Y), buttonAgainTexture)) {
                resetGame(true);
            }
            
            if (UnityEngine.GUI.Button(new Rect(Screen.width * 0.69f , Screen.height * 0.6f - 85 * Constants.RELACION_Y/2 , 89 * Constants.RELACION_Y, 85 * Constants.RELACION_Y), buttonExitTexture)) {
                exitGame = true;
                
            }
            
        }

        if (helpInterface) {
            // Help opens as a modal window with id 1 that covers the screen, drawn by showHelp.
            UnityEngine.GUI.ModalWindow(1, new Rect(0, 0, Screen.width, Screen.height),showHelp, "");
        }

        // The label alignment is saved here and restored after the result screens so that changing
        // the shared skin does not affect later drawing.
        UnityEngine.TextAnchor anchor = UnityEngine.GUI.skin.label.alignment;
        UnityEngine.GUI.skin.label.alignment = UnityEngine.TextAnchor.UpperLeft;
		
        int specialItem = Constants.specialItems.getValue();
		int scores = Constants.score.getValue();
        // While the revive countdown runs, only the save buttons are drawn; pressing one uses up
        // all revive flags and starts the lift in throwRayToRevive.
        if(timeToRevive > 0)
        {
            if (GUI.Button(new Rect(Screen.width*0.36f, Screen.height*0.76f, buttonSaveText.width * Constants.RELACION_Y, buttonSaveText.height * Constants.RELACION_X), buttonSaveText) || GUI.Button(new Rect(Screen.width*0.45f, Screen.height*0.6f, 0.1f*Screen.width, 0.1f*Screen.width), buttonSave))
            {
                revive = false;
                revive2 = false;
                revive3 = false;
                reviving = true;
                timeToRevive = 0;
            }
            
        }
        else if(showInterfaceLose || (showInterface && specialItem != 5))
        {
            GoogleAnalytics.instance.LogScreen(PlayerPrefs.GetString("namePlayer") + " Perdio el nivel "+Constants.level);
            if(Constants.avatar == "1")
            {
                UnityEngine.GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fallInterfaceTexture, ScaleMode.ScaleToFit);
            }
            else if (Constants.avatar == "2")
            {
                UnityEngine.GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fallInterfaceTextureGirl, ScaleMode.ScaleToFit);
            }
            else if (Constants.avatar == "3")
            {
                UnityEngine.GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fallInterfaceTextureGirl2, ScaleMode.ScaleToFit);
            }
            else if (Constants.avatar == "4")
            {
                UnityEngine.GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fallInterfaceTexture2, ScaleMode.ScaleToFit);
            }

            UnityEngine.GUI.contentColor = UnityEngine.Color.white;
            if (UnityEngine.GUI.Button(new Rect(Screen.width*0.475f,Screen.height*0.65f, 106 * Constants.RELACION_X,89 * Constants.RELACION_Y), buttonLevelsTexture)){
                loadLevels = true;
            }            
            if (UnityEngine.GUI.Button(new Rect(Screen.width*0.58f,Screen.height*0.65f, 93 * Constants.RELACION_X,89 * Constants.RELACION_Y), buttonAgainTexture)){
                resetGame(true);
            }

            // The loss screen shows the score, the item bonus of 20 per item, and the score again
            // with no bonus; for example, 40 coins and 3 items show 40, 60 and 40.
            float size = 50 * Constants.RELACION_Y;
			UnityEngine.GUI.contentColor = new UnityEngine.Color(0.24f, 0.39f, 0.03f);
			UnityEngine.GUI.Label(new Rect(Screen.width*0.5f, Screen.height*0.44f - size/2, 150 * Constants.RELACION_X, size), "" + scores);
			UnityEngine.GUI.Label(new Rect(Screen.width*0.68f, Screen.height*0.44f  - size/2, 150 * Constants.RELACION_X, size), "" + (specialItem*20));
			UnityEngine.GUI.Label(new Rect(Screen.width*0.7f, Screen.height*0.58f  - size/2, 150 * Constants.RELACION_X, size), "" + scores);
			
        }else if (showInterface) {

            GoogleAnalytics.instance.LogScreen(PlayerPrefs.GetString("namePlayer")+" Completo el nivel "+Constants.level);
            if (Constants.avatar == "1")
            {
                UnityEngine.GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), endGameInterfaceTexture, ScaleMode.ScaleToFit);
            }
            else if (Constants.avatar == "2")
            {
                UnityEngine.GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), endGameInterfaceTextureGirl, ScaleMode.ScaleToFit);
            }
            else if (Constants.avatar == "3")
            {
                UnityEngine.GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), endGameInterfaceTextureGirl2, ScaleMode.ScaleToFit);
            }
            else if (Constants.avatar == "4")
            {
                UnityEngine.GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), endGameInterfaceTexture2, ScaleMode.ScaleToFit);
            }



			// The win screen offers the level list, a retry, or continue to the next level.
			float h = 89 * Constants.RELACION_Y;
            if (UnityEngine.GUI.Button(new Rect(Screen.width*0.45f,Screen.height*0.65f, 106 * Constants.RELACION_X,h), buttonLevelsTexture)){
                loadLevels = true;
            }

            
            if (UnityEngine.GUI.Button(new Rect(Screen.width*0.555f,Screen.height*0.65f, 93 * Constants.RELACION_X,h), buttonAgainTexture)){
                resetGame(true);
            }

            
            if (UnityEngine.GUI.Button(new Rect(Screen.width*0.65f,Screen.height*0.65f, 105 * Constants.RELACION_X,h), buttonContinueTexture)){
                pausedInterface = false;

                // Continue goes to the next level only if it is unlocked, allowed, and the index
                // is below 4; for example, level 0 with levelsUnlocked 2 and levelsAllowed 5
                // passes, and otherwise the level list is loaded.
                if(Constants.level < (Constants.levelsUnlocked-1) && Constants.level < Constants.levelsAllowed-1 && Constants.level < 4)
                {
                    // Asks for authorization and sets loadAnotherLevel, so FixedUpdate loads the
                    // next scene instead of resetting this one.
                    getAuthorization();
                    loadAnotherLevel = true;
                    cargador = true;
                }
                else
                {
                    loadLevels = true;
                }
            }

			// The win total adds the item bonus; for example, score 40 with 5 items shows 40, 100
			// and 140.
			float size = 50 * Constants.RELACION_Y;
			UnityEngine.GUI.contentColor = new UnityEngine.Color(0.24f, 0.39f, 0.03f);
			UnityEngine.GUI.Label(new Rect(Screen.width*0.5f, Screen.height*0.44f - size/2, 150 * Constants.RELACION_X, size), "" + scores);
			UnityEngine.GUI.Label(new Rect(Screen.width*0.68f, Screen.height*0.44f  - size/2, 150 * Constants.RELACION_X, size), "" + (specialItem*20));
			UnityEngine.GUI.Label(new Rect(Screen.width*0.7f, Screen.height*0.58f - size/2, 150 * Constants.RELACION_X, size), "" + (scores + specialItem*20));
			

        }

        UnityEngine.GUI.contentColor = old;
        UnityEngine.GUI.skin.label.alignment = anchor;

       

        // The loading overlay covers the screen as a modal window with the same id 1 as help, so
        // the two are not meant to be open together.
        if(cargador)
        {
            UnityEngine.GUI.ModalWindow(1, new Rect(0, 0, Screen.width, Screen.height), showProgressBar, "");
           
        }

        // Conexion

        switch (Constants.showScreenComunication(backgroundNoConexion, btCloseNoConexion, btInvitedNoConexion, skin))
        {
        case 0:
            cargador = false;
            break;
        case 1:
            cargador = false;
            authorized = true;
            break;
        }
        
    }
    /// <summary>
    /// Draws the chosen tip image full screen, with the current loader frame in a box placed on the
    /// 880x560 reference layout.
    /// </summary>
    void showProgressBar(int windowId)
    {
        
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tipsTextures[currentTip]);
        GUI.DrawTexture(new Rect(278 * Constants.RELACION_X, 442 * Constants.RELACION_Y, 405 * Constants.RELACION_X, 128 * Constants.RELACION_Y), loaderTextures[currentLoader]);
        
    }
    

    /// <summary>
    /// Draws one of four help images by helpPage; the arrows only appear when there is a page to
    /// move to, so helpPage stays within 0 to 3.
    /// </summary>
    void showHelp(int windowId)
    {
        UnityEngine.GUI.skin = skin;
        switch(helpPage)
        {

            case 0: UnityEngine.GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), helpPage0, ScaleMode.ScaleToFit); break;
            case 1: UnityEngine.GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), helpPage1, ScaleMode.ScaleToFit); break;
            case 2: UnityEngine.GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), helpPage2, ScaleMode.ScaleToFit); break;
            case 3: UnityEngine.GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), helpPage3, ScaleMode.ScaleToFit); break;
        }

        if (GUI.Button(new Rect(0.9f*Screen.width ,0.01f*Screen.height, buttonCloseHelpTexture.width * Constants.RELACION_X, buttonCloseHelpTexture.height * Constants.RELACION_Y), buttonCloseHelpTexture))
        {
            helpInterface = false;
        }

        if(helpPage > 0 && GUI.Button(new Rect(0.93f*Screen.width ,0.7f*Screen.height, buttonArrowUp.width * Constants.RELACION_X, buttonArrowUp.height * Constants.RELACION_Y), buttonArrowUp))
        {
            helpPage--;

        }

        if(helpPage < 3 && GUI.Button(new Rect(0.93f*Screen.width ,0.88f*Screen.height, buttonArrowDown.width * Constants.RELACION_X, buttonArrowDown.height * Constants.RELACION_Y), buttonArrowDown))
        {
            helpPage++;

        }

    }

    /// <summary>
    /// With auth true, this only shows the loader and asks for authorization; FixedUpdate then
    /// calls resetGame(false) once authorized is set and fewer than 50 plays have been counted.
    /// </summary>
    private void resetGame(bool auth= false)
    {
        if(auth)
        {

            cargador = true;
            getAuthorization();
            
        }
        else 
        {

            
            // Full in-place restart: position, counters, physics, power-ups, flags and the
            // authorization gate all go back to their start values so that the next run starts
            // clean.
            this.gameObject.transform.position = initPosition;
            Constants.score.setValue(0);
            Constants.specialItems.setValue(0);
            showInterface = false;
            showInterfaceLose = false;
            gravityVelocity = 0;
            gravityAcceleration = 0;
            gravityVelInit = 0;
            gravityTimeJump = 0;
            gravityLastRegister = 0;
            gravityInit = 0;
            doubleJumpEnabled = false;
            unstoppableEnabled = false;
            pausedInterface = false;
            timeDoubleJump = 0;
            timeUnstoppable = 0;
            MAX_VELOCITY = 6;
            currentPlatform = null;
            avoidObjectToCollide = null;
            lastPlatformName = "";
            cargador = false;
            revive = false;
            revive2 = false;
            revive3 = false;
            texturaMinichip2 = false;
            authorized = false;
            cant = 0;
            // Restores the runner's scale, which other scripts may change during play.
            this.gameObject.transform.localScale = new Vector3(2.2f,2.2f,2.2f);


            // Stops coroutines on every script of the power-up object so that timed effects from
            // the last run cannot fire after the reset.
            MonoBehaviour[] scripts = this.itemPoder.GetComponents<MonoBehaviour>();
            foreach (MonoBehaviour s in scripts)
            {
                Debug.Log("entraaaaaaaaaaaa");
                s.StopAllCoroutines();
            }

            // Collectables are destroyed and instantiated again from the prefab so that picked-up
            // items come back.
            Destroy(collectables);

            

            state = AnimationStates.RUN;
            
            animator.setState(AnimationStates.FALL);//Se aplica la animacion de caida
            animator.setStep(2);
            animator.pause();//Y se detiene
            correr.SetActive(false);
            saltar.SetActive(false);
            this.itemReto.SetActive(false);
            this.itemPoder.SetActive(false);
            collectables = Instantiate (CollectablesInstance) as GameObject;
            cargador = false;

            

        }
    }

    /* 
     * Metodo pertinente a la logica del nivel, esta dependiendo de los cambios de velocidad en los updates (frames),
       Depsues de este metodo se ejecuta el update()
     */
    void FixedUpdate () {

        // Revive handling comes first and returns at once, so during the lift and the countdown no
        // input, movement or scene requests are processed.
        if(reviving)
        {
            throwRayToRevive();
            return;
        }
        if(timeToRevive > 0)
        {
            // In FixedUpdate, Unity's Time.deltaTime gives the fixed step, so the 4-second
            // countdown is in real seconds.
            timeToRevive -= Time.deltaTime;
            if(timeToRevive <= 0)
            {
                showInterfaceLose = true;
                updateScore();
            }
            return;
        }


        // Advances the loader animation one frame each second, wrapping with the modulo; for
        // example, with 4 frames it goes 0, 1, 2, 3, 0.
        if(cargador)
        {

            progress+=Time.deltaTime;
            if( progress >1)
            {
                currentLoader = (currentLoader+1)%loaderTextures.Length;
                progress = 0;
            }
        }

        // authorized without loadAnotherLevel comes from a retry, so the level restarts in place
        // unless 50 plays have been reached.
        if(authorized && !loadAnotherLevel)
        {
            if(cant < 50)
            {
                resetGame(false);
            }
            else
            {
                loadNoMoreGames = true;
            }
        }

        // The no-more-games state has priority and stops the tick every time, even before the
        // scene is ready.
        if(loadNoMoreGames)
        {
            
            if(Application.CanStreamedLevelBeLoaded("NoMoreGames"))
            {
                Application.LoadLevel("NoMoreGames");
            }
            return;
        }
        if(loadLevels && Application.CanStreamedLevelBeLoaded("Levels"))
        {
            loadLevels = false;
            Application.LoadLevel("Levels");
        }

        // Scene names are one-based while Constants.level is zero-based, so level 0 continues to
        // "Main2".
        if(loadAnotherLevel){
            if(authorized  && cant < 50)
            {
                if(Application.CanStreamedLevelBeLoaded("Main"+(Constants.level+2)))
                    {

                    loadAnotherLevel = false;
                    Application.LoadLevel("Main" +(Constants.level+2));
                    
                }
            }
            else if (authorized )
            {
                loadNoMoreGames = true;
            }

        }

        if(exitGame && Application.CanStreamedLevelBeLoaded("Menu"))
        {
            exitGame = false;
            Application.LoadLevel("Menu");
        }

        // Every gameplay step below is skipped while any overlay is shown, which freezes the
        // runner in place.
        if (showInterface || pausedInterface || showInterfaceLose || helpInterface || showingTips) {
            return;
        }


        

        // When unstoppable ends, its effect object is hidden and the speed cap goes back to 6.
        if (timeUnstoppable > 0) {
            timeUnstoppable -= Time.deltaTime;
            if (timeUnstoppable <= 0) {
                unstoppableEnabled = false;
                correr.SetActive(false);
                MAX_VELOCITY = 6;
            }
        }

        // Any of space, the left mouse button or a touch counts as the jump input.
        bool jump = Input.GetKey(KeyCode.Space) || Input.GetMouseButton(0) || Input.touchCount > 0;

        // Holding jump while rising adds gravityDeltaVelocity to the jump's initial speed, and the
        // added amount shrinks by 0.005 each tick: 0.3, 0.295, and so on, capped at 10. Letting go
        // sets the boost to 0 for good.
        if (jump && lastJump) {
            if (gravityVelocity > 0) {
                gravityVelInit += gravityDeltaVelocity;
                gravityDeltaVelocity -= 0.005f;
                if (gravityVelInit > 10) {
                    gravityVelInit = 10;
                }
            }
        } else {
            gravityDeltaVelocity = 0f;
        }

        // Edge detection: jump stays true only on the tick when the input changes from up to down,
        // so holding the button does not jump again after landing.
        bool previousJump = lastJump;
        lastJump = jump;
        jump = jump && !previousJump;

        switch (state) {
            case AnimationStates.JUMP2RUN://Salto a la carrera de animaciones 

                // JUMP2RUN lasts one tick and then becomes normal running.
                state = AnimationStates.RUN;//La animacion estara en carrera inmediatamente, mientras se ejecuta la animacion del salto
                animator.setState(AnimationStates.RUN);//Establecemos el estado de la animacion a carrera
                break;
            case AnimationStates.JUMP2BREAK:
                processJumping();//Procesa la animacion del salto, cuando este haya sido marcado
                // During a crash hop, a new press after the first bounce starts a normal jump.
                if(jump && firstCondition)//Variable establecida para el salto del lado de la plataforma
                {

                    stopped = 1;
                    doJump();
                }
                break;
            case AnimationStates.RUN:
                if (jump) {
                    doJump();
                }
                break;
            case AnimationStates.FALL://El salto donde se pierde altura, ante buscar el suelo.
                processJumping();
                break;
            case AnimationStates.JUMP:
                processJumping();
                // The second jump is only possible once per airtime: flagJump blocks a third, and
                // doRaycast and doRun clear it on landing.
                if (!flagJump && jump && doubleJumpEnabled) {// Si existe el doble salto y no se hecho enn este momentom se habilita el doble salto.
                    flagJump = true;
                    animator.setStep(0);
                    saltar.gameObject.SetActive(true);
                    // A dobleJump component is added to the runner and its static jump flag is set
                    // before doJump restarts the trajectory from the current height.
                    this.gameObject.AddComponent(typeof(dobleJump));
                    dobleJump.jump = true;
                    doJump();
                }
                break;
        }

        doRaycast();//Metodo Raycast para considerar la logica de los choques de los diferentes GameObjects, de acorde con sus TAGS
        
        updateCameraPosition();//Mueve el personaje y el fondo de acorde a la distancia recorrida, haciendo que parezca corriendo
        // Passing the level's length plus 2 ends the level; with at least 5 special items it is
        // won and unlocks the next index, otherwise it is lost.
        if (this.gameObject.transform.position.x > Constants.levelSizes[Constants.level] + 2) {
            print("Juego finalizado");
            if (Constants.specialItems.getValue() >= 5)
            {
                showInterface = true;
                updateScore();
                // Unlock only moves forward; for example, finishing level 1 with levelsUnlocked 2
                // sets it to 3, while levelsUnlocked 5 is left as it is.
                if(Constants.levelsUnlocked <= (Constants.level+1))
                {
                    Constants.levelsUnlocked = Constants.level+2;
                }
                AudioManager.playSound(AudioManager.CIERRE_NIVEL);  
            }
            else
            {
                showInterfaceLose = true;
                updateScore();
                AudioManager.playSound(AudioManager.CAER);
            }
        }
        // Below y -10 the runner has fallen out; with a revive available, a 4-second save window
        // opens instead of the loss screen.
        if (this.gameObject.transform.position.y < -10) {//Es como un piso donde si cae debajo de este requerimiento, cae afuera de la plataforma, se termina el nivel

            print("Cayendo revive " + Constants.guest);
            if(revive)
            {
                timeToRevive = 4;
            }
            else
            {
                showInterfaceLose = true;
                updateScore();
            }
            AudioManager.playSound(AudioManager.CAER);
        }
    }

    //Mov.
    void updateCameraPosition() {

        // Between x -22 and 15 units before the level's end, the camera follows at offset (7, 2,
        // -10) and the backgrounds scroll; below y -4 the camera's height stays at -2, so a fall
        // drops out of view.
        if (this.gameObject.transform.position.x < Constants.levelSizes[Constants.level] - 15 && this.gameObject.transform.position.x > -22) {
            //Mueve el fondo
            scrollOverBackground(true);

            if (this.gameObject.transform.position.y > -4) {
                Camera.main.transform.position = this.gameObject.transform.position + new Vector3(7, 2, -10);
            } else {
                Camera.main.transform.position = new Vector3(this.gameObject.transform.position.x + 7, -2, this.gameObject.transform.position.z - 10);
            }
            return;
        }
        // Left of -15 the camera x stays at -15, since player x plus (-x - 15) is -15; near the
        // level end the camera keeps its x and z and only follows height.
        if (this.gameObject.transform.position.x < -15) {
            Camera.main.transform.position = this.gameObject.transform.position + new Vector3(-this.gameObject.transform.position.x - 15, 2, -10);
        } else {
            //Se mantiene a la izquierda
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, this.gameObject.transform.position.y + 2, Camera.main.transform.position.z);
        }
        // This path still moves the runner through scrollOverBackground but keeps the near
        // background's offset as it was.
        scrollOverBackground(false);
    }

    void throwRayToRevive()
    {
        // The first call looks for ground: for each whole unit ahead up to the level end plus 2,
        // it casts 22 units down from y 25, so only surfaces between y 25 and 3 are found.
        if(toPosition == Vector3.zero)
        {
            Vector3 dir = Vector3.up;//Ray hacia arriba
            RaycastHit[] platforms;
            for(int a = 1; this.gameObject.transform.position.x + a <= Constants.levelSizes[Constants.level] + 2; a++)//a es el factor de correccion para el rayo, ya que si se llega a hacer un hueco el personaje tendria que pasar encima de este
            {
                platforms = Physics.RaycastAll(new Vector3(this.gameObject.transform.position.x +a,25,this.gameObject.transform.position.z), -dir, 22 );//Otro Ray hacia arriba para los gameObjects del tipo Floor
                if(platforms.Length > 0)
                {
                    // The target keeps the current x and uses the found surface's height plus 1,
                    // so the runner rises in place rather than moving to the column where ground
                    // was found.
                    toPosition = new Vector3(this.gameObject.transform.position.x, platforms[0].point.y+1, this.gameObject.transform.position.z);
                    break;
                }
            }
            // Without ground ahead, reviving ends with no target, and the next FixedUpdate finds
            // timeToRevive still set and goes on counting down to the loss screen.
            if(toPosition == Vector3.zero)
            {
                reviving = false;//Sin plataforma hasta el final del nivel: se pierde como en una caida sin revivir
            }
        }
        else
        {
            // Rises 0.45 world units per tick and then stops once within one step of the target;
            // for example, from -10 to a target of 2 takes about 27 ticks. doFall then lets
            // physics bring it down onto the platform.
            float s = 0.45f;
            if(this.gameObject.transform.position.y + s > toPosition.y)
            {
                reviving = false;
                timeToRevive = 0;
                toPosition = Vector3.zero;
                doFall();
            }
            else
            {
                this.gameObject.transform.Translate(new Vector3(0,s,0),Space.World);
                Vector3 position = this.gameObject.transform.position;
                // x is pinned to the target each tick because updateCameraPosition below also
                // moves the runner forward.
                this.gameObject.transform.position = new Vector3(toPosition.x, position.y, position.z);
                updateCameraPosition();
            }
        }
        
    }

    //Mov fondo.
    void scrollOverBackground(bool doBckgrndScroll) {
        Vector2 offset = bckgrnd.GetComponent<Renderer>().material.mainTextureOffset;


        // Speed eases toward the cap by 0.1 per call, with a 0.1 dead band above the cap so it
        // does not keep going up and down around it.
        if (velocity < MAX_VELOCITY) {
            velocity += 0.1f;
        } else if (velocity > MAX_VELOCITY + 0.1f) {
            velocity -= 0.1f;
        }

        // Moving forward also scrolls the near background 0.001 per call; while in the air in JUMP
        // state the horizontal speed is 4/5 of the normal speed.
        if (stopped == 0) {
            offset.x += 0.001f;
            if (state == AnimationStates.JUMP) {
                this.gameObject.transform.Translate(new Vector3(((velocity * 4 / 5) * Time.deltaTime), 0f, 0f));
            } else {
                this.gameObject.transform.Translate(new Vector3((velocity * Time.deltaTime), 0f, 0f));
            }

        } else if (stopped < 0) {
            this.gameObject.transform.Translate(new Vector3((-velocity * Time.deltaTime), 0f, 0f));
        }

        if (doBckgrndScroll) {
            bckgrnd.GetComponent<Renderer>().material.mainTextureOffset = offset;
        } else {
            offset.x = bckgrnd.GetComponent<Renderer>().material.mainTextureOffset.x;
            bckgrnd.GetComponent<Renderer>().material.mainTextureOffset = offset;
        }



        // The far background scrolls only a fifth as fast as the near one, 0.0002 per call, which
        // gives depth.
        offset = bckgrnd2.GetComponent<Renderer>().material.mainTextureOffset;
        if (stopped == 0 && doBckgrndScroll) {
            offset.x += 0.0002f;
        }
        bckgrnd2.GetComponent<Renderer>().material.mainTextureOffset = offset;

    }


	// Actualiza el score y la cantidad de especials items
	
    
	void updateScore () {
        //Update best score reached
        MonoBehaviour.print("Paso por 0");
        // A won level counts coins plus a bonus of 100, equal to 5 items at 20 each, and stores it
        // only if it beats the level's best; for example, 37 coins with a best of 120 gives 137,
        // which is stored.
        if(Constants.loggedIn)
        {

            if (Constants.specialItems.getValue() >= 5) {
                if (Constants.scoreMaxLevels[Constants.level] < (Constants.score.getValue() + (100))) {
                    Constants.scoreMaxLevels[Constants.level] = (Constants.score.getValue() + (100));
                    Constants.itemsLevels[Constants.level] = Constants.specialItems.getValue();
                    Constants.moneyLevels[Constants.level] = Constants.score.getValue();
                    
                    
                }
            } else {
                // Without enough items, the raw coin score replaces the best only if it is higher,
                // and the item count is kept with it.
                if (Constants.scoreMaxLevels[Constants.level] < Constants.score.getValue()) {
                    Constants.itemsLevels[Constants.level] = Constants.specialItems.getValue();
                    Constants.scoreMaxLevels[Constants.level] = Constants.score.getValue();
                }
            }

        }
        else
        {
            // The not-logged-in path gives the bonus only for exactly 5 items, while the logged-in
            // path takes 5 or more.
            if (Constants.specialItems.getValue() == 5) {
                if (Constants.scoreMaxLevels[Constants.level] < (Constants.score.getValue() + (100))) {
                    Constants.scoreMaxLevels[Constants.level] = (Constants.score.getValue() + (100));
                    Constants.itemsLevels[Constants.level] = Constants.specialItems.getValue();
                    Constants.moneyLevels[Constants.level] = Constants.score.getValue();                    
                }
            }
            else 
            {
                if (Constants.scoreMaxLevels[Constants.level] < Constants.score.getValue()) {
                    Constants.itemsLevels[Constants.level] = Constants.specialItems.getValue();
                    Constants.scoreMaxLevels[Constants.level] = Constants.score.getValue();
                }
            }
        }
        // Non-guests send the level result; the level number sent is one-based, and "puntos" is
        // the stored best, not this run's score.
        if(!Constants.guest)
        {
            
                MonoBehaviour.print("Paso por 1: " + Constants.level);
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("idUsuario", Constants.idUser);
                dic.Add("nivel", "" + (Constants.level + 1));
                dic.Add("key", "YOUR_API_KEY");
                dic.Add("puntos", "" + Constants.scoreMaxLevels[Constants.level]);
                dic.Add("monedas", "" + Constants.score.getValue());
                dic.Add("items", "" + Constants.specialItems.getValue());
                dic.Add("format", "JSON");


                Debug.Log("idUsuario:" + Constants.idUser + "nivel:" + (Constants.level + 1) +
                    "puntos:" + Constants.scoreMaxLevels[Constants.level] + "monedas:" + Constants.score.getValue()
                    + "items:" + Constants.specialItems.getValue() + "format:JSON");
                // The response runs callbackNivel, which then makes the second request.
                loader.POST("http://www.game-portal.example/api/usuario/guardarNivel", dic, this, "callbackNivel");

                MonoBehaviour.print("Paso por 2");
        }
       
    }

    /// <summary>
    /// Second step of saving: sends this run's coins and the level's best for this user and game,
    /// then callback logs the result.
    /// </summary>
    public void callbackNivel(string resp)
    {
        MonoBehaviour.print("Respuesta a la guardarNivel del mensaje " + resp);
        Dictionary<string, string> dicCoin = new Dictionary<string, string>();
        dicCoin.Add("id", Constants.idUser);
        dicCoin.Add("idJuego", Constants.idGame);
        dicCoin.Add("monedas", "" + Constants.score.getValue());
        dicCoin.Add("puntos", "" + Constants.scoreMaxLevels[Constants.level]);
        dicCoin.Add("key", "YOUR_API_KEY");
        dicCoin.Add("format", "JSON");
        
        loader.POST("http://www.game-portal.example/api/usuario/agregarPuntaje",dicCoin, this, "callback");
        
    }

    /// <summary>
    /// Last step of the save chain; it only logs the response and an analytics event.
    /// </summary>
    public void callback(string responseScore)
    {

        MonoBehaviour.print("Respuesta a la agregarPuntaje del mensaje " + responseScore);
        
        GoogleAnalytics.instance.LogScreen(PlayerPrefs.GetString("namePlayer") + " Subio sus monedas");
    }

    //Mov
    void processJumping() {
        // The height comes from y = y0 + v0*t - 0.5*g*t^2, and the move is that height minus the
        // last recorded one. For example, with v0 = 6, g = 16.8 and t = 0.02, the first step is
        // 0.12 - 0.00336 = 0.11664, and the top is reached at t = 6/16.8, about 0.36 s, about 1.07
        // units up.
        gravityTimeJump += Time.deltaTime;
        gravityVelocity = gravityInit + gravityVelInit * gravityTimeJump - 0.5f * gravityAcceleration * (gravityTimeJump * gravityTimeJump);
        gravityVelocity = gravityVelocity - gravityLastRegister;
        
        // The vertical step is applied along the local z axis, the same axis the platform snapping
        // in doRaycast uses.
        this.gameObject.transform.Translate(new Vector3(0, 0, gravityVelocity));

        // Recording the actual height after the move turns the next tick's difference into a
        // per-tick step, not a total.
        gravityLastRegister = this.gameObject.transform.position.y;


        // While falling in JUMP state, frame 3 shows a slow descent of less than 0.04 per tick,
        // and frame 4 a faster one.
        if (gravityVelocity < 0 && state == AnimationStates.JUMP) {
            if (gravityVelocity > -0.04f) {
                animator.setStep(3);
            } else {
                animator.setStep(4);

            }
        }

    }

    //Logica de los choques de raycast entre personaje(Desoyo) y tipos de plataformas
    void doRaycast() {

        // Casts 1.5 units down from one unit above the runner, so a hit distance of exactly 1
        // means the surface is level with the runner's position.
        Vector3 dir = Vector3.up;
        Vector3 off = new Vector3(0, -0.9f, 0);

        Debug.DrawRay(this.gameObject.transform.position + Vector3.up, -dir, Color.green);//Rayo hacia arriba, para todos los gameObjects del tipo Floor
        Debug.DrawRay(this.gameObject.transform.position - off, new Vector3(2, 0, 0), Color.red);//Rayo hacia los lados para el tipo Animal/Obstacle

        RaycastHit hit;
        RaycastHit[] platforms = Physics.RaycastAll(this.gameObject.transform.position + Vector3.up, -dir, 1.5f);

        if (platforms.Length > 0) {

            hit = getBestPlatform(platforms, lastPlatformName);
            

            // Floor, Animal and Obstacle tags all count as ground from above; avoidObjectToCollide
            // makes one platform count as empty.
            if (avoidObjectToCollide == null || hit.collider.gameObject.name != avoidObjectToCollide.name) {
                if (hit.collider.gameObject.tag == "Floor" || hit.collider.gameObject.tag == "Animal" || hit.collider.gameObject.tag == "Obstacle") {
                    BreakablePlatform platform = hit.collider.gameObject.GetComponent<BreakablePlatform>();
                    if (platform != null) {
                        // Any breakable platform under the runner is told it is being stood on, on
                        // every tick the ray hits it, whatever the state.
                        platform.down();//Metodo para corregir
                    }
                    switch (state) {
                        case AnimationStates.JUMP2BREAK:
                            // A crash hop only lands while moving down and touching the surface;
                            // the first landing zeroes the vertical step and the second one
                            // resumes running at minimum speed.
                            if (hit.distance < 1 && gravityVelocity < 0) {
                                lastPlatformName = hit.collider.name;
                                // Moves by 1 minus the distance so that the runner sits on the
                                // surface; for example, a distance of 0.8 lifts it 0.2.
                                this.gameObject.transform.Translate(0, 0, -hit.distance + 1);// Solo aplica para cuando colisiona y viene bajando
                                if(firstCondition)
                                {
                                    resetVelocity();
                                    doRun();
                                }
                                else
                                {
                                    firstCondition = true;
                                    flagJump = false;
                                    gravityVelocity = 0;
                                }
                                
                            }
                            break;
                        case AnimationStates.JUMP:
                        case AnimationStates.FALL:
                            if (hit.distance < 1 && gravityVelocity < 0) {
                                lastPlatformName = hit.collider.name;
                                this.gameObject.transform.Translate(0, 0, -hit.distance + 1);
                                // Landing on an animal bounces at once with a new jump; lastJump
                                // is set so that a held button counts as held, not as a new press.
                                if (hit.collider.gameObject.tag == "Animal") {
                                    lastJump = true;
                                    doJump();
                                    
                                    
                                    
                                    
                                    // A collider name containing "P" chooses the MuerteCerdo
                                    // effect and sound; any other animal uses the MuertePajaro
                                    // ones. Each effect is removed after 0.58 s.
                                    if (hit.collider.gameObject.name.IndexOf("P") != -1) {

                                        AudioManager.playSound(AudioManager.PISA_CERDO);

                                        GameObject death = Instantiate(MuerteCerdo, hit.collider.gameObject.transform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 180)) as GameObject;

                                        Destroy(death, 0.58f);
                                    } else {

                                        AudioManager.playSound(AudioManager.PISA_AVE);

                                        GameObject death = Instantiate(MuertePajaro, hit.collider.gameObject.transform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 180)) as GameObject;

                                        
                                        Destroy(death, 0.58f);
                                    }
                                    Destroy(hit.collider.gameObject);
                                    

                                } else {
                                    doRun();
                                }
                                // Landing clears the platform memory so that getBestPlatform
                                // chooses afresh from the next tick.
                                currentPlatform = null;
                                avoidObjectToCollide = null;
                                lastPlatformName = "";
                            }
                            break;
                        case AnimationStates.RUN://Mientras corre, el personaje se ajusta a la altura de la plataforma
                            // While running, every tick snaps the runner to the ground height, so
                            // slopes and steps of up to about half a unit are followed.
                            this.gameObject.transform.Translate(0, 0, -hit.distance + 1);
                            break;
                    }

                }

            }
        } else {
            // With nothing below, only a running runner starts to fall; jump and crash states are
            // already on a trajectory.
            switch (state) {
                case AnimationStates.RUN://Si no hay ninguna plataforma debajo, este entra en el metodo doFall()
                    doFall();
                    break;
            }
        }

        //Segundo Raycast, solo para los GameObjects con Tag Animal y Obstacle
        platforms = Physics.RaycastAll(this.gameObject.transform.position - off, new Vector3(1.1f, 0, 0), 1.1f);
        // The side ray starts 0.9 above the runner and reaches 1.1 units forward, but only hits
        // closer than 0.7 count as a collision.
        if (platforms.Length > 0) {//Si existe choque
            hit = platforms[0];
            if (hit.collider.gameObject.tag == "Animal" || hit.collider.gameObject.tag == "Obstacle") {
                if (hit.distance < 0.7f) {//Condicion de distancia existente entre el personaje y el objeto colisionado
                    // With unstoppable active, obstacles break and animals are destroyed, with no
                    // speed or score penalty.
                    if (unstoppableEnabled) {

                        if (hit.collider.gameObject.tag == "Obstacle") {
                            hit.collider.gameObject.GetComponent<BreakableObstacle>().breakObject(ObstacleBreakable); //Choque a la derecha del personaje con este tipo de Obstacle
                        } else {
                            if (hit.collider.gameObject.name.IndexOf("P") != -1) {

                                AudioManager.playSound(AudioManager.PISA_CERDO);

                                GameObject death = Instantiate(MuerteCerdo, hit.collider.gameObject.transform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 180)) as GameObject;

                                Destroy(death, 0.58f);
                            } else {

                                AudioManager.playSound(AudioManager.PISA_AVE);

                                GameObject death = Instantiate(MuertePajaro, hit.collider.gameObject.transform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 180)) as GameObject;
                                
                                Destroy(death, 0.58f);
                            }
                            Destroy(hit.collider.gameObject);
                        }
                    } else {

                        if (hit.collider.gameObject.tag == "Animal") {
                            if (currentPlatform != null) {
                                if (Constants.isEqual(currentPlatform.transform.rotation.x, MIN_VELOCITY, 0.005f)) {//El choque hace moverse a la izquierda del personaje (MIN_VELOCITY = 0.2) cuando se cae el animal en la plataforma
                                    if (Constants.isEqual(currentPlatform.transform.rotation.y, 1, 0.03f)) {
                                        avoidObjectToCollide = currentPlatform;//Obviar a las plataformas del tipo BreakablePlatform
                                    }
                                }
                            }


                            

                            if (hit.collider.gameObject.name.IndexOf("P") != -1) {

                                AudioManager.playSound(AudioManager.TROPIEZA_CERDO);

                            } else {

                                AudioManager.playSound(AudioManager.TROPIEZA_AVE);
                            }

                            // A stumble into an animal costs 10 coins, with the score kept at 0 or
                            // more; for example, 6 coins become 0, not -4.
                            hit.collider.gameObject.GetComponent<AnimalScript>().addListener();//Muevete a la derecha, choque de colision tipo Animal

                            Constants.score.add(-10);// Coign perdida cuando choca cone ste tipo de obstaculo
                            if (Constants.score.getValue() < 0) {
                                Constants.score.setValue(0);
                            }

                        } else {
                            // Obstacles only cost coins on levels 3 and 4; on the other levels
                            // they only play the sound and crash.
                            if (currentLevel == 3 || currentLevel == 4) {
                                Constants.score.add(-10);// Coign perdida cuando choca cone ste tipo de obstaculo
                                if (Constants.score.getValue() < 0) {
                                    Constants.score.setValue(0);
                                }
                            }
                            AudioManager.playSound(AudioManager.TROPIEZA_MURO); //Ruido de choque de Obstaculo
                        }


                        // Every side hit while not unstoppable goes through the crash hop, even on
                        // levels where no coins are lost.
                        collideWithObstacle();//Metodo de colision con Obstaculo(tipo Animal y comun), es el se replica en cada eventualidad de choque
                    }
                }
            }
        }
    }
		
    /// <summary>
    /// Prefers the last platform again if it is still hit and its surface faces up (normal within
    /// 60 degrees of up); otherwise it takes the nearest hit and remembers its name. The caller
    /// must pass a non-empty array, because index 0 is used if no distance is below 300.
    /// </summary>
    RaycastHit getBestPlatform(RaycastHit[] platforms, string actual) {
        for (int a = 0; a < platforms.Length; a++) {
            if (platforms[a].collider.name == actual && Vector3.Dot(platforms[a].normal, Vector3.up) > 0.5f) {
                return platforms[a];
            }
        }
        float dis = 300;
        int point = 0;
        for (int a = 0; a < platforms.Length; a++) {
            if (platforms[a].distance < dis) {
                dis = platforms[a].distance;
                point = a;
            }
        }
        lastPlatformName = platforms[point].collider.name;
        return platforms[point];
    }
	
	
	//Reduce la velocidad al minimo, despues de un choque
	public void resetVelocity(){
		// Used after a crash ends, so that the runner speeds up again from 0.2.
		velocity = MIN_VELOCITY;
	}

    //Mov
    void doJumpFrame(int frame) {
        // Jump animation frame hook: frame 14 holds the pose so that it stays until landing; frame
        // 16 does nothing.
        switch(frame)
        {
            case 16: break;
            case 14: if (!animator.isPaused()) {
                    animator.pause();
                }
                break;
        }
    }

    //Mov
    void doJump() {
        // A jump takes its initial vertical speed from the current run speed, so a faster runner
        // jumps higher; at the default 6 the top is about 1.07 units up.
        gravityDeltaVelocity = gravityInitDeltaVelocity;
        state = AnimationStates.JUMP;
        stopped = 0;
        gravityVelocity = 1;
        gravityVelInit = velocity;
        gravityAcceleration = GRAVITY;
        gravityTimeJump = 0;
        gravityInit = this.gameObject.transform.position.y;
        gravityLastRegister = this.gameObject.transform.position.y;
        // Listens to the jump animation so that doJumpFrame can hold the airborne pose on frame
        // 14.
        animator.setStateListener(state, new ListenerJump2Fall(this));
        AudioManager.playSound(AudioManager.SALTO);

        // Spawns the smoke effect just above the feet and 2 units toward the camera so that it
        // draws in front.
        Instantiate(smokeJump, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.2f, this.gameObject.transform.position.z - 2), new Quaternion(0, 0, 0, 1));

    }

    //Mov
    void doFall() {
        // A fall is a jump with a very small upward start of 0.1, so the runner drops from the
        // current height almost at once.
        flagJump = false;
        stopped = 0;
        state = AnimationStates.FALL;
        gravityVelocity = 1;
        gravityVelInit = 0.1f;
        gravityAcceleration = GRAVITY;
        gravityTimeJump = 0;
        gravityInit = this.gameObject.transform.position.y;
        gravityLastRegister = this.gameObject.transform.position.y;
        animator.setState(AnimationStates.FALL);
        animator.setStep(2);
        animator.pause();
    }

    //Mov
    void doRun() {
        // Running ends any horizontal push-back and clears the double-jump lock.
        state = AnimationStates.RUN;
        stopped = 0;
        flagJump = false;
        animator.resume();
        animator.setState(state);
    }

    //Si choque con el animal
    public void collideWithObstacle() {
        // A crash pushes the runner backward, spawns sparks for 0.55 s, and starts a small hop
        // with upward speed 3.5, about 0.36 units high, whose end is handled by ListenerCrash and
        // the landing logic.
        stopped = -1;
        GameObject sparks = Instantiate(crashSparks, new Vector3(transform.position.x + 0.2f, transform.position.y + 1, transform.position.z + 1), new Quaternion(0, 0, 0, 1)) as GameObject;
        Destroy(sparks, 0.55f);
        animator.setStateListener(AnimationStates.JUMP2BREAK, new ListenerCrash(this));

        state = AnimationStates.JUMP2BREAK;
        firstCondition = false;
        flagJump = true;
        gravityVelocity = 1;
        gravityVelInit = 3.5f;
        gravityAcceleration = GRAVITY;
        gravityTimeJump = 0;
        gravityInit = this.gameObject.transform.position.y;
        gravityLastRegister = this.gameObject.transform.position.y;
        // A crash also ends any double jump that is active, including its timer and icon.
        timeDoubleJump = 0;//Variable global, cuando se toca el tiempo del doble salto no se cumple.
        texturaMinichip2 = false;
        doubleJumpEnabled = false;
    }

    void getAuthorization()
    {
        // Guests are authorized at once with a count of 0; others wait for authorizacionCallback.
        if(Constants.guest)
        {
            authorized = true;
            cant = 0;
        }
        else
        {
            MonoBehaviour.print("Pidiendo autorizacion");
            loader.GET("http://www.game-portal.example/api/juego/getPlaysByDay?idUsuario=" + Constants.idUser + "&idJuego=" + Constants.idGame + "&key=YOUR_API_KEY",
            this, "authorizacionCallback");
        }
        
    }

    public void authorizacionCallback(string resp)
    {
        MonoBehaviour.print("Response auth : " + resp);
        // Reads "cantidad" from the JSON response as the play count; a missing value gives 0
        // through Convert.ToInt32, while a non-numeric one throws and leaves authorized false.
        JSONObject json = JSONObject.Parse(resp);
        cant = System.Convert.ToInt32(json.GetString("cantidad"));
        authorized = true;
    }

    /// <summary>
    /// Passes jump animation frames on to doJumpFrame; the end of the animation does nothing.
    /// </summary>
    class ListenerJump2Fall : ListenerAnimation {

        PlayerController parent;

        public ListenerJump2Fall(PlayerController parent) {
            this.parent = parent;
        }

        public override void enterFrame(int frame) {
            parent.doJumpFrame(frame);
        }

        public override void action() {
        }
    }

    /// <summary>
    /// Animation listener that makes the runner run when its animation finishes.
    /// </summary>
    class ListenerFall2Run : ListenerAnimation {

        PlayerController parent;

        public ListenerFall2Run(PlayerController parent) {
            this.parent = parent;
        }

        public override void action() {
            parent.doRun();
        }
    }

    /// <summary>
    /// At the end of the crash animation, the first call marks the crash as halfway and holds the
    /// pose, and a later call resumes running at minimum speed; a landing in doRaycast can also
    /// finish these steps.
    /// </summary>
    class ListenerCrash : ListenerAnimation {

        PlayerController parent;

        public ListenerCrash(PlayerController parent) {
            this.parent = parent;
        }

        public override void action() {
            if (parent.firstCondition) {
                parent.resetVelocity();
                parent.doRun();
                
            } else {
                parent.firstCondition = true;
                parent.animator.pause();
            }
        }
    }


}
