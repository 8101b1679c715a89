/*
 * Pickup that adds score when any collider enters it: 10 points with sound SUPER_MONEDA if the
 * object is named "Bonus", otherwise 1 point with sound MONEDA. It then leaves a particle copy for
 * two seconds and destroys itself.
 */
using UnityEngine;

public class TriggerMoney : MonoBehaviour {

	public GameObject particles;

	// Use this for initialization
	void Start () {

	}

	public void OnTriggerEnter(Collider col){
		if (gameObject.name=="Bonus") {
			Constants.score.add (10);
			AudioManager.playSound (AudioManager.SUPER_MONEDA);
		} else {
			Constants.score.add(1);
			AudioManager.playSound (AudioManager.MONEDA);
		}
		GameObject go = (GameObject) Instantiate (particles);
		go.transform.position = gameObject.transform.position;
		Destroy (go, 2f);
		Destroy (gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
