using UnityEngine;

public class LeftRightController : BaseController {

	public LeftRightController (GameObject container, GameObject leftButton, GameObject rightButton, GameScene gameScene) : base (container, gameScene)
	{
	}

	public void onGetMouseButton (Vector2 touchPos)
	{
		gameScene.handleLeftRightController (touchPos.x > button.transform.position.x ? 1 : -1);
	}

	public override void onGetMouseButtonUp ()
	{
		base.onGetMouseButtonUp ();
		gameScene.stopCurrentVehicle ();
	}
}
