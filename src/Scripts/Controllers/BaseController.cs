/*
 * Shared base for on-screen touch controls. It holds the button object and the game scene, shrinks
 * the button to 90% on press, and restores the saved scale on release. It also stores a finger ID,
 * which starts at -1.
 */
using UnityEngine;

public abstract class BaseController {

	protected GameObject button;
	protected GameScene gameScene;

	private int fingerID = -1;
	private Vector3 normalScale;

	protected BaseController (GameObject button, GameScene gameScene)
	{
		this.button = button;
		this.gameScene = gameScene;
	}

	public virtual void onGetMouseButtonDown ()
	{
		// The scale is saved on every press. A second press before release would save the shrunk
		// size.
		normalScale = button.transform.localScale;
		button.transform.localScale = normalScale * 0.9f;
	}

	public virtual void onGetMouseButtonUp ()
	{
		button.transform.localScale = normalScale;
	}

	public void setFingerID (int fingerID)
	{
		this.fingerID = fingerID;
	}

	public int getFingerID ()
	{
		return fingerID;
	}
}
