/*
 * Shows the renderer and animator for 4.9 seconds whenever another script sets the static est
 * flag, which Update clears as it reads it.
 */
using UnityEngine;
using System.Collections;

public class ambient : MonoBehaviour {
	public SpriteAnimator ast;
	public static bool est;
	// Use this for initialization
	void Start () {
		est = false;
		ast = (SpriteAnimator) GetComponent(typeof(SpriteAnimator));
		ast.enabled=false;
	}
	
	// Update is called once per frame
	void Update () {
		if (est) {
			est = false;
			// Restarting resets the 4.9 second timer when the overlay is already showing.
			StopCoroutine ("inicio");
			StartCoroutine("inicio");
		}
	}
	public IEnumerator inicio()
	{
		ast.enabled=true;
		gameObject.GetComponent<Renderer> ().enabled = true;
		yield return new WaitForSeconds(4.9f);
		gameObject.GetComponent<Renderer> ().enabled = false;
		ast.enabled=false;
	}
}
