/*
 * Makes an orthographic camera follow a target smoothly within bounds. SetBoundX must run first,
 * because every limit starts at 0. OnStart jumps straight to the target, and each OnUpdate moves
 * part of the way toward the clamped target. The camera's z is never changed.
 */
using UnityEngine;

public class SmoothCamera2D {

	private Camera camera;
	private Transform chaseTarget;
	private float minX;
	private float maxX;
	private float minY;
	private float maxY;

	public SmoothCamera2D (Camera camera)
	{
		this.camera = camera;
	}

	public void SetBoundX (float boundX, float boundY)
	{
		float halfHeight = camera.orthographicSize;
		// For example, size 3.6 on a 1920 by 1080 screen gives a half width of 6.4.
		float halfWidth = halfHeight * Screen.width / Screen.height;
		minX = -6.4f + halfWidth;
		// Max keeps maxX at least minX when the bound is narrower than the view, so Clamp holds
		// the camera at minX.
		maxX = Mathf.Max (minX, boundX - halfWidth);
		minY = -3.6f + halfHeight;
		maxY = Mathf.Max (minY, boundY - halfHeight);
	}

	public void SetChaseTarget (Transform chaseTarget)
	{
		this.chaseTarget = chaseTarget;
	}

	public void SetDirectPosition (Vector3 position)
	{
		camera.transform.position = clamp (position);
	}

	public void OnStart ()
	{
		SetDirectPosition (chaseTarget.position);
	}

	public void OnUpdate ()
	{
		Vector3 position = camera.transform.position;
		Vector3 target = clamp (chaseTarget.position);
		// Each frame covers 5 times deltaTime of the remaining gap, about 8% at 60 fps. A frame
		// longer than 0.2 s snaps straight to the target.
		float t = 5f * Time.deltaTime;
		camera.transform.position = new Vector3 (Mathf.Lerp (position.x, target.x, t), Mathf.Lerp (position.y, target.y, t), position.z);
	}

	private Vector3 clamp (Vector3 position)
	{
		return new Vector3 (Mathf.Clamp (position.x, minX, maxX), Mathf.Clamp (position.y, minY, maxY), camera.transform.position.z);
	}
}
