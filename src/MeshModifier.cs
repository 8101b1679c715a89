using UnityEngine;

public class MeshModifier : MonoBehaviour {
	// Use this for initialization
	void Start () {
		var mesh = gameObject.GetComponent<MeshFilter>().mesh;
		int tile = 0;
		
		Vector2[] newUVs = new Vector2[mesh.uv.Length];
		for (int i=0; i<mesh.uv.Length; i++) {
			if (i<tile*4 || i>=(tile+1)*4) {
				newUVs[i] = Vector2.zero;
				continue;
			}
			newUVs[i] = mesh.uv[i];			
		}
		mesh.uv = newUVs;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
