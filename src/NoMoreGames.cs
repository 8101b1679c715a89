/*
 * Closing screen that draws a full-screen image. With an empty skin and a transparent texture, it
 * places an invisible button over part of that image, which opens a site page in a new browser
 * tab.
 */
using UnityEngine;


public class NoMoreGames : MonoBehaviour {
	
	public Texture2D bg;
    public Texture2D transparent;

    public GUISkin empty;
    
    
    void Start()
    {
    }
    void OnGUI()
    {
        GUI.skin = empty;

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg);
            

        if(GUI.Button(new Rect(0.57f * Screen.width,0.59f*Screen.height,0.27f * Screen.width,0.08f * Screen.height),transparent))
        {
            print("Button clicked");
			Constants.openBrowserTab("http://www.kids-world.example/terminos", "_blank");
        }
    }
	 
	void Update () 
	{
	}
}
