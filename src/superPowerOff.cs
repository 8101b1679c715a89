/*
 * Acts when the static timeSuperPower flag is set, but only if PlayerController.revive is true at
 * that moment. After 13 seconds it sets revive2, and one second later it clears double jump, hides
 * enlace.saltar and removes this component.
 */
using UnityEngine;
using System.Collections;

public class superPowerOff : MonoBehaviour {
	public static bool timeSuperPower;
	public PlayerController enlace;
	// Use this for initialization
	void Start () {
		enlace = FindObjectOfType (typeof(PlayerController)) as PlayerController;
	}
	
	// Update is called once per frame
	void Update () {
		if (timeSuperPower) {
			timeSuperPower = false;
			StartCoroutine (esperar());
		}
	}
	private IEnumerator esperar()
	{

		if (PlayerController.revive) {
			yield return new WaitForSeconds (13);
			// Each wait is followed by a fresh check, so clearing revive in the meantime ends the
			// sequence.
			if(PlayerController.revive){
				PlayerController.revive2 = true;
				yield return new WaitForSeconds (1);
				if(PlayerController.revive){
					PlayerController.timeDoubleJump = 0;
     				PlayerController.doubleJumpEnabled = false;
					enlace.saltar.gameObject.SetActive (false);
					Destroy (GetComponent (typeof(superPowerOff)));
				}
			}
		}

	}
	}
