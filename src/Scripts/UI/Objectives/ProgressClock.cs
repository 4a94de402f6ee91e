/*
 * A countdown clock for an objective. open shows 3, animates in, starts a 6-second fill and plays
 * the timer sound. Update then steps 3, 2, 1, 0 about once a second and, shortly after 0, finishes
 * the current objective and closes. passObjectivesManager must be called before open or close,
 * since both use the audio manager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ProgressClock : CustomMonoBehaviour {

	public Image image;
	public TextMeshPro timerText;

	private bool displayed = false;
	private ScaleModifier3D scaleModifier;
	private AlphaModifier alphaModifier;
	private SpriteRenderer spriteRenderer;
	private ImageFillModifier imageFillModifier;

	private float secondsElapsed = 0;
	private int currentSecond = 0;

	private ObjectivesManager objectivesManager;
	private GlobalGameAudioManager audioManager;

	void Awake ()
	{
		spriteRenderer = gameObject.GetComponent<SpriteRenderer> ();

		scaleModifier = new ScaleModifier3D (transform, 0.3f, 0, 1);
		alphaModifier = new AlphaModifier (spriteRenderer, 0.3f, 0, 1);
		// Built with a duration of 5, but open resets it to 6 before each use.
		imageFillModifier = new ImageFillModifier (image, 5, 0, 1);
	}

	void Update () 
	{
		updateModifiers ();

		if (displayed)
		{
			secondsElapsed += Time.deltaTime;

			if (secondsElapsed >= 1)
			{
				switch (currentSecond)
				{
				case 3:
					timerText.text = "2";
					currentSecond = 2;
					secondsElapsed = 0;
					break;
				case 2:
					timerText.text = "1";
					currentSecond = 1;
					secondsElapsed = 0;
					break;
				case 1:
					timerText.text = "0";
					currentSecond = -1;
					// Starting at 0.8 instead of 0 makes the last step fire about 0.2 seconds
					// later, in the -1 case.
					secondsElapsed = 0.8f;
					break;
				case -1:
					objectivesManager.setCurrentObjectiveFinished ();
					close ();
					break;
				}
			}
		}
	}

	public void passObjectivesManager (ObjectivesManager objectivesManager, GlobalGameAudioManager audioManager)
	{
		this.objectivesManager = objectivesManager;
		this.audioManager = audioManager;
	}

	public void open ()
	{
		timerText.text = "3";
		secondsElapsed = 0;
		currentSecond = 3;

		clearModifiers ();

		scaleModifier.reset (0.5f, transform.localScale.x, 1);
		alphaModifier.reset (0.5f, spriteRenderer.color.a, 1);
		imageFillModifier.reset (6, 0, 1);

		registerModifier (alphaModifier);
		registerModifier (scaleModifier);
		registerModifier (imageFillModifier);

		audioManager.playTimerSound ();

		displayed = true;
	}

	public void close ()
	{
		clearModifiers ();

		scaleModifier.reset (0.3f, transform.localScale.x, 0);
		alphaModifier.reset (0.3f, spriteRenderer.color.a, 0);

		registerModifier (alphaModifier);
		registerModifier (scaleModifier);

		audioManager.stopTimerSound ();

		displayed = false;
	}
}
