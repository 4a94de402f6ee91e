/*
 * Tags a game object with an ObjectType and carries an optional link, set from outside, to the
 * BasePositionedObject that checks its destination.
 */
using UnityEngine;

public class BaseObject : MonoBehaviour {

	public enum ObjectType {
		BOX,
		PIPE,
		OIL,
		CAR,
		BIN
	}

	public ObjectType objectType;

	/// <summary>
	/// Stays null until setPositionedObjectRef is called.
	/// </summary>
	private BasePositionedObject positionedObject;

	public void setPositionedObjectRef (BasePositionedObject positionedObject)
	{
		this.positionedObject = positionedObject;
	}

	public BasePositionedObject getPositionedObjectRef ()
	{
		return positionedObject;
	}
}
