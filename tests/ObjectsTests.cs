/*
 * Exercises the game's interactive objects with xUnit. Each test loads either a numbered level or
 * an inline level built from ROLLER plus markup, then drives play through Host touches, moves,
 * waits and taps. It asserts on transforms, components and the MenuWindow text. The helpers share
 * one convention: completion is read from the menu text, and drop spawns an object and advances
 * exactly one frame so its effect can be checked straight away.
 */
using UnityEngine;
using Xunit;

public class ObjectsTests : GameTest
{
    /// <summary>
    /// Uses a null-conditional read, so this is false while no MenuWindow exists; it matches the
    /// exact text only.
    /// </summary>
    private static bool levelCompleted => get<MenuWindow>()?.text.text == "Level completed!";
    /// <summary>
    /// Pushes the controller at (1, 0) for the given time; tests pass -1 for x directly to drive
    /// left.
    /// </summary>
    private static void driveRight(float seconds) => Host.touch("leftRightController", 1, 0, seconds);

    private static void drop(string tag, Vector3 at)
    {
        // The object returned by make gets the tag, and the following frame lets the drop take
        // effect before the next assertion.
        Scenes.make(tag, null, at.x, at.y, 0, 0.2f, 0.2f, true).tag = tag;
        Engine.frame();
    }

    [Fact]
    public void theRollerFlattensTheTarmacItPasses()
    {
        level("2");
        driveRight(1.5f);
        TarmacRock rock = get<TarmacRock>();
        Assert.True(rock.isFlat());
        // A flattened rock has a y scale of 0.3, compared to three decimal places.
        Assert.Equal(0.3f, rock.transform.localScale.y, 3);
        Assert.False(levelCompleted);
        driveRight(2);
        Assert.True(levelCompleted);
    }

    [Fact]
    public void onlyAHardHitBreaksABrick()
    {
        level("5");
        // A slow pass at speed 1 leaves the brick whole; only after backing off and returning at
        // speed 3 does the level complete.
        get<Roller>().speed = 1;
        driveRight(8);
        Assert.False(get<Brick>().isBroken());
        Host.touch("leftRightController", -1, 0, 8);
        get<Roller>().speed = 3;
        driveRight(3);
        Assert.True(levelCompleted);
    }

    [Fact]
    public void placeObjectWantsEachDestinationFilledByItsType()
    {
        // The box's a is 5 and the pipe's a is 8, so the first moves swap them and must fail,
        // while the second moves put each near its own value.
        tempLevel(ROLLER + "<pobj n='box' x='0' y='0' a='5' b='0'/><pobj n='pipe' x='2' y='0' a='8' b='0'/><o t='4' n='0;1'/>");
        Host.move("pipe", 5, 0);
        Host.move("box", 8, 0);
        Host.wait(4);
        Assert.False(levelCompleted);
        Host.move("pipe", 8.2f, 0);
        Host.move("box", 5, 0.3f);
        Host.wait(3.5f);
        Assert.True(levelCompleted);
    }

    [Fact]
    public void loadOnVehicleWantsTheCargoOnTheVehicle()
    {
        tempLevel(ROLLER + "<obj n='box' x='2' y='0'/><o t='3' v='0' n='0'/>");
        // At x -2 the cargo is not accepted; at -4.5 it is.
        Host.move("box", -2, -1.6f);
        Host.wait(4);
        Assert.False(levelCompleted);
        Host.move("box", -4.5f, -1.6f);
        Host.wait(3.5f);
        Assert.True(levelCompleted);
    }

    [Fact]
    public void fillTheHoleWantsEveryObjectInside()
    {
        tempLevel(ROLLER + "<m n='hole' x='4' y='-2' a='2' b='1'/><obj n='box' x='0' y='0'/><obj n='pipe' x='1' y='0'/><o t='9' n='0;1'/>");
        // With only the box inside the hole the level stays open; it completes once the pipe joins
        // it.
        Host.move("box", 3.6f, -2);
        Host.wait(4);
        Assert.False(levelCompleted);
        Host.move("pipe", 4.4f, -2);
        Host.wait(3.5f);
        Assert.True(levelCompleted);
    }

    [Fact]
    public void aBinIsEmptiedUpsideDown()
    {
        tempLevel(ROLLER + "<obj n='bin' x='2' y='0'/><o t='8' n='0'/>");
        // Turning the bin 90 degrees is not enough; 180 degrees completes.
        find("bin").transform.eulerAngles = new Vector3(0, 0, 90);
        Host.wait(0.1f);
        Assert.False(levelCompleted);
        find("bin").transform.eulerAngles = new Vector3(0, 0, 180);
        Host.wait(0.1f);
        Assert.True(levelCompleted);
    }

    [Fact]
    public void cementFillsTheFormUpToItsLevel()
    {
        tempLevel(ROLLER + "<m n='cement' x='4' y='-2.5' a='-2'/><o t='5' v='0' a='-1.5'/>");
        Transform level = find("cementLevel").transform;
        // Fourteen drops at the level marker leave the form short, and the fifteenth completes it
        // without any wait.
        for (int i = 0; i < 14; i++) drop("cement", level.position);
        Assert.False(levelCompleted);
        drop("cement", level.position);
        Assert.True(levelCompleted);
    }

