/*
 * Shows a tip image loaded by ID, centred on the camera. It animates scale and alpha in from zero
 * and back out, with a woosh sound on every open and close. Touches and hideTipIfShown close it
 * only when it is shown, and handleShow toggles it.
 */
using UnityEngine;

public class TipWindow : CustomMonoBehaviour {

	public SpriteRenderer tipRenderer;
	public GlobalGameAudioManager audioManager;

	private bool displayed = false;
	private ScaleModifier3D scaleModifier;
	private AlphaModifier alphaModifier;

	private Vector3 tempPosition;

	private SpriteRenderer spriteRenderer;

	void Awake ()
	{
		spriteRenderer = gameObject.GetComponent<SpriteRenderer> ();

		scaleModifier = new ScaleModifier3D (transform, 0.3f, 0, 1);
		alphaModifier = new AlphaModifier (spriteRenderer, 0.3f, 0, 1);

		tempPosition = transform.position;
	}
	
	void Update () 
	{
		updateModifiers ();
	}

	public void setTip (int tipID)
	{
		// Example: tipID 4 loads gfx/game/tips/4; if no sprite is found there, the renderer's
		// sprite becomes null.
		tipRenderer.sprite = Resources.Load<Sprite> ("gfx/game/tips/" + tipID);
	}

	public void showTip ()
	{
		open ();
	}

	public void hideTipIfShown ()
	{
		if (displayed)
		{
			close ();
		}
	}

	public void handleOnSceneTouch ()
	{
		if (displayed)
		{
			close ();
		}
	}

	private void open ()
	{
		audioManager.playWooshSound ();

		clearModifiers ();

		transform.parent = Camera.main.transform;

		setPosition (0, 0);

		// Unlike close, open always starts from zero scale and alpha instead of the current
		// values.
		scaleModifier.reset (0.5f, 0, 1);
		alphaModifier.reset (0.5f, 0, 1);

		registerModifier (alphaModifier);
		registerModifier (scaleModifier);

		displayed = true;
	}

	public void close ()
	{
		audioManager.playWooshSound ();

		clearModifiers ();

		transform.parent = null;

		scaleModifier.reset (0.5f, transform.localScale.x, 0);
		alphaModifier.reset (0.5f, spriteRenderer.color.a, 0);

		registerModifier (alphaModifier);
		registerModifier (scaleModifier);

		displayed = false;
	}

	public void handleShow ()
	{
		if (displayed)
			close ();
		else
			open ();
	}

	private void setPosition (float x, float y)
	{
		tempPosition.x = x;
		tempPosition.y = y;
		tempPosition.z = 1;
		transform.localPosition = tempPosition;
	}

	public void setActive (bool act)
	{
		gameObject.SetActive (act);
	}
}
