/*
 * Stand-in for the Google Analytics plug-in: no analytics service can be reached here, so it
 * writes each screen name it is given to the log.
 */
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {
	public static GoogleAnalytics instance;

	void Awake() {
		instance = this;
	}

	public void LogScreen(string title) {
		Debug.Log("GoogleAnalytics LogScreen: " + title);
	}
}