    [Fact]
    public void aFireGrowsUntilTheWaterPutsItOut()
    {
        tempLevel(ROLLER + "<m n='fire' x='4' y='0' a='2'/><o t='7' n='0'/>");
        Transform fire = find("fire").transform;
        // The fire's x scale grows from 0.5 to 1.5 over four seconds, and it takes three water
        // drops to finish it.
        Assert.Equal(0.5f, fire.localScale.x);
        Host.wait(4);
        Assert.Equal(1.5f, fire.localScale.x);
        drop("water", fire.position);
        drop("water", fire.position);
        Assert.False(levelCompleted);
        drop("water", fire.position);
        Assert.True(levelCompleted);
    }

    [Fact]
    public void aDamageableObjectHitTooOftenExplodesAndFailsTheLevel()
    {
        level("14");
        GameObject oil = find("oil");
        get<GameScene>().hookedObjects.Add(oil.GetComponent<DamageableObject>().GetInstanceID());
        driveRight(1.5f);
        // One hit leaves the health bar at 0.4.
        Assert.Equal(0.4f, find("health").transform.localScale.x, 3);
        Host.touch("leftRightController", -1, 0, 1.5f);
        Assert.Null(find("oil"));
        Assert.Empty(get<GameScene>().hookedObjects);
        Assert.Equal("Level failed", get<MenuWindow>().text.text);
        // The failure menu offers restart, exit and skip, but not back or share.
        Assert.Null(find("back"));
        Assert.All(new[] { "restart", "exit", "skip" }, name => Assert.NotNull(find(name)));
        Assert.Null(find("share"));
    }

    [Fact]
    public void platformsTravelAndWaitAndGatesFollowTheirStepButtons()
    {
        tempLevel(ROLLER + "<m n='platformHorizontal' x='0' y='0' a='2' b='1' c='1'/><m n='platformVertical' x='6' y='0' a='1' b='0.5' c='2'/>"
            + "<m n='gate' x='-3' y='0' a='-2' b='-2'/><m n='gate2' x='3' y='0' a='4' b='-2'/>");
        Transform gate = find("gateDoor").transform, gate2 = find("gate2Door").transform;
        // Each step plate is child 0 of child 1 of its gate.
        Transform[] plates = { find("gate").transform.GetChild(1).GetChild(0), find("gate2").transform.GetChild(1).GetChild(0) };
        // At local y 0.1 the doors rise to 1.5 and fall to -1.5; at 0.3 both return to 0.
        foreach (Transform plate in plates) plate.localPosition = new Vector3(0, 0.1f);
        Host.wait(2.5f);
        Assert.Equal(2, x("platformHorizontal"), 1);
        Assert.Equal(1, find("platformVertical").transform.position.y, 1);
        Assert.Equal(1.5f, gate.position.y, 1);
        Assert.Equal(-1.5f, gate2.position.y, 1);
        foreach (Transform plate in plates) plate.localPosition = new Vector3(0, 0.3f);
        Host.wait(2);
        // The horizontal platform is at x 2 after 2.5 s, x 0.5 after 4.5 s and x 0 after 5.5 s, to
        // one decimal.
        Assert.Equal(0.5f, x("platformHorizontal"), 1);
        Assert.Equal(0, gate.position.y, 1);
        Assert.Equal(0, gate2.position.y, 1);
        Host.wait(1);
        Assert.Equal(0, x("platformHorizontal"), 1);
    }

    [Fact]
    public void rotorsTurnBridgesSnapAndWallsKeepTheirAngle()
    {
        tempLevel(ROLLER + "<m n='rotor1' x='0' y='0' a='90'/><m n='rotor2' x='3' y='0' a='60' b='5' c='-2'/>"
            + "<m n='bridgePart1' x='0' y='2' a='4' b='1'/><m n='wall' x='-3' y='0' a='30'/>");
        Transform rotor1 = find("rotor1Blade").transform, rotor2 = find("rotor2Blade").transform;
        float angle1 = rotor1.eulerAngles.z, angle2 = rotor2.eulerAngles.z;
        Host.wait(1);
        // Each blade turns by its a value in one second.
        Assert.Equal(angle1 + 90, rotor1.eulerAngles.z, 0);
        Assert.Equal(angle2 + 60, rotor2.eulerAngles.z, 0);
        find("plate").transform.localPosition = Vector3.zero;
        Host.wait(0.5f);
        // After the plate is zeroed and half a second passes, rotor2 sits between 30 and 40
        // degrees past its start.
        Assert.InRange(rotor2.eulerAngles.z, angle2 + 30, angle2 + 40);
        Assert.Equal(30, find("wall").transform.eulerAngles.z, 3);

        Host.move("bridgePart1", 3.8f, 1.1f);
        // Dropping the part near (3.8, 1.1) snaps it, so the later move to the origin leaves x at
        // 4.
        Host.move("bridgePart1", 0, 0);
        Assert.Equal(4, x("bridgePart1"));
    }

    [Fact]
    public void theTipSignOpensItsTip()
    {
        tempLevel(ROLLER + "<m n='tip' x='2' y='0' t='2'/>");
        Host.tap("tip");
        Host.wait(0.6f);
        TipWindow tipWindow = get<TipWindow>();
        Assert.Equal(1, tipWindow.transform.localScale.x);
        // The tip's t value picks the sprite; opening scales the window to 1 and closing scales it
        // back to 0 within 0.6 s.
        Assert.Equal("2", tipWindow.tipRenderer.sprite.name);
        Host.tap("tipClose");
        Host.wait(0.6f);
        Assert.Equal(0, tipWindow.transform.localScale.x);
    }
}
