/*
 * Power-up pickup that works only on first contact. It spawns particles, destroys itself and
 * applies one effect chosen by its inspector flags, mostly by setting static fields and adding
 * components that other scripts read. Items whose name starts with "Esp" also count toward
 * Constants.specialItems and show enlace.itemReto.
 */
using UnityEngine;

public class TriggerSpecialItem : MonoBehaviour {

	public GameObject particles;
	public bool doubleJump = false;
	public bool unstoppable = false;
	public bool superPower = false;
	public bool revive = false;
	public bool big = false;
	public float timeUnstoppable = 13f;
	private bool activated = false;
	private PlayerController enlace;
	private big bigScript;
	// Use this for initialization
	void Start () {
		enlace = FindObjectOfType (typeof(PlayerController)) as PlayerController;
		bigScript = FindObjectOfType (typeof(big)) as big;
	}
	
	public void OnTriggerEnter(Collider col){
		// Destroy only takes effect at the end of the frame, so without this flag a second overlap
		// in the same step would apply the effect twice.
		if (activated)
			return;
		activated = true;

		if (gameObject.name.StartsWith ("Esp")) {
			enlace.itemReto.SetActive(true);
			enlace.itemReto.gameObject.AddComponent(typeof(itemReto));
			Constants.specialItems.add (1);
			AudioManager.playSound (AudioManager.ALCANZA_ALIMENTOS);
		}
		GameObject go = (GameObject) Instantiate (particles);
		go.transform.position = gameObject.transform.position;
		Destroy (go, 2f);

		// The object lasts until the frame ends, so the effect code below still runs.
		Destroy (gameObject);
		// The flags are checked in this order, and only the first true one applies.
		if (doubleJump) {
			itemPoder.jump = true;
			enlace.itemPoder.SetActive(true);
			enlace.itemPoder.gameObject.AddComponent(typeof(itemPoder));
		} else if (unstoppable) {
			ambient.est = true;
			itemPoder.speed = true;
			enlace.itemPoder.SetActive(true);
			enlace.itemPoder.gameObject.AddComponent(typeof(itemPoder));
			PlayerController.timeUnstoppable = timeUnstoppable;
		} else if (superPower) {
			ambient.est = true;
			itemPoder.master = true;
			enlace.itemPoder.SetActive(true);
			enlace.itemPoder.gameObject.AddComponent(typeof(itemPoder));
		}else if (revive){
			PlayerController.revive3 = revive;
			PlayerController.revive = revive;

			AudioManager.playSound (AudioManager.GALLETA);
		}else if (this.big){
			print("tratando de crecer .. ");
			// Stopping first restarts the growth coroutine instead of running two copies at once.
			bigScript.StopCoroutine ("crecer");
			bigScript.StartCoroutine("crecer");
			PlayerController.unstoppableEnabled = true;
			PlayerController.timeUnstoppable = 12;
			PlayerController.MAX_VELOCITY = 8f;
			enlace.correr.gameObject.SetActive(true);
			AudioManager.playSound (AudioManager.GALLETA);
		}

	}

	// Update is called once per frame
	void Update () {
	
	}
}
