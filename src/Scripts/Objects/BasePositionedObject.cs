/*
 * Marks where an object should go. setDestination stores the spot and draws a faded ghost there,
 * and setPossibleObjects supplies the candidates that may fill it. The destination counts as
 * filled when any of the first count candidates is within 0.5 units of it.
 */
using System.Collections.Generic;
using com.zenmevio.constructioncity2;
using UnityEngine;

public class BasePositionedObject : MonoBehaviour {

	[HideInInspector]
	public BaseObject.ObjectType objectType;

	private Vector2 destination;
	private List<BasePositionedObject> possibleObjects = new List<BasePositionedObject> ();
	private int possibleObjectsCount = 0;

	void Awake ()
	{
		objectType = GetComponent<BaseObject> ().objectType;
	}

	public void setDestination (float x, float y)
	{
		destination = new Vector2 (x, y);
		Utils.createGhost (GetComponent<SpriteRenderer> (), x, y);
	}

	public void setPossibleObjects (List<BasePositionedObject> possibleObjects, int count)
	{
		this.possibleObjects = possibleObjects;
		possibleObjectsCount = count;
	}

	public bool isDestinationFilled ()
	{
		// Only x and y are compared. For example, a candidate at (2.3, 1) with destination (2, 1)
		// is 0.3 away and counts.
		for (int i = 0; i < possibleObjectsCount; i++)
		{
			if (((Vector2) possibleObjects [i].transform.position - destination).magnitude < 0.5f)
				return true;
		}
		return false;
	}
}
