/// <summary>
/// Progress-clock objective. The clock runs while each added object's positioned-object reference
/// reports its destination filled.
/// </summary>
public class ObjectivePlaceObject : BaseObjectsObjective<BaseObject> {

	public ObjectivePlaceObject (ObjectivesManager objectivesManager) : base (objectivesManager, null, GameManager.getInstance.getTextLoader ().OBJECTIVE_PLACE_OBJECT, true)
	{
	}

	protected override bool isDone (BaseObject o)
	{
		return o.getPositionedObjectRef ().isDestinationFilled ();
	}
}
