/// <summary>
/// Objective to drive one vehicle into a target area and hold it there. Activation shows the
/// message and moves the scene's target sensor to the target point. Each update starts the
/// manager's progress clock while that vehicle is inside the sensor and stops it otherwise.
/// onFinished closes the clock before marking the objective finished.
/// </summary>
public class ObjectiveDriveVehicle : BaseObjective {

	private float targetX;
	private float targetY;
	private VehicleTargetSensor targetSensor;

	private string message;

	public ObjectiveDriveVehicle (ObjectivesManager objectivesManager, BaseVehicle targetVehicle, float targetX, float targetY) : base (objectivesManager, targetVehicle)
	{
		this.targetX = targetX;
		this.targetY = targetY;
		targetSensor = gameScene.targetSensor;
		message = GameManager.getInstance.getTextLoader ().OBJECTIVE_DRIVE_VEHICLE;
	}

	public override void onActivate ()
	{
		objectivesManager.displayMessage (message);
		objectivesManager.setSensorTarget (targetX, targetY, targetVehicle.getVehicleID ());
	}

	public override void onUpdate ()
	{
		if (targetSensor.isVehicleInside (targetVehicle))
			objectivesManager.startProgressClock ();
		else
			objectivesManager.stopProgressClock ();
	}

	public override void onVehicleActivated (BaseVehicle activatedVehicle)
	{
		// The pointer is shown only while the target vehicle is the one under control.
		if (activatedVehicle == targetVehicle)
			objectivesManager.getPointer ().activate ();
		else
			objectivesManager.getPointer ().deactivate ();
	}

	public override void onFinished ()
	{
		objectivesManager.forceCloseProgressClock ();
		setObjectiveFinished ();
	}
}
