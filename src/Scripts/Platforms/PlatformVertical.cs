/*
 * Vertical counterpart: the platform rises from its start y to destination, waits delay seconds at
 * each end, then reverses. Velocity is set each frame to speed times direction, so a direction of
 * 0 holds it still.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class PlatformVertical : BasePlatform {

	private int direction = 1;

	private bool reachedDesination = false;
	private int nextDirection;
	private float initialY;
	private float secondsElapsed = 0;

	private Rigidbody2D body;

	void Awake ()
	{
		initialY = transform.position.y;
		body = GetComponent<Rigidbody2D> ();
	}

	void Update ()
	{
		if (direction == 1)
		{
			if (transform.position.y >= destination)
			{
				direction = 0;
				nextDirection = -1;
			}
		}
		else if (direction == -1)
		{
			if (transform.position.y <= initialY)
			{
				direction = 0;
				nextDirection = 1;
			}
		}
		else
		{
			secondsElapsed += Time.deltaTime;
			if (secondsElapsed >= delay)
			{
				secondsElapsed = 0;
				direction = nextDirection;
			}
		}

		// Example: with speed 2, moving down gives a y velocity of -2.
		body.velocity = new Vector2 (0, speed * direction);
	}
}
