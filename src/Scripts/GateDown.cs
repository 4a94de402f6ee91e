/*
 * Mirror of the upward gate. Activation drives the body down until it is 1.5 units below its start
 * height, and deactivation drives it back up to the start. Here direction 1 means moving down.
 */
using UnityEngine;

public class GateDown : BaseActivatedFeature {

	public Rigidbody2D mainBody;
	public AudioSource gateAudio;

	private bool openned = false;
	private bool gateAudioPlaying = false;

	private float initialY;

	private int direction = 0;

	void Start ()
	{
		if (!GameManager.getInstance.SETTING_SOUND_ENABLED)
			gateAudio.mute = true;

		initialY = transform.position.y;
	}

	void Update ()
	{
		if (direction == 1)
		{
			if (transform.position.y <= initialY - 1.5f)
			{
				mainBody.velocity = new Vector2 (0, 0);
				stopGateAudio ();
			}
		}
		else
		{
			// Also runs while direction is 0, so an untouched gate keeps its velocity zeroed at
			// the start height.
			if (transform.position.y >= initialY)
			{
				mainBody.velocity = new Vector2 (0, 0);
				stopGateAudio ();
			}
		}
	}

	public override void onButtonActivated ()
	{
		startGateAudio ();
		mainBody.velocity = new Vector2 (0, -1);
		direction = 1;
	}

	public override void onButtonDeactivated ()
	{
		startGateAudio ();
		mainBody.velocity = new Vector2 (0, 1);
		direction = -1;
	}

	private void startGateAudio ()
	{
		if (!gateAudioPlaying)
		{
			gateAudio.Play ();
			gateAudioPlaying = true;
		}
	}

	private void stopGateAudio ()
	{
		if (gateAudioPlaying)
		{
			gateAudio.Stop ();
			gateAudioPlaying = false;
		}
	}
}
