/*
 * Base for components that respond to a button being switched on and off.
 */
using UnityEngine;

public abstract class BaseActivatedFeature : MonoBehaviour {

	public abstract void onButtonActivated ();
	public abstract void onButtonDeactivated ();
}
