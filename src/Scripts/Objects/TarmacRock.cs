/*
 * Rock that flattens once, to 30% of its height, when a Roller enters its trigger.
 */
using UnityEngine;

public class TarmacRock : MonoBehaviour {

	private bool flat = false;

	void OnTriggerEnter2D (Collider2D other)
	{
		if (!flat && other.GetComponent<Roller> () != null)
		{
			flat = true;
			Vector3 scale = transform.localScale;
			scale.y *= 0.3f;
			transform.localScale = scale;
		}
	}

	public bool isFlat ()
	{
		return flat;
	}
}
