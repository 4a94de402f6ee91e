/*
 * Each "cement"-tagged object entering the trigger is destroyed and raises the sensor by 0.1. This
 * stops once y reaches maxY minus 0.05.
 */
using UnityEngine;

public class CementSensor : MonoBehaviour {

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
			transform.Translate (0, 0.1f, 0);
		}
	}

	public bool isFull ()
	{
		return transform.position.y >= maxY - 0.05f;
	}
}
