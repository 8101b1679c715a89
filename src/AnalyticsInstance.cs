using UnityEngine;

public class AnalyticsInstance : MonoBehaviour {
    string nameScene;
    // Use this for initialization
    void Start () {
        nameScene = Application.loadedLevelName;
        Debug.Log(nameScene);
		// GUI Instance - Screen View
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen(nameScene);
		}
    }
}
