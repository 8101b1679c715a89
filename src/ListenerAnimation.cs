/*
 * Base for animation callbacks: enterFrame is an optional per-frame hook, and action is required.
 */
using UnityEngine;

public abstract class ListenerAnimation{

	public virtual void enterFrame(int frame){}
	public abstract void action();
}
