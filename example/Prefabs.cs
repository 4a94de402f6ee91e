// The host's prefabs: one plain prefab for each name that the shipped levels and the tests use, with the
// children and components that GameScene reaches.
using System;
using UnityEngine;
using static Scenes;

public static class Prefabs
{
    /// <summary>
    /// Hands the builder to the engine under a resource path. Each builder makes new objects on
    /// every call, so instances share no components.
    /// </summary>
    private static void prefab(string path, Func<GameObject> build) => Engine.registerPrefab(path, build);

    public static void register()
    {
        // The plain and "Right" names get identical builders.
        foreach (string direction in new[] { "", "Right" })
        {
            // The roller's physics body and script sit on the child "roller", not on the root that
            // the builder returns.
            prefab("Roller" + direction, () =>
            {
                GameObject root = new GameObject("rollerPrefab");
                GameObject roller = make("roller", root.transform, 0, 0, 0, 1.6f, 1, true);
                roller.AddComponent<Rigidbody2D>();
                roller.AddComponent<Roller>();
                return root;
            });
            prefab("trailer" + direction, () =>
            {
                GameObject trailer = make("trailer", null, 0, 0, 0, 1.2f, 0.8f, trigger: true);
                trailer.AddComponent<BaseTrailer>();
                return trailer;
            });
        }
        // Ground gets a sprite and the two path components but no collider of its own.
        prefab("terrain/ground", () =>
        {
            GameObject ground = make("ground", null, 0, 0, 1, 1, 1);
            ground.AddComponent<Ferr2D_Path>();
            ground.AddComponent<Ferr2DT_PathTerrain>();
            return ground;
        });
        // Decor is drawn at z 2 and has no collider. foreach gives each lambda its own decor
        // value.
        foreach (string decor in new[] { "tree", "cone", "house" })
            prefab("decor/" + decor, () => make(decor, null, 0, 0, 2, 1, 1.5f));

        // Brick has a solid collider, while tarmac's collider is a trigger.
        prefab("objects/brick", () => component<Brick>(make("brick", null, 0, 0, 0, 0.6f, 0.4f, true)));
        prefab("objects/tarmac", () => component<TarmacRock>(make("tarmac", null, 0, 0, 0, 0.8f, 0.3f, trigger: true)));
        baseObject<BaseObject>("box", BaseObject.ObjectType.BOX);
        baseObject<BaseObject>("pipe", BaseObject.ObjectType.PIPE);
        baseObject<Bin>("bin", BaseObject.ObjectType.BIN);
        baseObject<DamageableObject>("oil", BaseObject.ObjectType.OIL);
        baseObject<DamageableObject>("car1", BaseObject.ObjectType.CAR);

        prefab("features/tip", () => make("tip", null, 0, 0, 0, 0.8f, 1, true));
        prefab("features/wall", () => make("wall", null, 0, 0, 0, 0.3f, 3, true));
        // The hole's collider is a trigger at z 0.5.
        prefab("features/hole", () => component<HoleFillSensor>(make("hole", null, 0, 0, 0.5f, 1, 1, trigger: true)));
        prefab("features/cement", () =>
        {
            // The form itself has no collider. Its sensor is a 2 by 0.2 trigger child at the
            // form's lower edge, 0.1 nearer the camera.
            GameObject form = make("cement", null, 0, 0, 0.5f, 2, 1);
            component<CementSensor>(make("cementLevel", form.transform, 0, -0.5f, -0.1f, 2, 0.2f, trigger: true));
            return form;
        });
        prefab("features/fire", () =>
        {
            GameObject fire = make("fire", null, 0, 0, 0, 1, 1);
            component<FireSensor>(make("fireSensor", fire.transform, 0, 0, 0, 1, 1, trigger: true));
            return fire;
        });
        platform<PlatformHorizontal>("platformHorizontal");
        platform<PlatformVertical>("platformVertical");
        gate<Gate>("gate");
        gate<GateDown>("gate2");
        for (int i = 1; i <= 3; i++)
        {
            // name is declared inside the loop so each lambda keeps its own part number. Capturing
            // i instead would give every builder the value 4 left after the loop.
            string name = "bridgePart" + i;
            prefab("features/" + name, () =>
            {
                GameObject part = make(name, null, 0, 0, 0, 2, 0.3f, true);
                part.AddComponent<Rigidbody2D>();
                return component<Bridge>(part);
            });
        }
        rotor("rotor1", false);
        rotor("rotor2", true);
    }

