using UnityEngine;

public class cambiarFondo : MonoBehaviour {
	public PlayerController enlace;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
