/*
 * Runs the world map. Each onUpdate calls handleTouch, which hit-tests the pointer against 2D
 * colliders and acts on the collider's name. Pressing a world only shows its button as pressed;
 * dragging over empty space scrolls the map; releasing over a world opens its level list.
 * LateUpdate then clamps this object's position to a fixed box. The levelSelectionOpened flag is
 * set when a level or bonus window opens and cleared when it closes. It switches handleTouch
 * between map input and window input, and it decides what the back button does.
 */
using UnityEngine;
using TMPro;

public class MapScene : BaseScene
{
    /// <summary>
    /// Turns pointer movement in screen pixels into world units for the map drag. A 100-pixel swipe
    /// moves the map 1 unit.
    /// </summary>
    private float mouseSensitivity = 0.01f;

    /// <summary>
    /// displayLevelSelectionWindow, displayBonusWindow and hideLevelSelectionWindow always toggle
    /// this window and worldsLayer as opposites, so only one of them is active at a time.
    /// </summary>
    public LevelSelectionWindow levelSelectionWindow;
    public GameObject worldsLayer;

    /// <summary>
    /// handleTouch sends each of these buttons press, move and release calls. The collider name
    /// matched there must belong to the button it forwards to.
    /// </summary>
    public WorldTextButton mountains;
    public WorldTextButton docks;
    public WorldTextButton city;
    public WorldTextButton forest;
    public WorldTextButton snowland;
    public WorldTextButton hardcore;
    public WorldTextButton bonus;
    public WorldTextButton premium;

    /// <summary>
    /// initText may replace these labels' text and font for the current language.
    /// </summary>
    public TextMeshPro mountainsText;
    public TextMeshPro docksText;
    public TextMeshPro cityText;
    public TextMeshPro forestText;
    public TextMeshPro snowlandText;
    public TextMeshPro hardcoreText;
    public TextMeshPro bonusText;
    public TextMeshPro premiumText;

    public TextMeshPro bonusInfoText;
    /// <summary>
    /// While this popup is active, back closes it first, a release on the map opens nothing, and
    /// "close" is ignored while a window is open.
    /// </summary>
    public GameObject popup;

    public GameObject backButton;
    public GameObject moreLevels;

    GameManager gameManager;
    /// <summary>
    /// Pointer screen position from the previous frame of a press, used for the drag delta. It is
    /// reset on each button-down, so a new drag starts from the new touch point instead of jumping.
    /// </summary>
    private Vector3 lastPosition;

    private bool levelSelectionOpened;

	// Use this for initialization
	void Awake ()
    {
        gameManager = GameManager.getInstance;
        // The horizontal slack depends on screen width. With a half-width of 4 the offset is 2.4,
        // so LateUpdate keeps x in [-2.4, 10.0]. With a half-width of 5 the offset is 1.4 and the
        // range shrinks to [-1.4, 9.0].
        xCameraOffset = 6.4f - GameManager.getInstance.screenHalfWidth;
        initText();
        adjustBackButton();
	}

    private float xCameraOffset;

    /// <summary>
    /// LateUpdate runs after every Update, so this clamp corrects a drag Translate from the same
    /// frame before the frame renders. y is always kept between 0 and 3.
    /// </summary>
    private void LateUpdate()
    {
        Vector3 position = this.transform.position;
        position.x = Mathf.Clamp(position.x, -xCameraOffset, 7.6f + xCameraOffset);
        position.y = Mathf.Clamp(position.y, 0, 3);
        this.transform.position = position;
    }

    public override void onUpdate()
    {
        handleTouch();
    }

    /// <summary>
    /// Back closes the popup first, then the open level window, and only then fades to scene 0.
    /// </summary>
    public override void onBackButtonPressed()
    {
        if (popup.activeSelf)
        {
            popup.SetActive(false);
        }
        else
        {
            if (levelSelectionOpened) hideLevelSelectionWindow();
            else SceneAnimator.loadLevel(0, 0.5f, 0.5f, Color.black);
        }
    }

