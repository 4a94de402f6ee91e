/// <summary>
/// Objective for the given Roller that completes, without a progress clock, once every added
/// TarmacRock is flat.
/// </summary>
public class ObjectiveTarmacRolling : BaseObjectsObjective<TarmacRock> {

	public ObjectiveTarmacRolling (ObjectivesManager objectivesManager, Roller roller) : base (objectivesManager, roller, GameManager.getInstance.getTextLoader ().OBJECTIVE_TARMAC_ROLLING, false)
	{
	}

	protected override bool isDone (TarmacRock o)
	{
		return o.isFlat ();
	}
}
