using System;
using com.zenmevio.constructioncity2;
using GoogleMobileAds.Api;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using Object = UnityEngine.Object;

public class GameManager : MonoBehaviour
{
    public static GameManager getInstance = null;
    [HideInInspector] public float screenHalfWidth;
    [HideInInspector] public float screenHalfHeight;

    public AudioSource clickSound;
    public AudioSource menuMusic;
    public TMPro.TextMeshProFont secondaryFont;
    private TextLoader textLoader;
    [HideInInspector] public string levelToLoad;
    [HideInInspector] public int worldID;

    [HideInInspector] private float sekundOdOstatniejReklamy = 1000f;
    [HideInInspector] private bool banerWidoczny;
    [HideInInspector] private int iloscLeveliOdOstatniejReklamy;

    [HideInInspector] public bool gameMode;
    [HideInInspector] public string SETTING_LANGUAGE;
    [HideInInspector] public bool SETTING_MUSIC_ENABLED;
    [HideInInspector] public bool SETTING_SOUND_ENABLED;
    [HideInInspector] public bool SETTINGS_CUTOM_CONTROLLERS;
    [HideInInspector] public bool languageSelected;

    [HideInInspector] public Vector3 helpButtonData;
    [HideInInspector] public Vector3 switchButtonData;
    [HideInInspector] public Vector3 deleteButtonData;
    [HideInInspector] public Vector3 catchButtonData;
    [HideInInspector] public Vector3 pauseButtonData;
    [HideInInspector] public Vector3 leftRightData;
    [HideInInspector] public Vector3 upDownData;
    [HideInInspector] public Vector3 digitalControllerData;

    [HideInInspector] public int world1MaxUnlockedLevel;
    [HideInInspector] public int world2MaxUnlockedLevel;
    [HideInInspector] public int world3MaxUnlockedLevel;
    [HideInInspector] public int world4MaxUnlockedLevel;
    [HideInInspector] public int world5MaxUnlockedLevel;
    [HideInInspector] public int world6MaxUnlockedLevel;
    [HideInInspector] public int world7MaxUnlockedLevel;

    [HideInInspector] public bool bonusLevel1Unlocked;
    [HideInInspector] public bool bonusLevel2Unlocked;
    [HideInInspector] public bool bonusLevel3Unlocked;
    [HideInInspector] public bool premiumUnlocked;
    [HideInInspector] public int skipLevelCount;
    private BannerView bannerView;


    private void Awake()
    {
        levelToLoad = "1";
        worldID = 1;
        InitializeAdmob();
        createSingleton();
        calculateConstants();
        loadSettings();
        loadLanguage();
    }

    private void InitializeAdmob()
    {
#if UNITY_ANDROID
        string appId = "ADMOB_ANDROID_APP_ID";
#elif UNITY_IPHONE
      string appId = "ADMOB_IOS_APP_ID";
#else
      string appId = "unexpected_platform";
#endif

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(appId);
    }

    void Start()
    {
        if (SETTING_MUSIC_ENABLED && menuMusic != null)
        {
            menuMusic.Play();
        }
    }

    private void Update()
    {
        if (gameMode)
        {
            sekundOdOstatniejReklamy += Time.deltaTime;
        }
    }


    /*BANER STUFF*/
    public void RequestBanner(AdSize size, AdPosition position)
    {
        if (!premiumUnlocked)
        {
            if (!banerWidoczny)
            {
                if (this.bannerView != null)
                {
                    this.bannerView.Destroy();
                }

#if UNITY_ANDROID
                string adUnitId = "ADMOB_ANDROID_BANNER_UNIT_ID";
#elif UNITY_IPHONE
      string adUnitId = "ADMOB_IOS_BANNER_UNIT_ID";
#else
      string adUnitId = "unexpected_platform";
#endif

                this.bannerView = new BannerView(adUnitId, size, position);
                this.bannerView.OnAdLoaded += this.HandleOnAdLoaded;

                // Create an empty ad request.
                AdRequest request = new AdRequest.Builder().Build();

                // Load the banner with the request.
                this.bannerView.LoadAd(request);

                banerWidoczny = true;
            }
        }
    }

