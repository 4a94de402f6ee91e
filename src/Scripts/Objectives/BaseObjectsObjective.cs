/*
 * Base for objectives that watch a list of objects, with isDone deciding each one. Without a
 * progress clock, the objective finishes on the first update where every object is done. With a
 * clock, the clock runs while all are done and stops otherwise, and onFinished closes it. Vehicle
 * switches are ignored.
 */
using System.Collections.Generic;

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
		// An empty list counts as done, so a clock-free objective with no objects finishes on its
		// first update.
		bool done = true;
		foreach (T o in objects)
		{
			if (!isDone (o))
				done = false;
		}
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
