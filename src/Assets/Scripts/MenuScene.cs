/*
 * Runs the main menu: play, settings, credits, the language picker, the exit prompt, and the music
 * and sound toggles. onUpdate spins the sun and calls handleInput, which hit-tests the pointer and
 * acts on the collider's name. Most buttons act on press; language choices, play, exit and
 * external links act on release. Flags track which overlays are visible, and
 * setLanguagesBarDisplayed and setExitWindowVisible enable or disable the play button's collider
 * as overlays open and close. Until a language has been chosen, forceLanguagesDisplayed keeps the
 * picker open and blocks play, settings, credits and the flag button.
 */
using com.zenmevio.constructioncity2;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

using TMPro;


public class MenuScene : BaseScene
{
    [Header("Language:")]
    public SpriteRenderer flagSpriteRenderer;
    public Sprite gb;
    public Sprite pl;
    public Sprite es;
    public Sprite tl;
    public Sprite ru;
    public Sprite it;
    public Sprite de;
    public Sprite fr;
    public Sprite tr;
    public Sprite po;
    public TextMeshPro selectLanguageText;
    public TextMeshPro infoText;

    [Space(10)]
    public SpriteRenderer playButton1;
    public Transform sunTransform;
    /// <summary>
    /// Disabled while the language picker or exit window is shown, so taps there cannot reach play.
    /// </summary>
    public BoxCollider2D playButtonCollider;

    public GameObject creditsWindow;
    public GameObject settingsBar;
    public GameObject languagesWindow;
    public GameObject exitWindow;
    public ExitWindow exitWindowScript;
    public GameObject privacyButton;
    public GameObject restoreButton;

    public SpriteRenderer bg1;
    public SpriteRenderer bg2;

    [Header("Settings bar:")]
    public SpriteRenderer musicRenderer;
    public SpriteRenderer soundRenderer;
    public Sprite musicON;
    public Sprite musicOFF;
    public Sprite soundON;
    public Sprite soundOFF;

    public Animator animFlag;
    public Animator animInfo;
    public Animator animSettings;

    [HideInInspector]
    public TMPro.TextMeshProFont defaultFont;

    private GameManager gameManager;

    private bool playButtonPressed;
    private bool musicEnabled;
    private bool soundEnabled;

    private bool creditsVisible;
    private bool languagesVisible;
    private bool exitVisible;

    //force language selection
    private bool forceLanguagesDisplayed;

    /// <summary>
    /// Loaded from Resources by language code: "pl" gives "gfx/menu/play/pl1" for not pressed and
    /// "gfx/menu/play/pl2" for pressed. handleInput assigns one of them every frame.
    /// </summary>
    private Sprite playPressed;
    private Sprite playNotPressed;

    void Awake()
    {
        creditsWindow.SetActive(false);
        languagesWindow.SetActive(false);
        defaultFont = exitWindowScript.exitText.font;
        Utils.ResizeSpriteToScreen(bg1);
        Utils.ResizeSpriteWidthToScreen(bg2);
    }

    // Use this for initialization
    public override void onStart()
    {
        exitWindow.SetActive(false);
        gameManager = GameManager.getInstance;
        musicEnabled = gameManager.SETTING_MUSIC_ENABLED;
        // The local flags must be read before prepareSettingButtons, which uses them to choose the
        // icon sprites.
        soundEnabled = gameManager.SETTING_SOUND_ENABLED;

        prepareSettingButtons();
        // updateLanguageIcon loads any secondary font for the saved language before the text setup
        // calls below run.
        updateLanguageIcon();
        updatePlayButton();
        updateCreditsWindow();

        initText();

        exitWindowScript.initText();

        if (!gameManager.languageSelected)
        {
            forceLanguagesWindowDisplayed();
        }
    }

    private void initText()
    {
        TextLoader tl = gameManager.getTextLoader();
        // The info text joins the version label, then the production and design labels each
        // followed by a name in yellow rich-text, then the studio address, with newlines between
        // them.
        infoText.text = tl.INFO_VERSION + " 2.0.1" + "\n" + tl.INFO_PRODUCTION + "\n" + "<color=yellow>alex novak</color>" + "\n" + tl.INFO_DESIGN + "\n" + "<color=yellow>chris LEE</color>" + "\n" + "WWW.STUDIO.EXAMPLE";
    }


