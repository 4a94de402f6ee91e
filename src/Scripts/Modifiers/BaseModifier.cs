/*
 * Base for animations that move one float from 'from' to 'to' over 'duration' seconds. Subclasses
 * decide what apply writes. Call update once per frame, and use reset to reuse the object.
 */
using UnityEngine;

public abstract class BaseModifier {

	private float duration;
	private float from;
	private float to;
	private float secondsElapsed;

	protected BaseModifier (float duration, float from, float to)
	{
		reset (duration, from, to);
	}

	public void reset (float duration, float from, float to)
	{
		this.duration = duration;
		this.from = from;
		this.to = to;
		secondsElapsed = 0;
	}

	// true once finished
	public bool update (float deltaTime)
	{
		secondsElapsed += deltaTime;
		// A duration of zero or less finishes on the first update at 'to'. With duration 2, an
		// elapsed 0.5 s gives progress 0.25.
		float progress = 1;
		if (duration > 0)
			progress = Mathf.Clamp (secondsElapsed / duration, 0, 1);
		apply (Mathf.Lerp (from, to, progress));
		return progress >= 1;
	}

	protected abstract void apply (float value);
}
