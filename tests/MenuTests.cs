using com.zenmevio.constructioncity2;
using TMPro;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    private static MenuScene scene => get<MenuScene>();

    [Fact]
    public void firstStartForcesTheLanguageWhichThenStays()
    {
        start();
        Assert.True(GameManager.getInstance.menuMusic.isPlaying);
        Assert.True(scene.languagesWindow.activeSelf);
        Host.tap("play");
        Host.wait(1.1f);
        // Play does not leave the menu while the language window is open.
        Assert.Equal(0, Engine.scene);

        Host.tap("pl");
        Assert.Contains("Wersja", scene.infoText.text);
        Assert.Equal("Wybierz język", scene.selectLanguageText.text);
        Assert.Equal("flag_pl", sprite("flag"));
        // The play sprite's name carries the language code.
        Assert.Equal("pl1", sprite("play"));

        start();
        // The chosen language is saved, so later starts neither force the window nor lose the
        // texts.
        Assert.False(scene.languagesWindow.activeSelf);
        Assert.Equal("Wybierz język", scene.selectLanguageText.text);
        Assert.Equal("flag_pl", sprite("flag"));
    }

    [Fact]
    public void secondaryFontServesTheExitWindowUntilGb()
    {
        start();
        TextMeshPro exitText = scene.exitWindowScript.exitText;
        Host.tap("ru");
        // Russian switches the exit text to the secondary font. Choosing gb brings back the
        // default font.
        Assert.Equal("russia", exitText.font.name);
        Assert.Equal("Вы действительно хотите выйти?", exitText.text);
        Host.tap("flag");
        Host.tap("gb");
        Assert.Equal("default", exitText.font.name);
    }

    [Fact]
    public void musicAndSoundButtonsSwitchAndPersist()
    {
        menu();
        Host.tap("music");
        Host.tap("sound");
        Assert.Equal("musicOFF", sprite("music"));
        Assert.False(GameManager.getInstance.menuMusic.isPlaying);
        // The wait lets any click sound from the earlier taps end, so the credit tap shows that
        // sound is off.
        Host.wait(1);
        Host.tap("credit");
        Assert.False(GameManager.getInstance.clickSound.isPlaying);

        start();
        // The music and sound settings are read back from prefs on the next start.
        Assert.Equal("soundOFF", sprite("sound"));
        Assert.False(GameManager.getInstance.menuMusic.isPlaying);
        Host.tap("music");
        Assert.True(GameManager.getInstance.menuMusic.isPlaying);
        Assert.Equal("music", sprite("music"));
    }

    [Fact]
    public void creditsCloseOnATapOutsideAndLanguagesOnBack()
    {
        menu();
        Host.tap("credit");
        Assert.True(scene.creditsWindow.activeSelf);
        // A tap on "sun", outside the credits, closes them.
        Host.tap("sun");
        Assert.False(scene.creditsWindow.activeSelf);
        Host.tap("flag");
        Assert.True(scene.languagesWindow.activeSelf);
        Host.back();
        Assert.False(scene.languagesWindow.activeSelf);
    }

    [Fact]
    public void backOpensTheExitWindowWithABanner()
    {
        menu();
        Host.back();
        Assert.True(scene.exitWindow.activeSelf);
        // The play collider is off while the exit window is open, so taps on it do nothing.
        Assert.False(scene.playButtonCollider.enabled);
        Assert.Contains("Banner ad shown: SmartBanner Top", log.ToString());
        Host.tap("continue");
        Assert.False(scene.exitWindow.activeSelf);
        Assert.Contains("Banner ad hidden", log.ToString());
        // Back toggles the exit window: open, then closed.
        Host.back();
        Host.back();
        Assert.False(scene.exitWindow.activeSelf);
        Host.back();
        Host.tap("exit");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void playShowsItsPressedSpriteThenFadesToTheMap()
    {
        menu();
        Vector2 play = Camera.main.WorldToScreenPoint(find("play").transform.position);
        Engine.setTouch(play, TouchPhase.Began);
        Engine.frame();
        // Pressing shows the gb2 sprite and release returns to gb1. The map, scene 1, follows
        // after the fade.
        Assert.Equal("gb2", sprite("play"));
        Engine.setTouch(play, TouchPhase.Ended);
        Engine.frame();
        Assert.Equal("gb1", sprite("play"));
        Host.wait(0.6f);
        Assert.Equal(1, Engine.scene);

        menu();
        Host.tap("settings");
        Host.wait(0.6f);
        // Settings leads to scene 3.
        Assert.Equal(3, Engine.scene);
    }

    [Fact]
    public void linksAnalyticsAndRestore()
    {
        menu();
        Host.tap("diego");
        Host.tap("ad");
        Host.tap("credit");
        Host.tap("rate");
        Host.tap("privacy");
        scene.restoreButton.SetActive(true); // hidden on this platform, as updateCreditsWindow says
        Host.tap("restore");
        string printed = log.ToString();
        Assert.Contains("Analytics Diego icon clicked", printed);
        // The ad click logs its analytics event just before opening its link.
        Assert.Contains("Analytics Diego ad clicked\nOpenURL https://play.google.com/store/apps/details?id=com.zenmevio.diego1", printed);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.zenmevio.constructioncity2\n", printed);
        Assert.Contains("OpenURL http://www.studio.example/privacy-policy.html?m=1", printed);
        // Restore fails on this platform, and the failure is printed.
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", printed);
    }

    [Fact]
    public void prefsRoundTrip()
    {
        start();
        Utils.setPrefsBool("b", true);
        Utils.setPrefsVector3("v", new Vector3(1.5f, -2, 0.5f));
        start();
        Assert.True(Utils.getPrefsBool("b", false));
        // A missing key returns the default given.
        Assert.False(Utils.getPrefsBool("missing", false));
        Assert.Equal(-2, Utils.getPrefsVector3("v", Vector3.one).y);
        Assert.Equal(1, Utils.getPrefsVector3("missing", Vector3.one).z);
    }
}
