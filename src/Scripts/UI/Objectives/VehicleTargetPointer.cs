/*
 * Each frame, after Update, puts an arrow 0.5 units inside the screen edge on the target's side
 * and mirrors it by x scale. The arrow shows only while activated and while the target x is more
 * than half a screen width from the camera.
 */
using UnityEngine;

public class VehicleTargetPointer : MonoBehaviour {

	public GameObject arrow;

	private float targetX;
	private bool activated = false;

	public GameObject getGameObject ()
	{
		return gameObject;
	}

	public void setTarget (float targetX)
	{
		this.targetX = targetX;
	}

	public void activate ()
	{
		activated = true;
	}

	public void deactivate ()
	{
		activated = false;
	}

	void LateUpdate ()
	{
		Vector3 cameraPosition = Camera.main.transform.position;
		float halfWidth = GameManager.getInstance.screenHalfWidth;
		float distance = targetX - cameraPosition.x;
		float side = -1;
		// A target exactly at the camera's x counts as being to the left.
		if (distance > 0)
			side = 1;
		arrow.SetActive (activated && Mathf.Abs (distance) > halfWidth);
		arrow.transform.position = new Vector3 (cameraPosition.x + side * (halfWidth - 0.5f), cameraPosition.y, arrow.transform.position.z);
		arrow.transform.localScale = new Vector3 (side, 1, 1);
	}
}
