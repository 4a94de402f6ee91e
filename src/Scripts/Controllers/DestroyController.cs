/*
 * Button that restores its scale and then asks the game scene to delete the vehicle on release.
 */
using UnityEngine;

public class DestroyController : BaseController {

	public DestroyController (GameObject destroyButton, GameScene gameScene) : base (destroyButton, gameScene)
	{
	}

	public override void onGetMouseButtonUp ()
	{
		base.onGetMouseButtonUp ();
		gameScene.handleDeleteVehicle ();
	}
}
