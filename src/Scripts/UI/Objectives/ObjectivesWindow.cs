/*
 * A message panel centred on the camera that animates in and out through scale and alpha modifiers
 * updated each frame. displayMessage sets the text and opens the panel, scene touches close it,
 * and handleShow toggles it. The panel starts counted as displayed. The first open snaps into
 * place without animating; later opens hide any shown tip and grow from the current scale and
 * alpha.
 */
using UnityEngine;
using TMPro;

public class ObjectivesWindow : CustomMonoBehaviour {

	public TextMeshPro text;
	public TipWindow tipWindow;

	private ScaleModifier3D scaleModifier;
	private AlphaModifier alphaModifier;

	private Vector3 tempPosition;

	private SpriteRenderer spriteRenderer;

	private bool displayed = true;

	private int timesRunned = 0;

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

	public void displayMessage (string message)
	{
		text.text = message;
		open ();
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
		if (timesRunned > 0)
			tipWindow.hideTipIfShown ();

		clearModifiers ();

		// Parenting to the camera with local position (0,0,1) keeps the panel centred in view;
		// close detaches it so it stays where it is in the world.
		transform.parent = Camera.main.transform;

		setPosition (0, 0);

		if (timesRunned > 0)
		{
			scaleModifier.reset (0.5f, transform.localScale.x, 1);
			alphaModifier.reset (0.5f, spriteRenderer.color.a, 1);

			registerModifier (alphaModifier);
			registerModifier (scaleModifier);
		}

		displayed = true;
		timesRunned++;
	}

	private void close ()
	{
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
