/*
 * Tracks the BaseObject components currently inside its trigger, adding them on enter and removing
 * them on exit.
 */
using System.Collections.Generic;
using UnityEngine;

public class HoleFillSensor : MonoBehaviour {

	/// <summary>
	/// A List can hold duplicates. An object entering through two colliders is listed twice and
	/// needs two exits to leave.
	/// </summary>
	private List<BaseObject> objectsInside = new List<BaseObject> ();

	void OnTriggerEnter2D (Collider2D other)
	{
		BaseObject o = other.GetComponent<BaseObject> ();
		if (o != null)
			objectsInside.Add (o);
	}

	void OnTriggerExit2D (Collider2D other)
	{
		objectsInside.Remove (other.GetComponent<BaseObject> ());
	}

	public bool isInside (BaseObject o)
	{
		return objectsInside.Contains (o);
	}
}
