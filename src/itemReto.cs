/*
 * Hides its object 0.9 seconds after starting, then removes this component and leaves the hidden
 * object in place.
 */
using UnityEngine;
using System.Collections;

public class itemReto : MonoBehaviour {
	
	// Use this for initialization
	IEnumerator Start () 
	{
		yield return new WaitForSeconds(0.9f);
		
        gameObject.SetActive(false);
        Destroy(GetComponent(typeof(itemReto)));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
}
