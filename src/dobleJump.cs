/*
 * When the static jump flag is set, waits half a second, then hides enlace.saltar and removes this
 * component from its object.
 */
using UnityEngine;
using System.Collections;

public class dobleJump : MonoBehaviour {
	public static bool jump;
	public PlayerController enlace;
	// Use this for initialization
	void Start () {
		enlace = FindObjectOfType (typeof(PlayerController)) as PlayerController;
	}
	
	// Update is called once per frame
	void Update () {
		if (jump) {
			jump = false;
			StartCoroutine (esperar());
		}
	}
	private IEnumerator esperar()
	{
		yield return new WaitForSeconds(0.5f);
		enlace.saltar.gameObject.SetActive (false);
		Destroy (GetComponent (typeof(dobleJump)));
	}

}
