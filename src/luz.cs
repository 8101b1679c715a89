/*
 * Blinks the attached light by counting Update calls: on at the fifth call, off and reset at the
 * tenth, so the speed follows the frame rate.
 */
using UnityEngine;

public class luz : MonoBehaviour {
	int cont;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		cont++;
		if (cont == 5)
						gameObject.GetComponent<Light> ().enabled = true; 

		if (cont == 10) {
			cont = 0;	
			gameObject.GetComponent<Light> ().enabled = false;
		}
		
	}
}
