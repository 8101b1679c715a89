/*
 * Restores a saved user id from PlayerPrefs, requests the user record and the profile from the web
 * service through the scene's URLLoader, and draws the menu with IMGUI. Both responses write into
 * shared fields and Constants, and the loading overlay (cargador) stays up until the second of the
 * two has arrived. OnGUI reads those fields on every pass. The play button flags a scene change
 * that Update then performs. The profile window lets a logged-in player switch between two pages
 * of avatars and post a choice, and logout clears the stored id. All layout is scaled from an 880
 * by 560 reference size.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using System.Security;
using Boomlagoon.JSON;

using System.Text;

using System.Globalization;



public class Menu : MonoBehaviour
{
	public class Array 
	{
	    public object[] avatares { get; set;}
	}

	/// <summary>
	/// Parallel arrays filled by getProfileInfo, one slot per entry of the profile's avatares
	/// array: the raw entry, its avatar value and its exist flag. The profile window reads the
	/// exist flags by position.
	/// </summary>
	object[] avatarEntries;
	object[] avatarValues;
	object[] avatarExists;
	
	public  GUISkin skin;

	public Texture2D bg;
	public Texture2D bgSup;
	public Texture2D button;
	public Texture2D buttonHome;
	public Texture2D buttonZalmevia;
	public Texture2D buttonLogout;
    public Texture2D bgProfile;
	public Texture2D buttonCloseProfile;

	//avatares
	public Texture2D boyAvatar;
    public Texture2D boySelAvatar;
    public Texture2D girlAvatar;
    public Texture2D girlSelAvatar;
 	
 	public Texture2D boyAvatar2;
    public Texture2D boySelAvatar2;
    public Texture2D girlAvatar2;
    public Texture2D girlSelAvatar2;

    public Texture2D buttonLeft;
	public Texture2D buttonRight;

    public Texture2D girlAvatarLarge;
	public Texture2D boyAvatarLarge;
 	public Texture2D girlAvatarLarge2;
	public Texture2D boyAvatarLarge2;

    public Texture2D girlCancel;
	public Texture2D boyCancel;

	/// <summary>
	/// Set by the play button; Update turns it into one scene load and then clears it.
	/// </summary>
	bool loadLevels=false;
	/// <summary>
	/// Chooses which avatar page the profile window shows: false for avatars 1 and 2, true for
	/// avatars 3 and 4.
	/// </summary>
	public bool canSwitch;

	//cargando
	public Texture[] loaderTextures;
	public Texture[] tipsTextures;
	private int currentLoader;
	private int currentTip;
	/// <summary>
	/// Seconds since the last loader frame change; Update advances the frame once this passes 1.
	/// </summary>
	private float progress=0; //Progreso de la carga
	/// <summary>
	/// While true, OnGUI covers the screen with the tip and loader window.
	/// </summary>
	private bool cargador=false;
	private bool avatarNino2;
	private bool avatarNina2;

	private URLLoader loader; //URLLoader

	private bool showProfile;
	/// <summary>
	/// Marks that one of the two startup responses has arrived, so the next response ends the
	/// loading overlay.
	/// </summary>
	private bool atLeastOne;

    /// <summary>
    /// Kept as objects and left empty until the profile arrives, so the labels draw blank text in
    /// the meantime.
    /// </summary>
    object fullName = string.Empty;
    object points = string.Empty;
    object money = string.Empty;
    string wallpapers = "0";
    string doorHangers = "0";

    public Texture2D backgroundNoConexion;
    public Texture2D btCloseNoConexion;
    public Texture2D btInvitedNoConexion;



	void Start()
	{
		print(PlayerPrefs.GetString("idUser",string.Empty));

		// Only a non-empty saved id restores a logged-in session; logout stores an empty id, so
		// the player starts as a guest.
		if(PlayerPrefs.GetString("idUser",string.Empty) != string.Empty)
		{
			Constants.idUser = PlayerPrefs.GetString("idUser");
			Constants.guest = false;
			Constants.loggedIn = true;
		}


		// Scale factors from the 880 by 560 reference layout: a 1760 by 1120 screen gives 2 on
		// both axes, which doubles every scaled rect.
		Constants.RELACION_X = (float)Screen.width/880;
		Constants.RELACION_Y = (float)Screen.height/560;

		System.Random rand = new System.Random();
		// The tip image is chosen once per scene load.
		currentTip = rand.Next(tipsTextures.Length);
		currentLoader = 0;

		// Guests make no requests, so the overlay never starts here and the profile fields stay
		// empty.
		if(!Constants.guest)
		{

			cargador = true;

			// Needs a GameObject named URL with a URLLoader in its children; the same loader is
			// reused later for the avatar posts.
			loader = GameObject.Find("URL").GetComponentInChildren<URLLoader>();

			// The two requests may answer in either order; each callback is named by a string that
			// the loader calls back on this component.
			loader.GET("http://www.kids-world.example/api/usuario/?id="
					   +Constants.idUser+"&key=YOUR_API_KEY&format=JSON",
					   this,
					   "callback");
			
			loader.GET("http://www.kids-world.example/api/usuario/perfil?id="
					   +Constants.idUser+"&key=YOUR_API_KEY",
					   this,
					   "getProfileInfo");
		}
	}

	public void callback(string resp)
	{
		print("1");
		
		// Whichever startup response arrives second hides the loading overlay; the first one only
		// sets the flag.
		if(!atLeastOne)
		{
			atLeastOne = true;
		}
		else
		{
			cargador = false;
		}

		JSONObject user = JSONObject.Parse(resp);

		
		Constants.avatar = user.GetString("avatar");
		
	}

	public void getProfileInfo(string resp)
	{
		print("2");
		// Counts arrivals the same way as callback. Avatar posts also land here, and since the
		// flag is already set by then, they just keep the overlay off.
		if(!atLeastOne)
		{
			atLeastOne = true;
		}
		else
		{
			cargador = false;
		}

		// Any parse or conversion failure is logged and swallowed. Fields assigned before the
		// failure keep their new values, and the later ones keep their old values.
		try
		{
			JSONObject profile = JSONObject.Parse(resp);


			// The first and last name fields are concatenated and also saved as namePlayer, which
			// the analytics screen name reads.
			fullName = profile.GetString("nombre").ToString() + profile.GetString("apellido").ToString();
			PlayerPrefs.SetString("namePlayer",fullName.ToString());

			points = profile.GetString("puntos").ToString();
			
			// Parses the coin count as an int and formats it as a whole-number currency in es-CO,
			// which groups thousands with dots, so 12500 is grouped as 12.500. For non-negative
			// counts the next line drops the first character, the currency symbol.
			money = Convert.ToInt32(profile.GetString("monedas")).ToString("C0",CultureInfo.CreateSpecificCulture("es-CO"));
			money = money.ToString().Substring(1);

            JSONArray avatares = profile.GetArray("avatares");
			Debug.Log(resp);
			avatarEntries = new object[avatares.Length];
			avatarValues = new object[avatares.Length];
			avatarExists = new object[avatares.Length];
			
			
			
			for (int i = 0; i < avatares.Length; i++)
			{
				
				avatarEntries[i] = avatares[i];
				// Each entry is turned back into text and reparsed as an object so its avatar and
				// exist keys can be read.
				JSONObject avatarEntry = JSONObject.Parse(avatarEntries[i].ToString());
				
				
				avatarValues[i] = avatarEntry["avatar"];
				avatarExists[i] = avatarEntry["exist"];
				
				Debug.Log(avatarExists[i]);
			}	
		}
		catch(Exception err)
		{
			Debug.Log(err);
		}

		
		
	}

	void Update()
	{
		// The scene change happens here rather than in the button handler, and the flag is cleared
		// after one load. A logged-in player goes to Levels, anyone else to Login.
		if (Constants.loggedIn)
		{	
			if (loadLevels && Application.CanStreamedLevelBeLoaded("Levels"))
			{						
				Application.LoadLevel("Levels");
				loadLevels = false;
			}
		}
		else
		{
			if (loadLevels && Application.CanStreamedLevelBeLoaded("Login"))
			{
				Application.LoadLevel("Login");
				loadLevels = false;
			}			
		}

		if(cargador)
	    {
		    progress += Time.deltaTime; //Incremento del valor de la barra

		    // Cycles the loader frames about once a second; with three textures the index runs 0,
		    // 1, 2, 0.
		    if(progress > 1)
		    {
			    currentLoader = (currentLoader + 1) % loaderTextures.Length;
			    progress = 0;  
		    }
	    }
	}

	void OnGUI()
	{
		GUI.skin = skin;

		GUI.DrawTexture(new Rect(0,0, Screen.width,Screen.height), bg);

		// Shrinks the account panel to 85 percent of its scaled size.
		float scala = 0.85f;

		// Starts the overlay at once and leaves the scene change to Update.
		if(GUI.Button(new Rect(0.57f * Screen.width, 0.665f*Screen.height, button.width*Constants.RELACION_X, button.height*Constants.RELACION_Y),button))
		{
			loadLevels = true;
			cargador = true;
		}
		// Only logged-in players get the account panel with its logout and profile buttons.
		if(!Constants.guest)
		{
			// The panel height is scaled by RELACION_X, which keeps the texture's aspect ratio.
			// The logout and profile buttons below are placed relative to that height.
			GUI.DrawTexture(new Rect(0.74f*Screen.width,0,bgSup.width*Constants.RELACION_X*scala, bgSup.height*Constants.RELACION_X*scala),bgSup);

			if(GUI.Button(new Rect(0.772f*Screen.width,bgSup.height*Constants.RELACION_X*scala-(0.035f*Screen.height)+buttonHome.height*Constants.RELACION_Y-(0.031f*Screen.height),buttonLogout.width*Constants.RELACION_X,buttonLogout.height*Constants.RELACION_Y),buttonLogout))
			{
				Debug.Log("logout");
				logoutUser();
			}

			if(GUI.Button(new Rect(0.7f*Screen.width+(0.02f*Screen.width),bgSup.height*Constants.RELACION_X*scala-(0.035f*Screen.height),buttonHome.width*Constants.RELACION_X,buttonHome.height*Constants.RELACION_Y),buttonHome))
			{
				showProfile = true;
			}
		}

		if(GUI.Button(new Rect(0,0.65f*Screen.height,Screen.width*Constants.RELACION_Y*0.3f ,Screen.height*Constants.RELACION_Y*0.35f),buttonZalmevia))
		{
			Constants.openBrowserTab("http://www.kids-world.example/", "_blank");
		}

		if(cargador)
    	{
    		// Both windows use id 1 and fill the whole screen over the menu.
    		GUI.ModalWindow(1, new Rect(0,0,Screen.width,Screen.height),showProgressBar, string.Empty);
    	}
    	if(showProfile)
    	{
    		GUI.ModalWindow(1, new Rect(0,0,Screen.width,Screen.height),showProfileFn, string.Empty);
    		GoogleAnalytics.instance.LogScreen(PlayerPrefs.GetString("namePlayer")+" Esta mirando su perfil");
    	}

        Debug.Log(Constants.showScreenComunication(backgroundNoConexion, btCloseNoConexion, btInvitedNoConexion, skin));

        // A result of zero or more from the connection screen call turns the loading overlay off;
        // the line before calls it once more only to log the value.
        if (Constants.showScreenComunication(backgroundNoConexion, btCloseNoConexion, btInvitedNoConexion, skin) >= 0)
        {
            cargador = false;
        }
    }

    /// <summary>
    /// Cierre de sesion
    /// </summary>
    void logoutUser()
    {
        // Reverts to guest state and clears the stored progress; the empty idUser below makes the
        // next Start skip the restore.
        Constants.loggedIn = false;
        Constants.guest = true;

        Constants.firstTimeVideo = true;

        PlayerPrefs.SetString("namePlayer", "Usuario invitado");

        // Al cerrar sesión se reinician los datos del invitado
        for (int i = 0; i < Constants.scoreMaxLevels.Length; i++)
        {
            Constants.scoreMaxLevels[i] = 0;
            Constants.itemsLevels[i] = 0;
            Constants.moneyLevels[i] = 0;
        }

        PlayerPrefs.SetString("idUser", string.Empty);
    }
	
	void showProfileFn(int windowId)
	{
		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), bgProfile);
		
		if(GUI.Button(new Rect(19*Constants.RELACION_X,17  *Constants.RELACION_Y,84*Constants.RELACION_X,84*Constants.RELACION_Y),buttonCloseProfile))
		{
			showProfile = false;
            Constants.internetError = false; //se reinician
		}

		float scala = 1;

		// Both arrows flip canSwitch, because there are only two pages.
		if(GUI.Button(new Rect(35*Constants.RELACION_X,450  *Constants.RELACION_Y,84*Constants.RELACION_X,84*Constants.RELACION_Y),buttonLeft))
		{
			canSwitch =! canSwitch;
		}

		if(GUI.Button(new Rect(320*Constants.RELACION_X,450  *Constants.RELACION_Y,84*Constants.RELACION_X,84*Constants.RELACION_Y),buttonRight))
		{
			canSwitch =! canSwitch;
		}

		if(!canSwitch)
		{
			if(GUI.Button(new Rect(90*Constants.RELACION_X,420  *Constants.RELACION_Y,girlAvatar.width*Constants.RELACION_X*scala,girlAvatar.height*Constants.RELACION_Y*scala),girlAvatar))
			{	
				// Choosing an avatar sets Constants.avatar at once, so the large image updates,
				// and then posts the choice. getProfileInfo handles the response and refreshes the
				// labels.
				Dictionary<string,string>args = new Dictionary<string, string>();

				Constants.avatar = "2";
				args.Add("id",Constants.idUser);
				args.Add("avatar",Constants.avatar);
				args.Add("key","YOUR_API_KEY");
				args.Add("format","JSON");

				loader.POST("http://www.kids-world.example/api/usuario/perfil",args ,this, "getProfileInfo");
			}
			else if(GUI.Button(new Rect(220 *Constants.RELACION_X,420*Constants.RELACION_Y,boyAvatar.width*Constants.RELACION_X*scala,boyAvatar.height*Constants.RELACION_Y*scala),boyAvatar)) 
			{
				Dictionary<string,string>args = new Dictionary<string, string>();

				Constants.avatar = "1";
				args.Add("id",Constants.idUser);
				args.Add("avatar",Constants.avatar);
				args.Add("key","YOUR_API_KEY");
				args.Add("format","JSON");

				loader.POST("http://www.kids-world.example/api/usuario/perfil",args ,this, "getProfileInfo");
			}
		}
		 
		else
		{


			// Avatars 4 and 3 are buttons only when the exist flag at position 2 or 3 reads true;
			// otherwise the cancel image fills the same slot. avatarExists is filled only by
			// getProfileInfo.
			if(avatarExists != null && avatarExists.Length > 2 && Convert.ToString(avatarExists[2])=="true")
			{
				if(GUI.Button(new Rect(220 *Constants.RELACION_X,420*Constants.RELACION_Y,boyAvatar2.width*Constants.RELACION_X*scala,boyAvatar2.height*Constants.RELACION_Y*scala),boyAvatar2))
				{
					Dictionary<string,string>args = new Dictionary<string, string>();
					
					Constants.avatar = "4";
					args.Add("id",Constants.idUser);
					args.Add("avatar",Constants.avatar);
					args.Add("key","YOUR_API_KEY");
					args.Add("format","JSON");
					
					loader.POST("http://www.kids-world.example/api/usuario/perfil",args ,this, "getProfileInfo");
				}
			}
			else
			{
				
				GUI.DrawTexture(new Rect(220 *Constants.RELACION_X,420*Constants.RELACION_Y,boyCancel.width*Constants.RELACION_X*scala,boyCancel.height*Constants.RELACION_Y*scala),boyCancel);
				
			}
			
			if(avatarExists != null && avatarExists.Length > 3 && Convert.ToString(avatarExists[3])=="true")
			{
				
				if(GUI.Button(new Rect(90*Constants.RELACION_X,420  *Constants.RELACION_Y,girlAvatar2.width*Constants.RELACION_X*scala,girlAvatar2.height*Constants.RELACION_Y*scala),girlAvatar2))
				{
					
					Dictionary<string,string>args = new Dictionary<string, string>();
					
					Constants.avatar = "3";
					args.Add("id",Constants.idUser);
					args.Add("avatar",Constants.avatar);
					args.Add("key","YOUR_API_KEY");
					args.Add("format","JSON");
					
					loader.POST("http://www.kids-world.example/api/usuario/perfil",args ,this, "getProfileInfo");
				}				
				
			}
			else
			{
				
				GUI.DrawTexture(new Rect(90 *Constants.RELACION_X,420*Constants.RELACION_Y,girlCancel.width*Constants.RELACION_X*scala,girlCancel.height*Constants.RELACION_Y*scala),girlCancel);
				
				
			}
			
			
		}


		
		// The large image follows Constants.avatar whichever page is shown. The selection
		// highlight is drawn only on the page holding that avatar, at slot x 90 for girls and 220
		// for boys.
		if(Constants.avatar == "1")
		{
			GUI.DrawTexture(new Rect(130 *Constants.RELACION_X,120  *Constants.RELACION_Y,boyAvatarLarge.width*Constants.RELACION_X*scala,boyAvatarLarge.height*Constants.RELACION_Y*scala),boyAvatarLarge);

			if(!canSwitch)
			{
				GUI.DrawTexture(new Rect(220 *Constants.RELACION_X,420  *Constants.RELACION_Y,boySelAvatar.width*Constants.RELACION_X*scala,boySelAvatar.height*Constants.RELACION_Y*scala),boySelAvatar);

			}

		}
		else if(Constants.avatar == "2")
		{
			GUI.DrawTexture(new Rect(120 *Constants.RELACION_X,120  *Constants.RELACION_Y,girlAvatarLarge.width*Constants.RELACION_X*scala,girlAvatarLarge.height*Constants.RELACION_Y*scala),girlAvatarLarge);

			if(!canSwitch)
			{
			    GUI.DrawTexture(new Rect(90 *Constants.RELACION_X,420  *Constants.RELACION_Y,girlSelAvatar.width*Constants.RELACION_X*scala,girlSelAvatar.height*Constants.RELACION_Y*scala),girlSelAvatar);
			}
		}
		else if(Constants.avatar == "3")
		{
			GUI.DrawTexture(new Rect(135 *Constants.RELACION_X,140  *Constants.RELACION_Y,girlAvatarLarge2.width*Constants.RELACION_X*scala,girlAvatarLarge2.height*Constants.RELACION_Y*scala),girlAvatarLarge2);
			if (canSwitch)
			{
				GUI.DrawTexture(new Rect(90 *Constants.RELACION_X,420  *Constants.RELACION_Y,girlSelAvatar2.width*Constants.RELACION_X*scala,girlSelAvatar2.height*Constants.RELACION_Y*scala),girlSelAvatar2);
			}
			
		}
		else if(Constants.avatar == "4")
		{
			GUI.DrawTexture(new Rect(135 *Constants.RELACION_X,140  *Constants.RELACION_Y,boyAvatarLarge2.width*Constants.RELACION_X*scala,boyAvatarLarge2.height*Constants.RELACION_Y*scala),boyAvatarLarge2);
			
			if (canSwitch)
			{	
				GUI.DrawTexture(new Rect(220  *Constants.RELACION_X,420 *Constants.RELACION_Y,boySelAvatar2.width*Constants.RELACION_X*scala,boySelAvatar2.height*Constants.RELACION_Y*scala),boySelAvatar2);
			}
			
		}


		// Rotates everything drawn after this in the window by 4 degrees. The pivot x is 650 minus
		// 100, so the pivot sits at (550, 210) in reference units.
		GUIUtility.RotateAroundPivot(4, new Vector2(650 *Constants.RELACION_X - 200 *Constants.RELACION_X * scala/2, 210 *Constants.RELACION_Y));
		
       
		GUI.contentColor = Color.white;


		// The font size follows screen height: 25 at 560 pixels high, 50 at 1120.
		GUI.skin.label.fontSize = (int)(25 *Constants.RELACION_Y);
        GUI.Label(new Rect(735 * Constants.RELACION_X - 100 * Constants.RELACION_X * scala / 2, 140 * Constants.RELACION_Y, 100 * Constants.RELACION_X * scala , 40 * Constants.RELACION_Y * scala ), points.ToString());
        
		// Dark brown for the name, the coins and the last two counters; the points keep the white
		// set above.
		GUI.contentColor = new Color(0.4235f,0.2235f,0.1098f);
		GUI.Label(new Rect(680 *Constants.RELACION_X - 200 * Constants.RELACION_X * scala/2, 205 *Constants.RELACION_Y, 200 *Constants.RELACION_X * scala, 40 * Constants.RELACION_Y * scala ),fullName.ToString());
        
        GUI.Label(new Rect(650 *Constants.RELACION_X - 200 *Constants.RELACION_X * scala/2, 250 *Constants.RELACION_Y, 400 * Constants.RELACION_X * scala , 40 * Constants.RELACION_Y * scala ), money.ToString() + " Monedas");

        // These two counters are only set at their declaration, so they show 0.
        GUI.Label(new Rect(750 * Constants.RELACION_X - 200 * Constants.RELACION_X * scala / 2, 360 * Constants.RELACION_Y, 400 * Constants.RELACION_X * scala, 40 * Constants.RELACION_Y * scala), wallpapers);
        GUI.Label(new Rect(770 * Constants.RELACION_X - 200 * Constants.RELACION_X * scala / 2, 415 * Constants.RELACION_Y, 400 * Constants.RELACION_X * scala, 40 * Constants.RELACION_Y * scala), doorHangers);
    }


	
	void showProgressBar(int windowId)
	{	
		// Draws the full-screen tip chosen in Start, with the loader frame that Update advances
		// drawn over its lower middle.
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), tipsTextures[currentTip]);


		
		GUI.DrawTexture(new Rect(278  *Constants.RELACION_X, 442  *Constants.RELACION_Y, 405  *Constants.RELACION_X, 128  *Constants.RELACION_Y), loaderTextures[currentLoader]);
	}
		
		
}
