/*
 * Sends GET or form-encoded POST requests and returns the WWW object at once. A coroutine waits
 * for the request to finish, then uses SendMessage to call the method named call on classCallback
 * with the response text. On failure it passes "ERROR" instead and sets Constants.internetError.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

class URLLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	public WWW GET(string url, MonoBehaviour classCallback, string call) {
		WWW www = new WWW(url);
		StartCoroutine(WaitForRequest(www, classCallback, call));
		return www;
	}
	
	public WWW POST(string url, Dictionary<string, string> post, MonoBehaviour classCallback, string call) {
		WWWForm form = new WWWForm();
		// Each dictionary entry becomes one form field; passing a form makes WWW send a POST.
		foreach(KeyValuePair<string, string> entry in post) {
			form.AddField(entry.Key, entry.Value);
		}
		WWW www = new WWW(url, form);
		StartCoroutine(WaitForRequest(www, classCallback, call));
		return www;
	}
	
	private IEnumerator WaitForRequest(WWW www, MonoBehaviour callback, string call) {
		yield return www;
		
		// check for errors
		if (www.error == null) {
			callback.SendMessage(call, www.text);
		} else {
			callback.SendMessage(call, "ERROR");
			Constants.internetError = true;
			print("Reportando error interno " +Constants.internetError);
		}    
	}
}
