/*
 * Moves a platform back and forth on x between its start position and destination. At each end it
 * stops with direction 0, waits delay seconds, then reverses. Velocity is recomputed every frame
 * as speed times direction.
 */
using UnityEngine;

public class PlatformHorizontal : BasePlatform {

	private int direction = 1;

	private bool reachedDesination = false;
	private int nextDirection;
	private float initialX;
	private float secondsElapsed = 0;

	private Rigidbody2D body;

	void Awake ()
	{
		initialX = transform.position.x;
		body = GetComponent<Rigidbody2D> ();
	}

	void Update ()
	{
		if (direction == 1)
		{
			if (transform.position.x >= destination)
			{
				direction = 0;
				nextDirection = -1;
			}
		}
		else if (direction == -1)
		{
			if (transform.position.x <= initialX)
			{
				direction = 0;
				nextDirection = 1;
			}
		}
		else
		{
			// Only the paused state counts time; the timer resets when movement resumes.
			secondsElapsed += Time.deltaTime;
			if (secondsElapsed >= delay)
			{
				secondsElapsed = 0;
				direction = nextDirection;
			}
		}

		body.velocity = new Vector2 (speed * direction, 0);
	}
}
