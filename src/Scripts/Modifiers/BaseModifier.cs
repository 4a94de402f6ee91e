using UnityEngine;

// Animates a value from..to over a duration.
public abstract class BaseModifier {

	private float duration, from, to;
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
		float progress = duration > 0 ? Mathf.Clamp (secondsElapsed / duration, 0, 1) : 1;
		apply (Mathf.Lerp (from, to, progress));
		return progress >= 1;
	}

	protected abstract void apply (float value);
}
