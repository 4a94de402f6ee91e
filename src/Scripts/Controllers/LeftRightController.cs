/*
 * Two-way button. While held, a touch right of the container's position sends 1 to the scene and
 * any other touch sends -1. Release stops the current vehicle.
 */
using UnityEngine;

public class LeftRightController : BaseController {

	public LeftRightController (GameObject container, GameObject leftButton, GameObject rightButton, GameScene gameScene) : base (container, gameScene)
	{
	}

	public void onGetMouseButton (Vector2 touchPos)
	{
		if (touchPos.x > button.transform.position.x)
			gameScene.handleLeftRightController (1);
		else
			gameScene.handleLeftRightController (-1);
	}

	public override void onGetMouseButtonUp ()
	{
		base.onGetMouseButtonUp ();
		gameScene.stopCurrentVehicle ();
	}
}
