/*
 * Brick that breaks on the first collision whose relative speed reaches breakingSpeed. It then
 * deactivates its object.
 */
using UnityEngine;

public class Brick : MonoBehaviour {

	public float breakingSpeed = 2;

	private bool broken = false;

	void OnCollisionEnter2D (Collision2D collision)
	{
		if (!broken && collision.relativeVelocity.magnitude >= breakingSpeed)
		{
			broken = true;
			gameObject.SetActive (false);
		}
	}

	public bool isBroken ()
	{
		return broken;
	}
}
