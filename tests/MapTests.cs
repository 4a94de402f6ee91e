using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MapTests : GameTest
{
    private static LevelSelectionWindow window => get<MapScene>().levelSelectionWindow;
    private static string levelText(int n) => window.levelButtons[n - 1].text;

    [Fact]
    public void draggingMovesTheMapInsideItsBounds()
    {
        map();
        Host.drag(-300, 0);
        // A drag moves the map 100 pixels a unit, so -300 gives 3. A vertical drag leaves y at 0.
        // A long drag stops at the bound of 7.6.
        Assert.Equal(3, Camera.main.transform.position.x, 2);
        Host.drag(0, 100);
        Assert.Equal(0, Camera.main.transform.position.y, 2);
        Host.drag(-1500, 0);
        Assert.Equal(7.6f, Camera.main.transform.position.x, 2);
    }

    [Fact]
    public void aWorldOpensItsLevelsForANewPlayer()
    {
        map();
        foreach (string world in new[] { "hard", "city" })
        {
            Transform button = find(world).transform;
            Engine.setTouch(Camera.main.WorldToScreenPoint(button.position), TouchPhase.Began);
            Engine.frame();
            // A pressed world button shrinks to 0.9. It returns to 1 and opens its window only on
            // release.
            Assert.Equal(0.9f, button.localScale.x, 3);
            Engine.setTouch(Camera.main.WorldToScreenPoint(button.position), TouchPhase.Ended);
            Engine.frame();
            Assert.Equal(1, button.localScale.x);
            Assert.True(window.gameObject.activeSelf);
            Assert.Equal("1", levelText(1));
            // For a new player only level 1 is open, and locked buttons show no number.
            Assert.Equal("", levelText(2));
            Host.tap("close");
            Host.wait(0.6f);
            Assert.Equal(1, Engine.scene);
            Assert.False(window.gameObject.activeSelf);
        }
        Host.tap("snowland");
        // The first back closes the level window, and the second goes to the menu, scene 0.
        Host.back();
        Assert.False(window.gameObject.activeSelf);
        Host.back();
        Host.wait(0.6f);
        Assert.Equal(0, Engine.scene);
    }

    [Fact]
    public void anOpenLevelStartsWithItsGlobalID()
    {
        map();
        Host.tap("docks");
        // A tap on a locked level does nothing, so the scene stays 1.
        Host.tap("level2");
        Host.wait(0.6f);
        Assert.Equal(1, Engine.scene);
        Host.tap("level1");
        Assert.False(GameManager.getInstance.menuMusic.isPlaying);
        Host.wait(0.6f);
        Assert.Equal(2, Engine.scene);
        // Level 1 of docks, world 2, loads as global id 25.
        Assert.Equal("25", GameManager.getInstance.levelToLoad);
        Assert.Equal(2, GameManager.getInstance.worldID);
    }

    [Fact]
    public void bonusLevelsOpenAsUnlocked()
    {
        map();
        // With bonus 3 open, level 1 stays locked, and the fourth button is hidden.
        GameManager.getInstance.unlockBonus3();
        Host.tap("bonus");
        Assert.False(window.levelButtons[3].gameObject.activeSelf);
        Host.tap("level1");
        Assert.True(get<MapScene>().popup.activeSelf);
        Assert.Equal("This bonus level is still locked.", get<MapScene>().bonusInfoText.text);
        Host.back();
        Assert.False(get<MapScene>().popup.activeSelf);

        // A fresh start keeps the bonus open, so its level 3 loads as 1003.
        map();
        Host.tap("bonus");
        Assert.Equal("", levelText(1));
        Host.tap("level3");
        Host.wait(0.6f);
        Assert.Equal("1003", GameManager.getInstance.levelToLoad);
    }

    [Fact]
    public void premiumIsBoughtOnlyWhenTheStorePays()
    {
        map();
        Host.tap("premium");
        // The store declines by default, so the premium window stays shut.
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'premium', PurchaseFailureReason: PaymentDeclined", log.ToString());
        Assert.False(window.gameObject.activeSelf);

        UnityPurchasing.payNextPurchase();
        Host.tap("premium");
        Assert.True(window.gameObject.activeSelf);
        Host.tap("level1");
        Host.wait(0.6f);
        // Premium's level 1 loads as 121, the first level of world 6 (5 * 24 + 1).
        Assert.Equal("121", GameManager.getInstance.levelToLoad);

        map();
        Host.tap("premium");
        // After a fresh start the bought premium opens without a new purchase.
        Assert.True(window.gameObject.activeSelf);
    }

    [Fact]
    public void moreOpensItsLink()
    {
        map();
        Host.tap("more");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.zenmevio.constructioncity2.winter", log.ToString());
    }
}
