/*
 * Plays a full-screen intro movie the first time the app runs, tracked by the PlayerPrefs key
 * "video". It then checks each frame for a left click or tap and casts a 2D ray at that world
 * point. The name of the object that was hit picks the action: "Reto" loads the Menu scene, and
 * the other three names open store pages.
 */
using System.Collections;
using UnityEngine;

public class IntroGame : MonoBehaviour {

	URLLoader loader;
	string api = string.Empty;
	string url = string.Empty;

	void Start() {
		loader = FindObjectOfType<URLLoader>();
		if (PlayerPrefs.GetString("video", string.Empty) == string.Empty) {
			StartCoroutine(PlayVideo());
			// Setting the key right after the coroutine starts means later launches find "1" and
			// skip the movie.
			PlayerPrefs.SetString("video", "1");
		}
	}

	protected IEnumerator PlayVideo() {
		Handheld.PlayFullScreenMovie ("video.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		yield return new WaitForEndOfFrame();
		Constants.firstTimeVideo = false;
	}
	
	void Update () {
		ControlClick();	
	}
	
	public void ControlClick(){
		if(Input.GetMouseButtonDown(0)){
			// A zero direction makes the raycast a point test at the touched world position.
			RaycastHit2D hitInfo = Physics2D.Raycast((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if(hitInfo.collider != null){
				// Names are checked in this order, so a name containing several keywords takes the
				// first match.
				if(hitInfo.transform.name.Contains("Explosion")){
					CallBackGame("Explosion");
				} else if(hitInfo.transform.name.Contains("Reto")){
					CallBackGame("Reto");
				} else if(hitInfo.transform.name.Contains("Rescate")){
					CallBackGame("Rescate");
				} else if(hitInfo.transform.name.Contains("Aprendiz")){
					CallBackGame("Aprendiz");
				}
			}
		}
	}
	
	public void CallBackGame(string resp){
		if(resp == "Reto"){
			Application.LoadLevel("Menu");
		} else if(resp == "Aprendiz"){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.GarleRo.Aprendiz");
		} else if(resp == "Explosion"){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.garlero.mathcookie");
		} else if(resp == "Rescate"){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.garlero.jump");
		}
	}
}
