/*
 * Starts the animal's sprite in state 0. When something collides with it, the colliding object's
 * PlayerController is told, and a listener is registered on sprite state 1 whose action sets the
 * sprite back to state 0.
 */
using UnityEngine;

public class AnimalScript : MonoBehaviour {
	private void Start(){
				GetComponent<SpriteAnimator> ().setState (0);
		}

	// Update is called once per frame
	void Update () {

	}

	private void OnTriggerEnter(Collider col){

	}

	private void OnCollisionEnter(Collision col){
			var playerScript = col.gameObject.GetComponent<PlayerController>();
			playerScript.collideWithObstacle();	
			// when hurt with animal, need to play hurt animation for the animal
			gameObject.GetComponent<SpriteAnimator>().setStateListener(1, new ListenerAnimFinished(this));
		}

		/// <summary>
		/// Registers the same state 1 listener as OnCollisionEnter, without the player call.
		/// </summary>
		public void addListener(){
				gameObject.GetComponent<SpriteAnimator> ().setStateListener (1, new ListenerAnimFinished (this));
		}

		public class ListenerAnimFinished:ListenerAnimation{
				AnimalScript parent;
				public ListenerAnimFinished(AnimalScript parent){
						this.parent = parent;
				}
				/// <summary>
				/// Uses the stored AnimalScript to reach its SpriteAnimator.
				/// </summary>
				public override void action(){
						parent.gameObject.GetComponent<SpriteAnimator>().setState(0);
				}
		}
}
