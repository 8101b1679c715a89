/*
 * Sets the materials of the objects named Background and Background2 to white, adds a fading
 * script to each, then removes itself so this runs once.
 */
using UnityEngine;

public class Night : MonoBehaviour {

		private GameObject plane1 ;
		private GameObject plane2 ;
	// Use this for initialization
	void Start () {

		plane1 = GameObject.Find("Background");
		plane2 = GameObject.Find("Background2");


		plane1.GetComponent<Renderer>().material.color = Color.white;
		plane2.GetComponent<Renderer>().material.color=Color.white;

		plane1.AddComponent(typeof(Plane1));
		plane2.AddComponent(typeof(Plane2));

		Destroy(GetComponent(typeof(Night)));
	}
}
