/// <summary>
/// Progress-clock objective. The clock runs while every added object is inside the given
/// HoleFillSensor's trigger and stops as soon as any object is not.
/// </summary>
public class ObjectiveFillTheHole : BaseObjectsObjective<BaseObject> {

	private HoleFillSensor holeFillSensor;

	public ObjectiveFillTheHole (ObjectivesManager objectivesManager, HoleFillSensor holeFillSensor) : base (objectivesManager, null, GameManager.getInstance.getTextLoader ().OBJECTIVE_FILL_THE_HOLE, true)
	{
		this.holeFillSensor = holeFillSensor;
	}

	protected override bool isDone (BaseObject o)
	{
		return holeFillSensor.isInside (o);
	}
}
