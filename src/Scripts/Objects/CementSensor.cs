using UnityEngine;

// The cement's surface: each drop of cement raises it; full at maxY.
public class CementSensor : MonoBehaviour {

	private const float STEP = 0.1f;

	private float maxY;

	public void setMaxY (float maxY)
	{
		this.maxY = maxY;
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (!isFull () && other.gameObject.CompareTag ("cement"))
		{
			Destroy (other.gameObject);
			transform.Translate (0, STEP, 0);
		}
	}

	public bool isFull ()
	{
		return transform.position.y >= maxY - STEP / 2;
	}
}
