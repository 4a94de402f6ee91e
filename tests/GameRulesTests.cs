using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameRulesTests : GameTest
{
    // a vehicle that needs every control and notes what they tell it
    public class Recorder : BaseVehicle
    {
        public readonly List<string> calls = new List<string>();
        public override VehicleType getVehicleType() => VehicleType.ROLLER;
        /// <summary>
        /// These controller flags decide which controls the test can touch. The test expects
        /// padbase, upDownController and catchButton, and no leftRightController.
        /// </summary>
        public override void onVehicleActivated() => gameScene.displayController(true, true, false, true);
        public override void onDigitalControllerChanged(float x, float y) => note($"digital {x:0.##} {y:0.##}");
        public override void onUpDownControllerChanged(float direction) => note("upDown " + direction);
        public override void stopLine() => note("stopLine");
        public override void onCatchButtonPressed() => note("catch");
        public override void onCatchButtonUp() => note("release");

        private void note(string call)
        {
            // A repeat of the last call is dropped, so a control held for several frames records
            // once. The expected list in the test relies on this, e.g. a 0.1 s touch of padbase
            // gives one "digital 0.5 -0.5".
            if (calls.Count == 0 || calls[^1] != call) calls.Add(call);
        }
    }

    [Fact]
    public void controlsTellTheVehicleTheirDirections()
    {
        // The temp level's <v n='Recorder'/> builds its vehicle from this prefab. The Recorder
        // needs a Rigidbody2D beside it on the same child.
        Engine.registerPrefab("Recorder", () =>
        {
            GameObject root = new GameObject("recorderPrefab");
            GameObject vehicle = Scenes.make("recorder", root.transform, 0, 0, 0, 1, 1, true);
            vehicle.AddComponent<Rigidbody2D>();
            vehicle.AddComponent<Recorder>();
            return root;
        });
        tempLevel("<v n='Recorder' d='0' x='0' y='-2.5'/>");
        Recorder recorder = get<Recorder>();
        Assert.Null(find("leftRightController"));
        Host.touch("padbase", 0.5f, -0.5f, 0.1f);
        Host.touch("upDownController", 0, 1, 0.1f);
        Host.touch("upDownController", 0, -1, 0.1f);
        Host.touch("catchButton", 0, 0, 0.1f);
        // With pressing mode off, each tap toggles, so two taps give "catch" and then "release".
        // The held touch before this also gives both, on press and on lift.
        get<GameScene>().catchControllerSetPressingMode(false);
        Host.tap("catchButton");
        Host.tap("catchButton");
        Assert.Equal(new[] { "digital 0.5 -0.5", "digital 0 0", "upDown 1", "stopLine", "upDown -1", "stopLine",
            "catch", "release", "catch", "release" }, recorder.calls);
        // After the pad is released the stick returns onto its base, which also produced "digital
        // 0 0".
        Assert.Equal((Vector2)find("padbase").transform.position, (Vector2)find("padStick").transform.position);
    }

    [Fact]
    public void theCameraStaysInsideTheLevelsWalls()
    {
        level("1");
        SmoothCamera2D camera = new SmoothCamera2D(Camera.main);
        camera.SetBoundX(20, 5);
        camera.SetDirectPosition(new Vector3(100, 100));
        // A position far outside the walls is clamped to the nearest corner the bounds allow.
        Assert.Equal(new Vector3(13.6f, 1.4f, -10).ToString(), Camera.main.transform.position.ToString());
        camera.SetChaseTarget(find("roller").transform);
        camera.OnUpdate();
        Assert.InRange(Camera.main.transform.position.x, 10, 13.5f);
        camera.SetBoundX(3, 3);
        camera.SetDirectPosition(new Vector3(100, 100));
        // With SetBoundX(3, 3) the camera is held at 0,0 whatever position is asked for.
        Assert.Equal(0, Camera.main.transform.position.x);
        Assert.Equal(0, Camera.main.transform.position.y);
    }

    [Fact]
    public void unlockNextLevelOpensAWorldsNextLevelFromItsLastOpenOne()
    {
        menu();
        GameManager manager = GameManager.getInstance;
        manager.worldID = 2;
        // Global id 26 is world 2's second level, which is not its last open one, so nothing
        // opens. Id 25 (24 levels a world, plus 1) is, so it opens level 2.
        manager.unlockNextLevel(26);
        Assert.Equal(1, manager.world2MaxUnlockedLevel);
        manager.unlockNextLevel(25);
        Assert.Equal(2, manager.world2MaxUnlockedLevel);
        Assert.Equal(1, manager.world1MaxUnlockedLevel);
        manager.worldID = 7;
        // World 7 starts at global 145 (6 * 24 + 1), so this opens its level 2.
        manager.unlockNextLevel(145);
        Assert.Equal(2, PlayerPrefs.GetInt("prefsWorld7"));
    }
}
