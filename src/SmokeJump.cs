/*
 * A short-lived object that destroys itself two seconds after it starts; its nested listener
 * destroys it sooner if an animator it is given reports a sequence's last frame.
 */
using UnityEngine;

public class SmokeJump : MonoBehaviour {

	private SpriteAnimator animator;

	// Use this for initialization
	void Start () {
		Destroy(gameObject, 2.0f);
		animator = GetComponent<SpriteAnimator>();
		animator.setStateListener(0, new ListenerJump(this));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void destroySelf(){
		Destroy (gameObject);
	}

	private class ListenerJump : ListenerAnimation{

		private SmokeJump parent;

		public ListenerJump(SmokeJump parent){
			this.parent = parent;
		}

		public override void enterFrame (int frame)
		{
		}

		public override void action ()
		{
			parent.destroySelf();
		}
	}
}
