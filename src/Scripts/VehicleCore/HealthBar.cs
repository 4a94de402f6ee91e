/*
 * Keeps a health bar 0.5 units above its parent without letting it rotate, and shrinks the bar's x
 * scale by a given amount, clamped at zero.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {

	public Transform healthTransform;

	private Transform parent;
	private Vector2 tempScale;
	private Vector2 tempPos;
	private Quaternion initialRotation;

	void Awake ()
	{
		parent = transform.parent;
		initialRotation = transform.rotation;
	}

	void Start () 
	{
	}
	
	/// <summary>
	/// LateUpdate runs after the parent has moved this frame, and restoring the saved rotation
	/// cancels the parent's spin.
	/// </summary>
	void LateUpdate () 
	{
		tempPos = parent.position;
		tempPos.y += 0.5f;
		transform.position = tempPos;
		transform.rotation = initialRotation;
	}

	public void reduceHealthPercentage (float percentage)
	{
		tempScale = healthTransform.localScale;

		if (tempScale.x > 0)
		{
			// The amount is subtracted straight from the scale: 0.3 minus 0.5 clamps to 0 rather
			// than -0.2.
			tempScale.x -= percentage;
			if (tempScale.x < 0)
				tempScale.x = 0;
			healthTransform.localScale = tempScale;
		}
		else
		{
			tempScale.x = 0;
			healthTransform.localScale = tempScale;
		}
	}
}
