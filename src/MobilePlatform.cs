using UnityEngine;

public class MobilePlatform : MonoBehaviour {
		
		Vector3 startPosition;
		float angle;
		public float range = 20;
	// Use this for initialization
	void Start () {
		startPosition = gameObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		angle += Time.deltaTime;
		// Restart the angle
		if(angle > 2 * Mathf.PI)
		{
			angle -= 2 * Mathf.PI;
		}
		
		gameObject.transform.Translate (0, startPosition.y +Mathf.Cos(angle) * range - gameObject.transform.position.y,0);
	
	}
}
