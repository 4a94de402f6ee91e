/*
 * An objective that shows its connect-trailer text when activated and, polled every frame,
 * finishes itself once the target trailer reports it is connected.
 */
using UnityEngine;

public class ObjectiveConnectTrailer : BaseObjective {

	private BaseTrailer targetTrailer;

	private string message;

	public ObjectiveConnectTrailer (ObjectivesManager objectivesManager, BaseVehicle targetVehicle, BaseTrailer targetTrailer) : base (objectivesManager, targetVehicle)
	{
		this.targetTrailer = targetTrailer;
		message = GameManager.getInstance.getTextLoader ().OBJECTIVE_CONNECT_TRAILER;
	}

	public override void onActivate ()
	{
		objectivesManager.displayMessage (message);
	}

	public override void onUpdate ()
	{
		// setObjectiveFinished hands control to the manager, which activates the next objective or
		// completes the level.
		if (targetTrailer.isConnected ())
		{
			setObjectiveFinished ();
		}
	}

	public override void onVehicleActivated (BaseVehicle activatedVehicle)
	{
	}

	public override void onFinished ()
	{
	}
}
