/// <summary>
/// Objective without a progress clock that completes once every Bin passed to addBin reports
/// emptied.
/// </summary>
public class ObjectiveEmptyBins : BaseObjectsObjective<Bin> {

	public ObjectiveEmptyBins (ObjectivesManager objectivesManager) : base (objectivesManager, null, GameManager.getInstance.getTextLoader ().OBJECTIVE_EMPTY_BINS, false)
	{
	}

	public void addBin (Bin bin)
	{
		addObject (bin);
	}

	protected override bool isDone (Bin o)
	{
		return o.isEmptied ();
	}
}
