/*
 * Breaks a chain of obstacles. breakObject plays the break sound, spawns rotated debris that is
 * removed after 2.54 seconds, destroys itself, then breaks its parent the same way.
 */
using UnityEngine;

public class BreakableObstacle : MonoBehaviour {
    public GameObject parent;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void breakObject(GameObject ObstacleBreakable) {
        AudioManager.playSound(AudioManager.ROMPE_MURO);
        GameObject go = (GameObject)Instantiate(ObstacleBreakable, this.gameObject.transform.position+ new Vector3(3.2f,-0.75f,0), Quaternion.Euler(0, 0, 180));
        Destroy(go, 2.54f);
        Destroy(this.gameObject);
        // Unity destroys objects at the end of the frame, so this call still runs.
        if (parent != null) {
            parent.GetComponent<BreakableObstacle>().breakObject(ObstacleBreakable);
        }
    }
}
