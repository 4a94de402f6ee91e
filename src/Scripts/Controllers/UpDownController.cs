/*
 * Two-way button. While held, a touch above the container's position sends 1 to the scene's
 * up/down handler and any other touch sends -1. Release stops the current vehicle's line.
 */
using UnityEngine;

public class UpDownController : BaseController {

	public UpDownController (GameObject container, GameObject upButton, GameObject downButton, GameScene gameScene) : base (container, gameScene)
	{
	}

	public void onGetMouseButton (Vector2 touchPos)
	{
		if (touchPos.y > button.transform.position.y)
			gameScene.handleUpDownController (1);
		else
			gameScene.handleUpDownController (-1);
	}

	public override void onGetMouseButtonUp ()
	{
		base.onGetMouseButtonUp ();
		gameScene.stopCurrentVehicleLine ();
	}
}
