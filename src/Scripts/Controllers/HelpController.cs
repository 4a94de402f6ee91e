/*
 * Button that restores its scale and then opens the objectives window on release.
 */
using UnityEngine;

public class HelpController : BaseController {

	public HelpController (GameObject helpButton, GameScene gameScene) : base (helpButton, gameScene)
	{
	}

	public override void onGetMouseButtonUp ()
	{
		base.onGetMouseButtonUp ();
		gameScene.objectivesWindow.handleShow ();
	}
}
