using UnityEngine;

// A feature that a step button drives.
public abstract class BaseActivatedFeature : MonoBehaviour {

	public abstract void onButtonActivated ();
	public abstract void onButtonDeactivated ();
}