    public override void onStart()
    {

    }


    /// <summary>
    /// Opens the world-6 level list directly, without the premiumUnlocked check that
    /// handlePremiumPressed makes.
    /// </summary>
    public void purchasePremium()
    {
        displayLevelSelectionWindow(gameManager.world6MaxUnlockedLevel,6);
        Debug.Log("premium unlocked!");
    }
    /// <summary>
    /// If premium is already unlocked, the world-6 list opens. Otherwise the purchase flow starts
    /// through IAPManager and no window opens.
    /// </summary>
    private void handlePremiumPressed()
    {
        if (gameManager.premiumUnlocked)
        {
            displayLevelSelectionWindow(gameManager.world6MaxUnlockedLevel, 6);
        }
        else
        {
            IAPManager.Instance.buyPremium();
        }
    }
    private void adjustBackButton()
    {
        Vector3 newPos = backButton.transform.localPosition;
        // Pins the back button to the right screen edge with a 0.25 margin. With a half-width of 4
        // and sprite extents of 0.5, x becomes 3.25.
        newPos.x = gameManager.screenHalfWidth - backButton.GetComponent<SpriteRenderer>().bounds.extents.x - 0.25f;
        backButton.transform.localPosition = newPos;
    }

    public void initText()
    {
        // For "en" the authored text and fonts stay as they are. Every other code gets its label
        // strings from the TextLoader, and only the codes checked below also get the secondary
        // font.
        if (gameManager.SETTING_LANGUAGE != "en")
        {
            // "tl" sets the secondary font on all nine labels and bold on all of them except
            // premiumText.
            if (gameManager.SETTING_LANGUAGE == "tl")
            {
                TMPro.TextMeshProFont font = gameManager.secondaryFont;

                mountainsText.font = font;
                docksText.font = font;
                cityText.font = font;
                snowlandText.font = font;
                forestText.font = font;
                bonusText.font = font;
                hardcoreText.font = font;
                bonusInfoText.font = font;
                premiumText.font = font;

                mountainsText.fontStyle = FontStyles.Bold;
                docksText.fontStyle = FontStyles.Bold;
                cityText.fontStyle = FontStyles.Bold;
                snowlandText.fontStyle = FontStyles.Bold;
                forestText.fontStyle = FontStyles.Bold;
                hardcoreText.fontStyle = FontStyles.Bold;
                bonusText.fontStyle = FontStyles.Bold;
                bonusInfoText.fontStyle = FontStyles.Bold;
            }
            if (gameManager.SETTING_LANGUAGE == "sp" || gameManager.SETTING_LANGUAGE == "de" || gameManager.SETTING_LANGUAGE == "tr" || gameManager.SETTING_LANGUAGE == "po")
            {
                TMPro.TextMeshProFont font = gameManager.secondaryFont;

                mountainsText.font = font;
                docksText.font = font;
                cityText.font = font;
                snowlandText.font = font;
                forestText.font = font;
                bonusText.font = font;
                hardcoreText.font = font;
                bonusInfoText.font = font;
                premiumText.font = font;
            }
            // "ru" also shrinks the bonus info text to size 5.
            if(gameManager.SETTING_LANGUAGE == "ru")
            {
                TMPro.TextMeshProFont font = gameManager.secondaryFont;

                mountainsText.font = font;
                docksText.font = font;
                cityText.font = font;
                snowlandText.font = font;
                forestText.font = font;
                bonusText.font = font;
                hardcoreText.font = font;
                bonusInfoText.font = font;
                premiumText.font = font;
                bonusInfoText.fontSize = 5;
            }
            TextLoader tl = gameManager.getTextLoader();
            mountainsText.text = tl.WORLD_MOUNTAINS;
            docksText.text = tl.WORLD_DOCKS;
            cityText.text = tl.WORLD_CITY;
            snowlandText.text = tl.WORLD_SNOWLAND;
            forestText.text = tl.WORLD_FOREST;
            hardcoreText.text = tl.WORLD_HARDCORE;
            bonusText.text = tl.WORLD_BONUS;
            premiumText.text = tl.WORLD_PREMIUM;
            bonusInfoText.text = tl.INFO_BONUS;
        }
    }

