/*
 * Snaps a bridge into a marked spot. setGhostPosition stores the spot and draws a faded ghost
 * there. Once the bridge comes within 0.3 units of that spot, every later frame pins it there,
 * upright and with zero velocity.
 */
using com.zenmevio.constructioncity2;
using UnityEngine;

public class Bridge : MonoBehaviour {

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
		// placed is never cleared here, so one close pass locks the bridge for good.
		if (!placed && Vector3.Distance (transform.position, ghostPosition) < 0.3f)
			placed = true;

		if (placed)
		{
			transform.position = ghostPosition;
			transform.rotation = Quaternion.identity;
			body.velocity = Vector2.zero;
		}
	}
}
