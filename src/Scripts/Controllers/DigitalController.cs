/*
 * Virtual joystick: the pad base gives the centre and the radius, and the stick is the moving
 * button. While held, the stick follows the touch but stays inside the circle, and the scene gets
 * the offset divided by the radius. On release the stick returns to its starting spot and the
 * scene gets (0, 0).
 */
using UnityEngine;

public class DigitalController : BaseController {

	private GameObject padBase;
	private Vector3 stickPosition;

	public DigitalController (GameObject padBase, GameObject padStick, GameScene gameScene) : base (padStick, gameScene)
	{
		this.padBase = padBase;
		stickPosition = padStick.transform.localPosition;
	}

	public void onGetMouseButton (Vector2 touchPos)
	{
		Vector2 center = padBase.transform.position;
		float radius = padBase.GetComponent<Collider2D> ().bounds.extents.x;
		Vector2 offset = touchPos - center;
		// For example, radius 1 and offset (3, 4), length 5, scale down to (0.6, 0.8), so each
		// axis stays within -1 to 1.
		if (offset.magnitude > radius)
			offset = offset * (radius / offset.magnitude);
		button.transform.position = new Vector3 (center.x + offset.x, center.y + offset.y, button.transform.position.z);
		gameScene.handleDigitalController (offset.x / radius, offset.y / radius);
	}

	public override void onGetMouseButtonUp ()
	{
		base.onGetMouseButtonUp ();
		button.transform.localPosition = stickPosition;
		gameScene.handleDigitalController (0, 0);
	}
}
