/*
 * Button that restores its scale and then calls the menu controller's onBackButtonPressed on
 * release.
 */
using UnityEngine;

public class PauseController : BaseController {

	public PauseController (GameObject pauseButton, GameScene gameScene) : base (pauseButton, gameScene)
	{
	}

	public override void onGetMouseButtonUp ()
	{
		base.onGetMouseButtonUp ();
		gameScene.getMenuController ().onBackButtonPressed ();
	}
}
