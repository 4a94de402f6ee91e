using UnityEngine;

// A fire (its parent) that grows by one every increaseFireEverySeconds; each drop of water puts it out by one.
public class FireSensor : MonoBehaviour {

	private const int MAX_FIRE_SIZE = 5;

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
		if (fireSize > 0 && fireSize < MAX_FIRE_SIZE)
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
		transform.parent.localScale = Vector3.one * (fireSize * 0.5f);
	}

	public bool isExtinguished ()
	{
		return fireSize == 0;
	}
}
