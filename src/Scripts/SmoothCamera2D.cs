using UnityEngine;

// Follows its target smoothly, inside the level's walls.
public class SmoothCamera2D {

	private const float LEFT_WALL = -6.4f;
	private const float BOTTOM_WALL = -3.6f;
	private const float SMOOTHNESS = 5f;

	private Camera camera;
	private Transform chaseTarget;
	private float minX, maxX, minY, maxY;

	public SmoothCamera2D (Camera camera)
	{
		this.camera = camera;
	}

	public void SetBoundX (float boundX, float boundY)
	{
		float halfHeight = camera.orthographicSize;
		float halfWidth = halfHeight * Screen.width / Screen.height;
		minX = LEFT_WALL + halfWidth;
		maxX = Mathf.Max (minX, boundX - halfWidth);
		minY = BOTTOM_WALL + halfHeight;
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
		float t = SMOOTHNESS * Time.deltaTime;
		camera.transform.position = new Vector3 (Mathf.Lerp (position.x, target.x, t), Mathf.Lerp (position.y, target.y, t), position.z);
	}

	private Vector3 clamp (Vector3 position)
	{
		return new Vector3 (Mathf.Clamp (position.x, minX, maxX), Mathf.Clamp (position.y, minY, maxY), camera.transform.position.z);
	}
}