    private void updateCreditsWindow()
    {
        // Hides the restore button and centres the privacy button at x = 0.
        restoreButton.SetActive(false);
        Vector3 pos = privacyButton.transform.position;
        pos.x = 0;
        privacyButton.transform.position = pos;
    }

    private void updateLanguageIcon()
    {
        selectLanguageText.text = gameManager.getTextLoader().SELECT_LANGUAGE;
        // An unlisted code leaves the flag sprite unchanged. Only sp, ru, tl, de, tr and po load a
        // secondary font.
        switch (gameManager.SETTING_LANGUAGE)
        {
            case "gb":
                flagSpriteRenderer.sprite = gb;
                break;
            case "pl":
                flagSpriteRenderer.sprite = pl;
                break;
            case "sp":
                flagSpriteRenderer.sprite = es;
                gameManager.loadSecondaryFont("espana");
                break;
            case "ru":
                flagSpriteRenderer.sprite = ru;
                gameManager.loadSecondaryFont("russia");
                break;
            case "it":
                flagSpriteRenderer.sprite = it;
                break;
            case "tl":
                flagSpriteRenderer.sprite = tl;
                gameManager.loadSecondaryFont("tl");
                break;
            case "de":
                flagSpriteRenderer.sprite = de;
                gameManager.loadSecondaryFont("de");
                break;
            case "fr":
                flagSpriteRenderer.sprite = fr;
                break;
            case "tr":
                flagSpriteRenderer.sprite = tr;
                gameManager.loadSecondaryFont("turk");
                break;
            case "po":
                flagSpriteRenderer.sprite = po;
                gameManager.loadSecondaryFont("port");
                break;
        }
    }
    private void updatePlayButton()
    {
        playNotPressed = Resources.Load<Sprite>("gfx/menu/play/" + gameManager.SETTING_LANGUAGE + "1");
        playPressed = Resources.Load<Sprite>("gfx/menu/play/" + gameManager.SETTING_LANGUAGE + "2");
        playButton1.sprite = playNotPressed;
    }

    public override void onUpdate()
    {
        handleSunAnimation();
        handleInput();
    }


    public override void onBackButtonPressed()
    {
        // While the picker is forced, back skips it and goes to credits or the exit toggle
        // instead.
        if (languagesVisible && !forceLanguagesDisplayed)
        {
            setLanguagesBarDisplayed(false);
        }
        else if (creditsVisible)
        {
            creditsWindow.SetActive(false);
            creditsVisible = false;
        }
        else
        {
            setExitWindowVisible(!exitVisible);
        }
    }
    //FORCE LANGUAGES WINDOW DISPLAYED
    public void forceLanguagesWindowDisplayed()
    {
        forceLanguagesDisplayed = true;
        setLanguagesBarDisplayed(true);
    }
    private void setLanguagesBarDisplayed(bool displayed)
    {
        languagesWindow.SetActive(displayed);
        // Only the language picker is considered here. Closing it re-enables play even if the exit
        // window is still showing.
        playButtonCollider.enabled = !displayed;
        languagesVisible = displayed;
    }
    private void onLanguageSelected(string language, Sprite newSprite)
    {
        playNotPressed = Resources.Load<Sprite>("gfx/menu/play/" + language + "1");
        playPressed = Resources.Load<Sprite>("gfx/menu/play/" + language + "2");
        playButton1.sprite = playNotPressed;
        // reloadLanguage must run before SELECT_LANGUAGE and initText are read, or the old strings
        // would be shown. Callers load the secondary font after this method returns.
        gameManager.reloadLanguage(language);
        setLanguagesBarDisplayed(false);
        forceLanguagesDisplayed = false;
        flagSpriteRenderer.sprite = newSprite;
        selectLanguageText.text = gameManager.getTextLoader().SELECT_LANGUAGE;
        initText();
    }


