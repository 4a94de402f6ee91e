/*
 * Fire that grows one size every increaseFireEverySeconds seconds, up to 5. Each "water"-tagged
 * object entering the trigger is destroyed and shrinks the fire by one.
 */
using UnityEngine;

public class FireSensor : MonoBehaviour {

	[HideInInspector]
	public int increaseFireEverySeconds;

	private int fireSize = 1;
	private float secondsElapsed = 0;

	void Awake ()
	{
		setFireSize (fireSize);
	}

	void Update ()
	{
		// Growth only runs between sizes 1 and 4, so a fire at 0 stays out.
		if (fireSize > 0 && fireSize < 5)
		{
			secondsElapsed += Time.deltaTime;
			if (secondsElapsed >= increaseFireEverySeconds)
			{
				secondsElapsed = 0;
				setFireSize (fireSize + 1);
			}
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (fireSize > 0 && other.gameObject.CompareTag ("water"))
		{
			Destroy (other.gameObject);
			setFireSize (fireSize - 1);
		}
	}

	private void setFireSize (int fireSize)
	{
		this.fireSize = fireSize;
		// The parent's scale is 0.5 per size, e.g. size 3 gives 1.5.
		transform.parent.localScale = Vector3.one * (fireSize * 0.5f);
	}

	public bool isExtinguished ()
	{
		return fireSize == 0;
	}
}
