using System.Collections.Generic;

// An objective over a set of objects, done once every one of them is. With the progress clock they must stay
// so until the clock ends.
public abstract class BaseObjectsObjective<T> : BaseObjective {

	private List<T> objects = new List<T> ();
	private string message;
	private bool useProgressClock;

	protected BaseObjectsObjective (ObjectivesManager objectivesManager, BaseVehicle targetVehicle, string message, bool useProgressClock) : base (objectivesManager, targetVehicle)
	{
		this.message = message;
		this.useProgressClock = useProgressClock;
	}

	protected abstract bool isDone (T o);

	public void addObject (T o)
	{
		objects.Add (o);
	}

	public override void onActivate ()
	{
		objectivesManager.displayMessage (message);
	}

	public override void onUpdate ()
	{
		bool done = objects.TrueForAll (isDone);
		if (!useProgressClock)
		{
			if (done)
				setObjectiveFinished ();
		}
		else if (done)
			objectivesManager.startProgressClock ();
		else
			objectivesManager.stopProgressClock ();
	}

	public override void onVehicleActivated (BaseVehicle activatedVehicle)
	{
	}

	public override void onFinished ()
	{
		objectivesManager.forceCloseProgressClock ();
		setObjectiveFinished ();
	}
}
