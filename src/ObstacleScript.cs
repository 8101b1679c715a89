using UnityEngine;

public class ObstacleScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		PlayerController enlace= col.gameObject.GetComponent<PlayerController>();
		if (enlace == null) {
			return;
		}
		enlace.collideWithObstacle();
	}
}
