/*
 * Holds a platform's destination, delay and speed, hidden from the Inspector.
 */
using UnityEngine;

public class BasePlatform : MonoBehaviour {

	[HideInInspector]
	public float destination;
	[HideInInspector]
	public float delay;
	[HideInInspector]
	public float speed;
}