    // Called when an ad request has successfully loaded.
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        this.bannerView.Show();
    }

    public void HideBanner()
    {
        if (!premiumUnlocked)
        {
            if (this.bannerView != null)
            {
                this.bannerView.Hide();
                this.bannerView.Destroy();
                this.bannerView = null;
                banerWidoczny = false;
            }
        }
    }

    /*VIDEO AD STUFF*/
    public void ShowVideoAd()
    {
        if (!premiumUnlocked)
        {
            if (iloscLeveliOdOstatniejReklamy < 1)
            {
                iloscLeveliOdOstatniejReklamy++;
            }
            else
            {
                if (sekundOdOstatniejReklamy > 280 && Advertisement.IsReady() && levelToLoad != "temp" && int.Parse(levelToLoad) > 2)
                {
                    Advertisement.Show();
                    iloscLeveliOdOstatniejReklamy = 0;
                    sekundOdOstatniejReklamy = 0;
                }
            }
        }
    }

    public void ShowVideoAdOnExit()
    {
        if (!premiumUnlocked)
        {
            if (sekundOdOstatniejReklamy > 280 && Advertisement.IsReady())
            {
                Advertisement.Show();
                iloscLeveliOdOstatniejReklamy = 0;
                sekundOdOstatniejReklamy = 0;
            }
        }
    }

    public void unlockNextLevel(int currentLevelID)
    {
        switch (worldID)
        {
            case 1:
                if (currentLevelID == world1MaxUnlockedLevel)
                {
                    world1MaxUnlockedLevel++;
                    PlayerPrefs.SetInt("prefsWorld1", world1MaxUnlockedLevel);
                }

                break;
            case 2:
                if (currentLevelID == world2MaxUnlockedLevel + 24)
                {
                    world2MaxUnlockedLevel++;
                    PlayerPrefs.SetInt("prefsWorld2", world2MaxUnlockedLevel);
                }

                break;
            case 3:
                if (currentLevelID == world3MaxUnlockedLevel + (24 * 2))
                {
                    world3MaxUnlockedLevel++;
                    PlayerPrefs.SetInt("prefsWorld3", world3MaxUnlockedLevel);
                }

                break;
            case 4:
                if (currentLevelID == world4MaxUnlockedLevel + (24 * 3))
                {
                    world4MaxUnlockedLevel++;
                    PlayerPrefs.SetInt("prefsWorld4", world4MaxUnlockedLevel);
                }

                break;
            case 5:
                if (currentLevelID == world5MaxUnlockedLevel + (24 * 4))
                {
                    world5MaxUnlockedLevel++;
                    PlayerPrefs.SetInt("prefsWorld5", world5MaxUnlockedLevel);
                }

                break;
            case 6:
                if (currentLevelID == world6MaxUnlockedLevel + (24 * 5))
                {
                    world6MaxUnlockedLevel++;
                    PlayerPrefs.SetInt("prefsWorld6", world6MaxUnlockedLevel);
                }

                break;
            case 7:
                if (currentLevelID == world7MaxUnlockedLevel + (24 * 6))
                {
                    world7MaxUnlockedLevel++;
                    PlayerPrefs.SetInt("prefsWorld7", world7MaxUnlockedLevel);
                }

                break;
        }
    }

    private void calculateConstants()
    {
        var ratio = (float) Screen.width / Screen.height;
        screenHalfHeight = Camera.main.orthographicSize;
        screenHalfWidth = screenHalfHeight * ratio;
    }

    private void createSingleton()
    {
        if (getInstance == null)
        {
            getInstance = this;
        }
        else if (getInstance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    private void loadSettings()
    {
        SETTING_LANGUAGE = PlayerPrefs.GetString("prefLanguage", "gb");
        SETTING_MUSIC_ENABLED = Utils.getPrefsBool("prefMusic", true);
        SETTING_SOUND_ENABLED = Utils.getPrefsBool("prefSound", true);
        SETTINGS_CUTOM_CONTROLLERS = Utils.getPrefsBool("prefCustom", false);
        languageSelected = Utils.getPrefsBool("prefLangSelected", false);

        world1MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld1", 1);
        world2MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld2", 1);
        world3MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld3", 1);
        world4MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld4", 1);
        world5MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld5", 1);
        world6MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld6", 1);
        world7MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld7", 1);

        bonusLevel1Unlocked = Utils.getPrefsBool("bon1", false);
        bonusLevel3Unlocked = Utils.getPrefsBool("bon3", false);
        premiumUnlocked = Utils.getPrefsBool("prem", false);
        skipLevelCount = PlayerPrefs.GetInt("skips", 2);

        /*CONTROLLERS*/
        pauseButtonData = Utils.getPrefsVector3("prefPause", Vector3.one);
        helpButtonData = Utils.getPrefsVector3("prefHelp", Vector3.one);
        switchButtonData = Utils.getPrefsVector3("prefSwitch", Vector3.one);
        deleteButtonData = Utils.getPrefsVector3("prefDelete", Vector3.one);
        catchButtonData = Utils.getPrefsVector3("prefCatch", Vector3.one);
        leftRightData = Utils.getPrefsVector3("prefLeftright", Vector3.one);
        upDownData = Utils.getPrefsVector3("prefUpdown", Vector3.one);
        digitalControllerData = Utils.getPrefsVector3("prefDigital", Vector3.one);
    }

    public void saveControllersData()
    {
        SETTINGS_CUTOM_CONTROLLERS = true;
        Utils.setPrefsBool("prefCustom", true);
        Utils.setPrefsVector3("prefPause", pauseButtonData);
        Utils.setPrefsVector3("prefHelp", helpButtonData);
        Utils.setPrefsVector3("prefSwitch", switchButtonData);
        Utils.setPrefsVector3("prefDelete", deleteButtonData);
        Utils.setPrefsVector3("prefCatch", catchButtonData);
        Utils.setPrefsVector3("prefLeftright", leftRightData);
        Utils.setPrefsVector3("prefUpdown", upDownData);
        Utils.setPrefsVector3("prefDigital", digitalControllerData);
    }

    public void saveSkipLevelCount(int valueToBeAdded)
    {
        PlayerPrefs.SetInt("skips", skipLevelCount += valueToBeAdded);
    }

    public void savePremiumUnlocked()
    {
        premiumUnlocked = true;
        Utils.setPrefsBool("prem", true);
    }

    private void loadLanguage()
    {
        textLoader = new TextLoader();
        textLoader.loadLanguageData(SETTING_LANGUAGE);
    }

    public void reloadLanguage(string newLanguage)
    {
        unloadSecondaryFontIfExists();

        languageSelected = true;
        Utils.setPrefsBool("prefLangSelected", true);
        if (SETTING_LANGUAGE != newLanguage)
        {
            SETTING_LANGUAGE = newLanguage;
            loadLanguage();
            PlayerPrefs.SetString("prefLanguage", newLanguage);
        }
    }

    public void playButtonClickSound()
    {
        if (SETTING_SOUND_ENABLED)
        {
            clickSound.Play();
        }
    }

    public void loadSecondaryFont(string fontName)
    {
        secondaryFont = Resources.Load("fonts/" + fontName) as TextMeshProFont;
    }

    public void unloadSecondaryFontIfExists()
    {
        secondaryFont = null;
    }

    public TextLoader getTextLoader()
    {
        return textLoader;
    }

    public void setLevelWorldID(int levelToLoad, int worldID)
    {
        this.levelToLoad = levelToLoad.ToString();
        this.worldID = worldID;
    }

    public void setSoundEnabled(bool enabled)
    {
        SETTING_SOUND_ENABLED = enabled;
        Utils.setPrefsBool("prefSound", enabled);
    }

    public void setMusicEnabled(bool enabled)
    {
        SETTING_MUSIC_ENABLED = enabled;
        Utils.setPrefsBool("prefMusic", enabled);
    }

    public void unlockBonus1()
    {
        bonusLevel1Unlocked = true;
        Utils.setPrefsBool("bon1", true);
        PlayerPrefs.Save();
    }

    public void unlockBonus3()
    {
        bonusLevel3Unlocked = true;
        Utils.setPrefsBool("bon3", true);
        PlayerPrefs.Save();
    }
}
