/*
 * Progress-clock objective. The clock runs while every added object rests on the target vehicle,
 * judged from the two Collider2D bounds.
 */
using UnityEngine;

public class ObjectiveLoadOnVehicle : BaseObjectsObjective<BaseObject> {

	public ObjectiveLoadOnVehicle (ObjectivesManager objectivesManager, BaseVehicle targetVehicle) : base (objectivesManager, targetVehicle, GameManager.getInstance.getTextLoader ().OBJECTIVE_LOAD_ON_VEHICLE, true)
	{
	}

	private bool isResting (Bounds cargo, Bounds vehicle)
	{
		// The cargo's centre x must lie strictly between the vehicle's edges, and its bottom must
		// be within 0.2 of the vehicle's top. For example, a bottom at 1.15 over a top at 1.0
		// counts.
		return cargo.center.x > vehicle.min.x && cargo.center.x < vehicle.max.x && Mathf.Abs (cargo.min.y - vehicle.max.y) < 0.2f;
	}

	protected override bool isDone (BaseObject o)
	{
		return isResting (o.GetComponent<Collider2D> ().bounds, targetVehicle.GetComponent<Collider2D> ().bounds);
	}
}
