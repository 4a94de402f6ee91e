/*
 * Trigger area moved to a target point. It lists the BaseVehicle components inside it so an
 * objective can ask whether a given vehicle is there.
 */
using System.Collections.Generic;
using UnityEngine;

public class VehicleTargetSensor : MonoBehaviour {

	private List<BaseVehicle> vehiclesInside = new List<BaseVehicle> ();

	public GameObject getGameObject ()
	{
		return gameObject;
	}

	public void setTarget (float x, float y)
	{
		// Only x and y move; z keeps its value.
		transform.position = new Vector3 (x, y, transform.position.z);
	}

	public bool isVehicleInside (BaseVehicle vehicle)
	{
		return vehiclesInside.Contains (vehicle);
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		BaseVehicle vehicle = other.GetComponent<BaseVehicle> ();
		if (vehicle != null)
			vehiclesInside.Add (vehicle);
	}

	void OnTriggerExit2D (Collider2D other)
	{
		vehiclesInside.Remove (other.GetComponent<BaseVehicle> ());
	}
}
