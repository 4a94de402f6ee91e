/*
 * Trailer that attaches once, to the first BaseVehicle entering its trigger, by becoming a child
 * of that vehicle's transform.
 */
using UnityEngine;

public class BaseTrailer : MonoBehaviour {

	private bool connected = false;

	public bool isConnected ()
	{
		return connected;
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		BaseVehicle vehicle = other.GetComponent<BaseVehicle> ();
		if (!connected && vehicle != null)
		{
			connected = true;
			transform.parent = vehicle.transform;
		}
	}
}
