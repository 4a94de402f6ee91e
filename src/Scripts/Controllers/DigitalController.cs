using UnityEngine;

// A pad: the stick follows the finger inside the pad's base.
public class DigitalController : BaseController {

	private GameObject padStick;
	private Vector3 stickPosition;

	public DigitalController (GameObject padBase, GameObject padStick, GameScene gameScene) : base (padBase, gameScene)
	{
		this.padStick = padStick;
		stickPosition = padStick.transform.localPosition;
	}

	public void onGetMouseButton (Vector2 touchPos)
	{
		Vector2 center = button.transform.position;
		float radius = button.GetComponent<Collider2D> ().bounds.extents.x;
		Vector2 offset = touchPos - center;
		if (offset.magnitude > radius)
			offset = offset * (radius / offset.magnitude);
		padStick.transform.position = new Vector3 (center.x + offset.x, center.y + offset.y, padStick.transform.position.z);
		gameScene.handleDigitalController (offset.x / radius, offset.y / radius);
	}

	public override void onGetMouseButtonUp ()
	{
		base.onGetMouseButtonUp ();
		padStick.transform.localPosition = stickPosition;
		gameScene.handleDigitalController (0, 0);
	}
}
