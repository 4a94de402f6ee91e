/// <summary>
/// Objective without a progress clock that completes once every FireSensor passed to addFire
/// reports it is extinguished.
/// </summary>
public class ObjectiveExtinguishFires : BaseObjectsObjective<FireSensor> {

	public ObjectiveExtinguishFires (ObjectivesManager objectivesManager) : base (objectivesManager, null, GameManager.getInstance.getTextLoader ().OBJECTIVE_EXTINGUISH_FIRES, false)
	{
	}

	public void addFire (FireSensor fire)
	{
		addObject (fire);
	}

	protected override bool isDone (FireSensor o)
	{
		return o.isExtinguished ();
	}
}
