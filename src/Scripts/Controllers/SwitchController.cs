/*
 * Button that restores its scale and then asks the game scene to switch vehicle on release.
 */
using UnityEngine;

public class SwitchController : BaseController {

	public SwitchController (GameObject switchButton, GameScene gameScene) : base (switchButton, gameScene)
	{
	}

	public override void onGetMouseButtonUp ()
	{
		base.onGetMouseButtonUp ();
		gameScene.handleSwitchVehicle ();
	}
}
