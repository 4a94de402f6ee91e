/*
 * Sets up the end-of-level menu's buttons, text and layout for each outcome, using localized
 * strings. Awake sets the skip label and uses the secondary font for certain language codes. It
 * shows the skip button only for numbered levels below worldID*24, and a level named temp returns
 * before that choice is made.
 */
using UnityEngine;
using TMPro;

public class MenuWindow : MonoBehaviour {

	public GameObject back;
	public GameObject restart;
	public GameObject exit;
	public GameObject share;
	public GameObject skip;

	public Sprite exitSprite;
	public Sprite nextSprite;

	public SpriteRenderer backRenderer;

	public TextMeshPro text;
	public TextMeshPro skipText;

	private TextLoader textLoader;
	private GameManager gameManager;

	void Awake ()
	{
		gameManager = GameManager.getInstance;
		textLoader = gameManager.getTextLoader ();

		skipText.text = textLoader.SKIP_LEVEL;
		if (gameManager.SETTING_LANGUAGE == "sp" || gameManager.SETTING_LANGUAGE == "de" || gameManager.SETTING_LANGUAGE == "tl" || gameManager.SETTING_LANGUAGE == "tr" || gameManager.SETTING_LANGUAGE == "po")
			skipText.font = gameManager.secondaryFont;

		if (gameManager.SETTING_LANGUAGE == "ru")
		{
			skipText.font = gameManager.secondaryFont;
			// Russian also gets a smaller skip label on top of the secondary font.
			skipText.fontSize = 2.5f;
		}
		
		if (gameManager.levelToLoad == "temp")
		{
			return;
		}

		// Example: in world 2 the bound is 48, so level 47 shows the skip button and level 48
		// hides it. A non-numeric name other than temp makes int.Parse throw.
		if (int.Parse (gameManager.levelToLoad) < gameManager.worldID*24)
		{
			prepareSkipText ();
			skip.SetActive (true);
		}
		else
		{
			skip.SetActive (false);
		}
	}

	public void setNextLevelMode ()
	{
		// On completion the back slot becomes a next button: its sprite is swapped and it is moved
		// to the right.
		backRenderer.sprite = nextSprite;
		text.text = textLoader.LEVEL_COMPLETED;

		share.SetActive (true);
		skip.SetActive (false);

		text.transform.localPosition = new Vector2 (0, 1.1f);
		back.transform.localPosition = new Vector2 (2.1f, -0.35f);
		restart.transform.localPosition = new Vector2 (0, -0.35f);
		exit.transform.localPosition = new Vector2 (-2.1f, -0.35f);
	}

	public void setLevelFailedMode ()
	{
		// On a temp level this returns before anything is set, so the failed text and layout are
		// not applied.
		if (gameManager.levelToLoad == "temp")
		{
			return;
		}

		if (int.Parse(gameManager.levelToLoad) < gameManager.worldID*24)
		{
			prepareSkipText ();
			skip.SetActive (true);
		}

		back.SetActive (false);

		text.transform.localPosition = new Vector2 (0, 1.1f);
		restart.transform.localPosition = new Vector2 (1.3f, -0.35f);
		exit.transform.localPosition = new Vector2 (-1.3f, -0.35f);

		text.text = textLoader.LEVEL_FAILED;
	}

	public void setWorldCompleteMode ()
	{
		back.SetActive (false);
		share.SetActive (true);
		skip.SetActive (false);

		text.transform.localPosition = new Vector2 (0, 1.1f);
		restart.transform.localPosition = new Vector2 (1.3f, -0.35f);
		exit.transform.localPosition = new Vector2 (-1.3f, -0.35f);

		text.text = textLoader.LEVEL_WORLD_COMPLETED;
	}

	public void setBonusMode ()
	{
		back.SetActive (false);

		restart.transform.localPosition = new Vector2 (1.3f, -1.2f);
		exit.transform.localPosition = new Vector2 (-1.3f, -1.2f);

		text.text = textLoader.LEVEL_COMPLETED;
	}

	public void prepareSkipText ()
	{
		// The $ placeholder in the localized string is replaced with skipLevelCount.
		skipText.text = textLoader.SKIP_LEVEL.Replace ("$", gameManager.skipLevelCount.ToString());
	}
}
