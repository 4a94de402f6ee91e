/*
 * Base for level objectives. The constructor binds the manager and scene and registers the
 * objective with its target vehicle, if there is one. setObjectiveFinished marks the objective
 * met, advances the manager, unregisters from the vehicle and asks the scene to update its destroy
 * button.
 */
using UnityEngine;

public abstract class BaseObjective  {

	protected bool meetObjectiveConditions = false;
	protected ObjectivesManager objectivesManager;
	protected BaseVehicle targetVehicle;
	protected GameScene gameScene;

	public abstract void onActivate ();
	public abstract void onUpdate ();
	public abstract void onFinished ();
	public abstract void onVehicleActivated (BaseVehicle activatedVehicle);

	public BaseObjective (ObjectivesManager objectivesManager, BaseVehicle targetVehicle)
	{
		this.objectivesManager = objectivesManager;
		gameScene = objectivesManager.gameScene;

		if (targetVehicle != null)
		{
			this.targetVehicle = targetVehicle;
			this.targetVehicle.addObjective ();
		}
	}

	protected void setObjectiveFinished ()
	{
		meetObjectiveConditions = true;
		// The manager is told first, so the next objective's onActivate runs before this vehicle's
		// objective is removed.
		objectivesManager.onObjectiveComplete ();

		if (targetVehicle != null)
			targetVehicle.removeObjective ();

		GameReferencesManager.getInstance.getGameScene ().deactivateDestroyButtonIfNeeded ();
	}
}
