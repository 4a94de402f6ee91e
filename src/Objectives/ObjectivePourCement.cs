/// <summary>
/// Objective for the given vehicle. It watches the single CementSensor added in the constructor and
/// finishes, without a clock, once that sensor is full.
/// </summary>
public class ObjectivePourCement : BaseObjectsObjective<CementSensor> {

	public ObjectivePourCement (ObjectivesManager objectivesManager, BaseVehicle targetVehicle, CementSensor cementSensor) : base (objectivesManager, targetVehicle, GameManager.getInstance.getTextLoader ().OBJECTIVE_POUR_CEMENT, false)
	{
		addObject (cementSensor);
	}

	protected override bool isDone (CementSensor o)
	{
		return o.isFull ();
	}
}
