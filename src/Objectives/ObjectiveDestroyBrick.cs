/// <summary>
/// Objective with no target vehicle and no progress clock that completes once every added Brick
/// reports broken.
/// </summary>
public class ObjectiveDestroyBrick : BaseObjectsObjective<Brick> {

	public ObjectiveDestroyBrick (ObjectivesManager objectivesManager) : base (objectivesManager, null, GameManager.getInstance.getTextLoader ().OBJECTIVE_DESTROY_BRICK, false)
	{
	}

	protected override bool isDone (Brick o)
	{
		return o.isBroken ();
	}
}
