/*
 * Catch button with two modes. In pressing mode, the default, it catches while held and releases
 * when the finger lifts or slides off the sprite. Otherwise each press toggles between catching
 * and releasing. Both paths report to the game scene.
 */
using UnityEngine;

public class CatchController : BaseController {

	private SpriteRenderer spriteRenderer;
	private bool pressingMode = true;
	private bool caught = false;

	public CatchController (GameScene gameScene, SpriteRenderer spriteRenderer) : base (spriteRenderer.gameObject, gameScene)
	{
		this.spriteRenderer = spriteRenderer;
	}

	public override void onGetMouseButtonDown ()
	{
		base.onGetMouseButtonDown ();
		// In pressing mode every press catches; in toggle mode a press while caught releases
		// instead.
		if (pressingMode || !caught)
		{
			caught = true;
			gameScene.handleCatchButton ();
		}
		else
			release ();
	}

	public void onGetMouseButton (Vector2 touchPos)
	{
		if (pressingMode && caught && !spriteRenderer.bounds.Contains (touchPos))
			release ();
	}

	public override void onGetMouseButtonUp ()
	{
		base.onGetMouseButtonUp ();
		if (pressingMode && caught)
			release ();
	}

	private void release ()
	{
		caught = false;
		gameScene.handleCatchButtonUp ();
	}

	public void setSprite (Sprite sprite)
	{
		spriteRenderer.sprite = sprite;
	}

	public void setPressingMode (bool pressingMode)
	{
		this.pressingMode = pressingMode;
	}
}