    /// <summary>
    /// Adds T and returns the same object, so a builder can wrap make in one expression.
    /// </summary>
    private static GameObject component<T>(GameObject o) where T : Component, new()
    {
        o.AddComponent<T>();
        return o;
    }

    /// <summary>
    /// Every such object is 0.8 square, with a solid collider and its objectType set. Damageable
    /// kinds also get a health bar child 0.5 up, holding a 1 by 0.1 "health" child whose transform
    /// the bar keeps.
    /// </summary>
    private static void baseObject<T>(string name, BaseObject.ObjectType type) where T : BaseObject, new() => prefab("objects/" + name, () =>
    {
        GameObject o = make(name, null, 0, 0, 0, 0.8f, 0.8f, true);
        T baseObject = o.AddComponent<T>();
        baseObject.objectType = type;
        if (baseObject is DamageableObject damageable)
        {
            GameObject bar = make("healthBar", o.transform, 0, 0.5f, -0.1f);
            damageable.healthBar = bar.AddComponent<HealthBar>();
            damageable.healthBar.healthTransform = make("health", bar.transform, 0, 0, 0, 1, 0.1f).transform;
        }
        return o;
    });

    private static void platform<T>(string name) where T : BasePlatform, new() => prefab("features/" + name, () =>
    {
        GameObject o = make(name, null, 0, 0, 0, 2, 0.3f, true);
        o.AddComponent<Rigidbody2D>();
        return component<T>(o);
    });

    // A step button: the plate slides down onto its base; pressed below 0.16.
    private static void stepButton(Transform parent, BaseActivatedFeature feature)
    {
        // The base has a sprite but no collider. The plate starts 0.3 above it, solid and on the
        // slider joint, and feature holds the gate or rotor the button was made for.
        StepButton step = make("stepButton", parent, 0, 0, 0, 1, 0.2f).AddComponent<StepButton>();
        GameObject plate = make("plate", step.transform, 0, 0.3f, -0.1f, 1, 0.2f, true);
        step.sliderJoint = plate.AddComponent<SliderJoint2D>();
        step.feature = feature;
    }

    private static void gate<T>(string name) where T : BaseActivatedFeature, new() => prefab("features/" + name, () =>
    {
        // The root holds the door and the step button side by side. The door carries the gate
        // script and the physics body.
        GameObject root = new GameObject(name);
        GameObject door = make(name + "Door", root.transform, 0, 0, 0, 0.4f, 2, true);
        T gate = door.AddComponent<T>();
        // mainBody and gateAudio are set through reflection on the concrete T, so each gate type
        // needs public fields with exactly these names.
        typeof(T).GetField("mainBody").SetValue(gate, door.AddComponent<Rigidbody2D>());
        typeof(T).GetField("gateAudio").SetValue(gate, audio(door, "gate"));
        stepButton(root.transform, gate);
        return root;
    });

    private static void rotor(string name, bool buttonControlled) => prefab("features/" + name, () =>
    {
        GameObject root = new GameObject(name);
        // The blade's joint goes into rotorJoint. Only rotor2 gets a step button, wired to this
        // rotor.
        Rotor rotor = root.AddComponent<Rotor>();
        GameObject blade = make(name + "Blade", root.transform, 0, 0, 0, 2, 0.3f, true);
        rotor.rotorJoint = blade.AddComponent<HingeJoint2D>();
        if (buttonControlled) stepButton(root.transform, rotor);
        return root;
    });
}