    private void prepareSettingButtons()
    {
        Vector2 newPos = settingsBar.gameObject.transform.position;
        // Right-aligns the settings bar. With a half-width of 4 and extents of 1.2, x becomes 2.8.
        newPos.x = gameManager.screenHalfWidth - settingsBar.GetComponent<SpriteRenderer>().bounds.extents.x;
        settingsBar.gameObject.transform.position = newPos;

        // Only the OFF sprites are assigned here. The ON state uses whatever sprite the scene
        // already has.
        if (!musicEnabled)
        {
            musicRenderer.sprite = musicOFF;
        }
        if (!soundEnabled)
        {
            soundRenderer.sprite = soundOFF;
        }
    }
    //SETTINGS BAR BUTTONS
    private void handleFlagButton()
    {
        setLanguagesBarDisplayed(!languagesVisible);
        gameManager.playButtonClickSound();
    }
    private void handleSettingsButton()
    {
        gameManager.playButtonClickSound();
        SceneAnimator.loadLevel(3, 0.5f, 0.5f, Color.black);
    }
    private void handleCreditsButton()
    {
        if (creditsVisible)
        {
            creditsWindow.SetActive(false);
            creditsVisible = false;
        }
        else
        {
            // Opening credits closes the language picker first, so the two never show together.
            setLanguagesBarDisplayed(false);
            creditsWindow.SetActive(true);
            creditsVisible = true;
        }
        gameManager.playButtonClickSound();
    }
    private void handleMusicButton()
    {
        if (musicEnabled)
        {
            musicEnabled = false;
            musicRenderer.sprite = musicOFF;
            // Music stops or starts right away, and setMusicEnabled then stores the new state.
            gameManager.menuMusic.Stop();
        }
        else
        {
            musicEnabled = true;
            musicRenderer.sprite = musicON;
            gameManager.menuMusic.Play();
        }
        gameManager.playButtonClickSound();
        gameManager.setMusicEnabled(musicEnabled);
    }
    private void handleSoundButton()
    {
        if (soundEnabled)
        {
            soundEnabled = false;
            soundRenderer.sprite = soundOFF;
        }
        else
        {
            soundEnabled = true;
            soundRenderer.sprite = soundON;
        }
        gameManager.playButtonClickSound();
        gameManager.setSoundEnabled(soundEnabled);
    }
    private void handleInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 touchPos = new Vector2(wp.x, wp.y);

