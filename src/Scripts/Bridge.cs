using com.zenmevio.constructioncity2;
using UnityEngine;

// A bridge part: brought near its ghost it snaps into place and stays there, still.
public class Bridge : MonoBehaviour {

	private const float SNAP_DISTANCE = 0.3f;

	private Rigidbody2D body;
	private Vector3 ghostPosition;
	private bool placed = false;

	void Awake ()
	{
		body = GetComponent<Rigidbody2D> ();
	}

	public void setGhostPosition (float x, float y)
	{
		ghostPosition = new Vector3 (x, y, transform.position.z);
		Utils.createGhost (GetComponent<SpriteRenderer> (), x, y);
	}

	void Update ()
	{
		if (!placed && Vector3.Distance (transform.position, ghostPosition) < SNAP_DISTANCE)
			placed = true;

		if (placed)
		{
			transform.position = ghostPosition;
			transform.rotation = Quaternion.identity;
			body.velocity = Vector2.zero;
		}
	}
}
