/*
 * Starts a coroutine that, after three seconds, lowers the green and blue of this object's
 * material color, waits seven seconds, then lowers all three channels and removes this component.
 */
using UnityEngine;
using System.Collections;

public class Plane2 : MonoBehaviour {
	


	// Use this for initialization
	void Start () {
		
		StartCoroutine (Atardecer()); 
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator Atardecer () {
		
		yield return new WaitForSeconds (3);

		for (int i = 0; i<=650; i++) {
			Color curCol = gameObject.GetComponent<Renderer> ().material.color;
			// Each of the 651 steps subtracts 0.03 times the last frame's duration, so the total
			// change depends on frame time.
			curCol.g -= (0.03f) * Time.deltaTime;
			curCol.b -= (0.03f) * Time.deltaTime;
			gameObject.GetComponent<Renderer> ().material.color = curCol;
			
			yield return new WaitForSeconds (0.01f);
		}
		yield return new WaitForSeconds (7);
		for (int i = 0; i<=650; i++) {
			Color curCol = gameObject.GetComponent<Renderer> ().material.color;
			// Red falls twice as fast as green and blue.
			curCol.r -= (0.05f) * Time.deltaTime;
			curCol.g -= (0.025f) * Time.deltaTime;
			curCol.b -= (0.025f) * Time.deltaTime;
			gameObject.GetComponent<Renderer> ().material.color = curCol;
			
			yield return new WaitForSeconds (0.01f);
		}

		Destroy(GetComponent(typeof(Plane2)));
	}
}
