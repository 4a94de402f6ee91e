/*
 * Modifier that sets the same scale on all three axes, e.g. 0.5 gives (0.5, 0.5, 0.5).
 */
using UnityEngine;

public class ScaleModifier3D : BaseModifier {

	private Transform transform;

	public ScaleModifier3D (Transform transform, float duration, float from, float to) : base (duration, from, to)
	{
		this.transform = transform;
	}

	protected override void apply (float value)
	{
		transform.localScale = new Vector3 (value, value, value);
	}
}