    public void onZoomAnimationFinished()
    {
        //delete animator
        Destroy(GetComponent<Animator>());
        Camera.main.orthographicSize = 3.6f;
    }

    private void displayLevelSelectionWindow(int maxEnabledLevel, int worldID)
    {
        // Inactive objects are not hit by Physics2D raycasts. Hiding the back button and the
        // worlds layer therefore stops their colliders from taking taps through the window.
        backButton.SetActive(false);
        worldsLayer.SetActive(false);
        levelSelectionWindow.displayLevels(maxEnabledLevel, worldID);
        levelSelectionWindow.gameObject.SetActive(true);

        levelSelectionOpened = true;
    }
    private void displayBonusWindow()
    {
        backButton.SetActive(false);
        worldsLayer.SetActive(false);
        levelSelectionWindow.displayBonus();
        levelSelectionWindow.gameObject.SetActive(true);

        levelSelectionOpened = true;
    }
    private void hideLevelSelectionWindow()
    {
        // Restores the map layer and back button that displayLevelSelectionWindow and
        // displayBonusWindow hid.
        backButton.SetActive(true);
        worldsLayer.SetActive(true);
        levelSelectionWindow.gameObject.SetActive(false);

        levelSelectionOpened = false;
    }


    /// <summary>
    /// Has two modes. With no window open, it handles press, drag and release on the map. With a
    /// window open, only a press on "close" is handled here.
    /// </summary>
    private void handleTouch()
    {
        if (!levelSelectionOpened)
        {
            if (Input.GetMouseButtonDown(0))
            {
                lastPosition = Input.mousePosition;

                Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 touchPos = new Vector2(wp.x, wp.y);

                Vector2 rayDirection = Vector2.zero;
                // A zero-direction ray returns the collider under the touch point, if any, so it
                // works as a point test.
                RaycastHit2D hit = Physics2D.Raycast(touchPos, rayDirection);
                if (hit.collider != null)
                {
                    // A press only gives visual and sound feedback. Opening a world waits for the
                    // release, so a drag that starts on a button can still scroll.
                    switch (hit.collider.name)
                    {
                        case "mountains":
                            mountains.onFingerPressed();
                            gameManager.playButtonClickSound();
                            break;
                        case "docks":
                            docks.onFingerPressed();
                            gameManager.playButtonClickSound();
                            break;
                        case "forest":
                            forest.onFingerPressed();
                            gameManager.playButtonClickSound();
                            break;
                        case "city":
                            city.onFingerPressed();
                            gameManager.playButtonClickSound();
                            break;
                        case "snowland":
                            snowland.onFingerPressed();
                            gameManager.playButtonClickSound();
                            break;
                        case "bonus":
                            bonus.onFingerPressed();
                            gameManager.playButtonClickSound();
                            break;
                        case "hard":
                            hardcore.onFingerPressed();
                            gameManager.playButtonClickSound();
                            break;
                        case "close":
                            gameManager.playButtonClickSound();
                            hideLevelSelectionWindow();
                            break;
                        case "premium":
                            premium.onFingerPressed();
                            gameManager.playButtonClickSound();
                            break;
                        default:
                            // NOTHING NO BUTTON TOUCHED
                            break;
                    }
                }
            }

            // GetMouseButton is also true on the press frame, so buttons get onFingerMoved on that
            // frame too.
            if (Input.GetMouseButton(0))
            {
                mountains.onFingerMoved();
                forest.onFingerMoved();
                docks.onFingerMoved();
                city.onFingerMoved();
                snowland.onFingerMoved();
                bonus.onFingerMoved();
                hardcore.onFingerMoved();
                premium.onFingerMoved();

                Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 touchPos = new Vector2(wp.x, wp.y);

                Vector2 rayDirection = Vector2.zero;
                RaycastHit2D hit = Physics2D.Raycast(touchPos, rayDirection);
                // The map moves only while the pointer is over empty space. lastPosition is still
                // updated every frame, so moving back onto empty space does not cause a jump.
                if (hit.collider == null)
                {
                    Vector3 deltaPos = Input.mousePosition - lastPosition;

                    // The signs are flipped so the map follows the finger. A frame delta of (200,
                    // -50) pixels gives Translate(-2, 0.5). A horizontal delta of 800 pixels would
                    // give -8, which is clamped to -5. Vertical movement is limited only by
                    // LateUpdate.
                    float deltaX = Mathf.Clamp(deltaPos.x * mouseSensitivity * -1, -5, 5);

                    //map drag
                    this.transform.Translate(deltaX, deltaPos.y * mouseSensitivity * -1, 0);
                }
                lastPosition = Input.mousePosition;
            }
            // The world opened is the one under the release point, not the one under the press.
            if (Input.GetMouseButtonUp(0) && !popup.activeSelf)
            {
                Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 touchPos = new Vector2(wp.x, wp.y);

                Vector2 rayDirection = Vector2.zero;
                RaycastHit2D hit = Physics2D.Raycast(touchPos, rayDirection);
                if (hit.collider != null)
                {
                    switch (hit.collider.name)
                    {
                        case "mountains":
                            displayLevelSelectionWindow(gameManager.world1MaxUnlockedLevel, 1);
                            break;
                        case "docks":
                            displayLevelSelectionWindow(gameManager.world2MaxUnlockedLevel, 2);
                            break;
                        case "city":
                            displayLevelSelectionWindow(gameManager.world3MaxUnlockedLevel, 3);
                            break;
                        case "snowland":
                            displayLevelSelectionWindow(gameManager.world4MaxUnlockedLevel, 4);
                            break;
                        case "forest":
                            displayLevelSelectionWindow(gameManager.world5MaxUnlockedLevel, 5);
                            break;
                        case "hard":
                            displayLevelSelectionWindow(gameManager.world7MaxUnlockedLevel, 7);
                            break;
                        case "premium":
                            handlePremiumPressed();
                            break;
                        case "bonus":
                            displayBonusWindow();
                            break;
                        case "back":
                            gameManager.playButtonClickSound();
                            SceneAnimator.loadLevel(0, 0.5f, 0.5f, Color.black);
                            break;
                        case "more":
                            Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenmevio.constructioncity2.winter");
                            break;
                    }
                }

                // Every button is released whatever was hit, so none stays pressed.
                mountains.onFingerReleased();
                forest.onFingerReleased();
                docks.onFingerReleased();
                city.onFingerReleased();
                snowland.onFingerReleased();
                hardcore.onFingerReleased();
                bonus.onFingerReleased();
                premium.onFingerReleased();
            }
        }
        else
        {
            // The window's own contents handle other taps. Here only "close" is checked, and only
            // while the popup is hidden.
            if (Input.GetMouseButtonDown(0))
            {
                lastPosition = Input.mousePosition;

                Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 touchPos = new Vector2(wp.x, wp.y);

                Vector2 rayDirection = Vector2.zero;
                RaycastHit2D hit = Physics2D.Raycast(touchPos, rayDirection);
                if (hit.collider != null )
                {
                    if (!popup.activeSelf)
                    {
                        switch (hit.collider.name)
                        {
                            case "close":
                                gameManager.playButtonClickSound();
                                hideLevelSelectionWindow();
                                break;
                            default:
                                // NOTHING NO BUTTON TOUCHED
                                break;
                        }
                    }
                }
            }
        }
    }
}