            Vector2 rayDirection = Vector2.zero;
            RaycastHit2D hit = Physics2D.Raycast(touchPos, rayDirection);
            // While credits are open, a press on empty space or on anything not tagged "button"
            // closes them and returns. That skips the play-sprite update for this frame. Presses
            // on tagged buttons fall through to normal handling.
            if (creditsVisible)
            {
                if(hit.collider != null)
                {
                    if(!hit.collider.gameObject.CompareTag("button"))
                    {
                        creditsWindow.SetActive(false);
                        creditsVisible = false;
                        animInfo.SetTrigger("start");
                        gameManager.playButtonClickSound();
                        return;
                    }
                }
                else
                {
                    creditsWindow.SetActive(false);
                    creditsVisible = false;
                    animInfo.SetTrigger("start");
                    gameManager.playButtonClickSound();
                    return;
                }
            }
            if (hit.collider != null)
            {
                GameObject touchedObject = hit.collider.gameObject;
                switch (touchedObject.name)
                {
                    case "play":
                        // A press only marks play as pressed; the scene loads on release.
                        if (!forceLanguagesDisplayed)
                        {
                            gameManager.playButtonClickSound();
                            playButtonPressed = true;
                        }
                        break;
                    case "settings":
                        if (!forceLanguagesDisplayed)
                        {
                            handleSettingsButton();
                            animSettings.SetTrigger("start");
                        }
                        break;
                    case "credit":
                        if (!forceLanguagesDisplayed)
                        {
                            setExitWindowVisible(false);
                            handleCreditsButton();
                            animInfo.SetTrigger("start");
                        }
                        break;
                    case "flag":
                        if (!forceLanguagesDisplayed)
                        {
                            setExitWindowVisible(false);
                            handleFlagButton();
                            animFlag.SetTrigger("start");
                        }
                        break;
                    // Music, sound and the two ad entries are not blocked by
                    // forceLanguagesDisplayed.
                    case "music":
                        handleMusicButton();
                        break;
                    case "sound":
                        handleSoundButton();
                        break;
                    // ShowDiegoAd only records an analytics event.
                    case "diego":
                        ShowDiegoAd();
                        break;
                    case "ad":
                        Analytics.CustomEvent("Diego ad clicked");
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenmevio.diego1");
                        break;
                    default:
                        break;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 touchPos = new Vector2(wp.x, wp.y);

            Vector2 rayDirection = Vector2.zero;
            // Any release clears the pressed state before the hit test, so releasing away from
            // play just restores the normal sprite.
            playButtonPressed = false;
            RaycastHit2D hit = Physics2D.Raycast(touchPos, rayDirection);
            if (hit.collider != null)
            {
                GameObject touchedObject = hit.collider.gameObject;
                switch (touchedObject.name)
                {
                    // Each language choice plays a click, applies the language, loads the
                    // secondary font where the code needs one, and then refreshes the exit window
                    // text.
                    case "gb":
                        gameManager.playButtonClickSound();
                        onLanguageSelected("gb", gb);
                        exitWindowScript.initText();
                        break;
                    case "pl":
                        gameManager.playButtonClickSound();
                        onLanguageSelected("pl", pl);
                        exitWindowScript.initText();
                        break;
                    case "ru":
                        gameManager.playButtonClickSound();
                        onLanguageSelected("ru", ru);
                        gameManager.loadSecondaryFont("russia");
                        exitWindowScript.initText();
                        break;
                    case "sp":
                        gameManager.playButtonClickSound();
                        onLanguageSelected("sp", es);
                        gameManager.loadSecondaryFont("espana");
                        exitWindowScript.initText();
                        break;
                    case "de":
                        gameManager.playButtonClickSound();
                        onLanguageSelected("de", de);
                        gameManager.loadSecondaryFont("de");
                        exitWindowScript.initText();
                        break;
                    case "it":
                        gameManager.playButtonClickSound();
                        onLanguageSelected("it", it);
                        exitWindowScript.initText();
                        break;
                    case "tl":
                        gameManager.playButtonClickSound();
                        onLanguageSelected("tl", tl);
                        gameManager.loadSecondaryFont("tl");
                        exitWindowScript.initText();
                        break;
                    case "fr":
                        gameManager.playButtonClickSound();
                        onLanguageSelected("fr", fr);
                        exitWindowScript.initText();
                        break;
                    case "tr":
                        gameManager.playButtonClickSound();
                        onLanguageSelected("tr", tr);
                        gameManager.loadSecondaryFont("turk");
                        exitWindowScript.initText();
                        break;
                    case "po":
                        gameManager.playButtonClickSound();
                        onLanguageSelected("po", po);
                        gameManager.loadSecondaryFont("port");
                        exitWindowScript.initText();
                        break;
                    case "play":
                        // The load happens on any release over play, wherever the press began.
                        SceneAnimator.loadLevel(1, 0.5f, 0.5f, Color.black);
                        break;
                    case "exit":
                        Application.Quit();
                        break;
                    // Closes the exit window, which also hides the banner.
                    case "continue":
                        setExitWindowVisible(false);
                        break;
                    case "rate":
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenmevio.constructioncity2");
                        break;
                    case "privacy":
                        Application.OpenURL("http://www.studio.example/privacy-policy.html?m=1");
                        break;
                    case "restore":
                        IAPManager.Instance.RestorePurchases();
                        break;
                }
            }
        }
        // The play sprite is set every frame from playButtonPressed, so it follows press and
        // release.
        if (playButtonPressed)
        {
            playButton1.sprite = playPressed;
        }
        else
        {
            playButton1.sprite = playNotPressed;
        }
    }

    private void handleSunAnimation()
    {
        // Turns 15 degrees per second regardless of frame rate; at 60 frames per second that is
        // 0.25 degrees per frame.
        sunTransform.Rotate(0, 0, 15 * Time.deltaTime);
    }

    private void setExitWindowVisible(bool visible)
    {
        // Showing the exit window requests a top smart banner. Hiding it calls HideBanner, which
        // also happens when credits or flag close an exit window that was already hidden.
        if(visible)
        {
            gameManager.RequestBanner(AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Top);
        }
        else
        {
            gameManager.HideBanner();
        }
        exitWindow.SetActive(visible);
        exitVisible = visible;
        // Play is enabled only when neither the exit window nor the language picker is showing.
        playButtonCollider.enabled = !visible && !languagesVisible;
    }

    public void ShowDiegoAd()
    {
        Analytics.CustomEvent("Diego icon clicked");
    }

    void AdjustToScreenWidth(GameObject o, Bounds b, int boundsDirectionX, int cameraDirectionX, float alignOffsetX)
    {
        Vector3 position = o.transform.position;
        // Aligns an object to a screen edge. With cameraDirectionX 1, boundsDirectionX 1, a
        // half-width of 4, extents of 0.5 and no offset, x is 3.5 (right edge). With both
        // directions -1, x is -3.5 (left edge).
        position.x = (gameManager.screenHalfWidth * cameraDirectionX) - (b.extents.x * boundsDirectionX) + alignOffsetX;
        o.transform.position = position;
    }
}
