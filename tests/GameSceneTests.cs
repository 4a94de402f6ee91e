using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class GameSceneTests : GameTest
{
    private static GameManager manager => GameManager.getInstance;
    private static Roller roller => get<Roller>();
    private static string menuText => get<MenuWindow>().text.text;

    /// <summary>
    /// Only active rollers are counted, so a hidden or destroyed roller's object does not count.
    /// </summary>
    private static GameObject[] rollers() => Engine.objects.Where(o => o.name == "roller" && o.activeInHierarchy).ToArray();

    private static void driveRight(float seconds) => Host.touch("leftRightController", 1, 0, seconds);

    [Fact]
    public void levelOneLoadsAndShowsItsObjective()
    {
        map();
        Host.tap("mountains");
        Host.tap("level1");
        // 1.1 s covers the fade into the game scene, as in the other tests.
        Host.wait(1.1f);
        Assert.NotNull(find("wallRight"));
        Assert.NotNull(find("ground").GetComponent<BoxCollider2D>());
        Assert.Equal(-4.5f, roller.transform.position.x);
        Assert.Contains("Banner ad shown: Banner TopRight", log.ToString());
        ObjectivesWindow objectives = get<ObjectivesWindow>();
        Assert.Equal("Drive the vehicle to the marked place", objectives.text.text);
        Assert.Equal(1, objectives.transform.localScale.x);
        Host.tap("tree");
        Host.wait(0.6f);
        Assert.Equal(0, objectives.transform.localScale.x);
        Host.tap("helpButton");
        Host.wait(0.6f);
        Assert.Equal(1, objectives.transform.localScale.x);

        Assert.Equal(0, Camera.main.transform.position.x);
        driveRight(3);
        Assert.InRange(Camera.main.transform.position.x, 1, roller.transform.position.x);
        driveRight(6);
        Host.wait(2);
        // The camera stops where its right edge meets the level's 19.2 width. Half the 12.8 wide
        // view is 6.4, so it stops at 12.8.
        Assert.Equal(19.2f - 6.4f, Camera.main.transform.position.x, 2);
    }

    [Fact]
    public void leftRightDrivesTheSideHeldAndShowsOnlyTheRollersControls()
    {
        level("1");
        driveRight(1);
        // From -4.5, one second of driving brings the roller to about -1.5. The zero velocity
        // after release shows the roller stops when the control is let go.
        Assert.Equal(-1.5f, roller.transform.position.x, 1);
        Assert.Equal(0, roller.GetComponent<Rigidbody2D>().velocity.x);
        Host.touch("leftRightController", -1, 0, 0.5f);
        Assert.Equal(-3, roller.transform.position.x, 1);
        Assert.NotNull(find("leftRightController"));
        Assert.All(new[] { "padbase", "upDownController", "catchButton", "switchButton", "destroyButton" }, n => Assert.Null(find(n)));
    }

    [Fact]
    public void switchAndDeleteTheVehicles()
    {
        // The second roller stands at x=2. The switch button moves control to vehicle 1.
        tempLevel(ROLLER + "<v n='Roller' d='0' x='2' y='-2.5'/><o t='2' v='0' x='15' y='-2.5'/>");
        GameScene scene = get<GameScene>();
        Assert.True(find("arrow").activeSelf);
        Assert.Null(find("destroyButton"));
        Host.tap("switchButton");
        Assert.Equal(1, scene.currentVehicleID);
        Assert.True(scene.globalGameAudioManager.wooshAudioSource.isPlaying);
        Assert.Null(find("arrow"));
        driveRight(1);
        // Only the current vehicle drives: the second roller goes from 2 to about 5, the same 3
        // units a second as the first.
        Assert.Equal(5, rollers().Max(r => r.transform.position.x), 1);
        Host.tap("destroyButton");
        // Destroy removes the current vehicle. With one left, the switch button goes as well.
        Assert.Single(rollers());
        Assert.Null(find("switchButton"));
    }

    [Fact]
    public void driveObjectiveCountsDownOnItsTarget()
    {
        level("1");
        ProgressClock clock = get<ProgressClock>();
        driveRight(4.6f);
        // On the target the clock shows 3. Leaving it hides the clock and plays the failure sound,
        // and coming back starts the count again.
        Assert.Equal("3", clock.timerText.text);
        Host.touch("leftRightController", -1, 0, 0.8f);
        Assert.Equal(0, clock.transform.localScale.x);
        Assert.True(get<GameScene>().globalGameAudioManager.failureAudioSource.isPlaying);
        driveRight(1);
        Host.wait(1.05f);
        Assert.Equal("2", clock.timerText.text);
        Host.wait(1);
        Assert.Equal("1", clock.timerText.text);
        Host.wait(1.3f);
        Assert.Equal("Level completed!", menuText);
    }

    [Fact]
    public void drivingOntoTheHitchConnectsTheTrailer()
    {
        level("4");
        driveRight(2);
        Assert.True(get<GameScene>().getTrailer().isConnected());
        Assert.Equal("Level completed!", menuText);
        Assert.NotNull(find("share"));
    }

    [Fact]
    public void nextLevelOpensAndLoadsWithVideoAdsByTheirRules()
    {
        level("4");
        manager.world1MaxUnlockedLevel = 4;
        driveRight(2);
        // Completing level 4 while 4 is the highest open level opens 5.
        Assert.Equal(5, PlayerPrefs.GetInt("prefsWorld1"));
        Host.tap("back");
        Host.wait(0.3f);
        SpriteRenderer curtain = find("sceneAnimator").GetComponent<SpriteRenderer>();
        // 0.3 s into the fade the curtain covers the whole 12.8 by 7.2 view around the camera, at
        // about 0.6 alpha.
        Assert.Equal(new Vector2(12.8f, 7.2f), (Vector2)curtain.bounds.size);
        Assert.Equal((Vector2)Camera.main.transform.position, (Vector2)curtain.bounds.center);
        Assert.Equal(0.6f, curtain.color.a, 1);
        Host.wait(0.8f);
        Assert.Equal("5", manager.levelToLoad);
        Assert.NotNull(get<Brick>());
        driveRight(3);
        Assert.Equal("Level completed!", menuText);
        // No video ad shows at this completion. It shows on the back tap that follows.
        Assert.DoesNotContain("Video ad shown", log.ToString());
        Host.tap("back");
        Assert.Contains("Video ad shown", log.ToString());
    }

    [Fact]
    public void theLastLevelCompletesTheWorldAndABonusLevelTheBonus()
    {
        level("24");
        driveRight(3.6f);
        Host.wait(3.3f);
        Assert.Equal("World completed!", menuText);
        // The world's last level and a bonus level offer no back (next) button. A bonus completion
        // leaves world 1's highest open level at 1.
        Assert.Null(find("back"));

        level("1001");
        driveRight(4);
        Assert.Equal("Level completed!", menuText);
        Assert.Null(find("back"));
        Assert.Equal(1, manager.world1MaxUnlockedLevel);
    }

    [Fact]
    public void pauseStopsTimeAndAudioUntilResumedRestartedOrLeft()
    {
        level("1");
        Host.tap("pauseButton");
        // Pause stops time and audio. The first back resumes at time scale 1 and closes the menu,
        // and the second back opens the menu again.
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal("Paused", menuText);
        Assert.Null(find("share"));
        Host.back();
        Assert.Equal(1, Time.timeScale);
        Assert.Null(find("menuWindow"));
        Host.back();
        Host.tap("back");
        Assert.False(AudioListener.pause);

        driveRight(1);
        Host.back();
        Host.tap("restart");
        Host.wait(1.1f);
        // Restart puts the roller back at its start of -4.5.
        Assert.Equal(-4.5f, roller.transform.position.x);

        Host.back();
        Host.tap("exit");
        Host.wait(1.1f);
        // Exit leads to scene 1 with the menu music playing and audio no longer paused.
        Assert.Equal(1, Engine.scene);
        Assert.True(manager.menuMusic.isPlaying);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void skipUsesASkipOrBuysTen()
    {
        level("1");
        Host.back();
        Host.tap("skip");
        Host.wait(1.1f);
        // A skip loads the next level, opens it, and leaves 1 skip saved in prefs.
        Assert.Equal("2", manager.levelToLoad);
        Assert.Equal(2, manager.world1MaxUnlockedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("skips"));

        // The -1 is a change to the count, taking it to 0. With none left, skip tries to buy
        // skip10, which fails unless the store is told to pay.
        manager.saveSkipLevelCount(-1);
        Host.back();
        Host.tap("skip");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'skip10'", log.ToString());
        Assert.Equal(0, manager.skipLevelCount);
        UnityPurchasing.payNextPurchase();
        Host.tap("skip");
        Assert.Equal(10, manager.skipLevelCount);
        Assert.Equal("Skip level (10 left)", get<MenuWindow>().skipText.text);
    }

    [Fact]
    public void theSettingsLayoutPlacesTheControlsInTheGame()
    {
        menu();
        Host.tap("settings");
        Host.wait(1.1f);
        Assert.Equal(-4.6f, x("leftRightController"), 3);
        Host.touch("leftRightController", -1.2f, 0.6f, 0); // its top left corner, below the up/down pad
        Host.tap("bigger");
        Host.drag(200, 100, "leftRightController");
        Host.drag(300, -150, "pauseButton");
        Host.back();
        Host.wait(1.1f);
        Assert.Equal(0, Engine.scene);

        level("1");
        Transform leftRight = find("leftRightController").transform;
        // The drag moved the control by 100 pixels a unit: -4.6 + 200 / 100 = -2.6. One "bigger"
        // tap gives a scale of 1.1.
        Assert.Equal(-2.6f, leftRight.localPosition.x, 3);
        Assert.Equal(-1.6f, leftRight.localPosition.y, 3);
        Assert.Equal(1.1f, leftRight.localScale.x, 3);
        Assert.Equal(-2.8f, find("pauseButton").transform.localPosition.x, 3);
        driveRight(1);
        // Driving still works from the moved and enlarged control.
        Assert.Equal(-1.5f, roller.transform.position.x, 1);

        start();
        Host.tap("settings");
        Host.wait(1.1f);
        Assert.Equal(1.1f, find("leftRightController").transform.localScale.x, 3);
        Assert.Equal(1.5f, find("pauseButton").transform.localPosition.y, 3);
    }

    [Fact]
    public void theTempLevelLoadsFromTheDataFolder()
    {
        // Objective t='0' is connecting the trailer.
        tempLevel(ROLLER + "<t n='trailer' d='1' x='8' y='-2.6'/><o t='0' v='0'/>");
        Assert.Equal("Connect the trailer to the vehicle", get<ObjectivesWindow>().text.text);
        Assert.NotNull(get<BaseTrailer>());
    }
}
