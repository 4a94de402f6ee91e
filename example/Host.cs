// The host's commands: typed input for the game, a frame of 1/60 s at a time.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Registers every scene and prefab before loading scene 0, then runs one frame so the menu's
    /// objects exist before the first command reads or touches them.
    /// </summary>
    public static void start()
    {
        Scenes.register();
        Engine.loadScene(0);
        Engine.frame();
    }

    public static void wait(float seconds)
    {
        // The frame count is rounded: at 1/60 s per frame, wait 0.5 runs 30 frames, and a wait
        // under half a frame runs none.
        for (int i = 0; i < Math.Round(seconds / Engine.frameTime); i++) Engine.frame();
    }

    /// <summary>
    /// Aims at the centre of the object's collider bounds if it has one, or else at its position,
    /// shifts that by dx and dy in world units, and converts the result to screen pixels through
    /// the main camera. When Find returns null the command fails with an ArgumentException.
    /// </summary>
    private static Vector2 screenPoint(string name, float dx = 0, float dy = 0)
    {
        GameObject o = GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
        Collider2D collider = o.GetComponent<Collider2D>();
        Vector3 centre = collider != null ? collider.bounds.center : o.transform.position;
        return Camera.main.WorldToScreenPoint(new Vector3(centre.x + dx, centre.y + dy));
    }

    /// <summary>
    /// Sets the touch state and advances one frame, so each phase lasts exactly one frame.
    /// </summary>
    private static void frame(Vector2 point, TouchPhase phase)
    {
        Engine.setTouch(point, phase);
        Engine.frame();
    }

    /// <summary>
    /// A tap is two frames on the same point: Began, then Ended.
    /// </summary>
    public static void tap(string name)
    {
        Vector2 point = screenPoint(name);
        frame(point, TouchPhase.Began);
        frame(point, TouchPhase.Ended);
    }

    /// <summary>
    /// Began, then the rounded number of Stationary frames, then Ended. A 1 s touch at 1/60 s spans
    /// 62 frames, and a 0 s touch is a plain tap.
    /// </summary>
    public static void touch(string name, float dx, float dy, float seconds)
    {
        Vector2 point = screenPoint(name, dx, dy);
        frame(point, TouchPhase.Began);
        for (int i = 0; i < Math.Round(seconds / Engine.frameTime); i++) frame(point, TouchPhase.Stationary);
        frame(point, TouchPhase.Ended);
    }

    /// <summary>
    /// Unlike touch, dx and dy here are screen pixels. The drag starts at the named object or at
    /// the screen centre and moves a tenth of the way in each of ten Moved frames, so drag 100 0
    /// steps 10 pixels a frame.
    /// </summary>
    public static void drag(float dx, float dy, string name = null)
    {
        Vector2 point = name != null ? screenPoint(name) : new Vector2(Screen.width / 2f, Screen.height / 2f);
        frame(point, TouchPhase.Began);
        // The assignment inside the call carries each step forward, so Ended lands on the last
        // moved point.
        for (int i = 0; i < 10; i++) frame(point = point + new Vector2(dx / 10, dy / 10), TouchPhase.Moved);
        frame(point, TouchPhase.Ended);
    }

    public static void back()
    {
        Engine.pressBackKey();
        Engine.frame();
    }

    /// <summary>
    /// Sets the world x and y but keeps the object's z, then runs a frame.
    /// </summary>
    public static void move(string name, float x, float y)
    {
        Transform t = (GameObject.Find(name) ?? throw new ArgumentException("no active object " + name)).transform;
        t.position = new Vector3(x, y, t.position.z);
        Engine.frame();
    }

    // The screen as text: the scene, each visible object with a text or a sprite, and the audio that plays.
    public static string show()
    {
        StringBuilder screen = new StringBuilder("scene " + Engine.scene + "\n");
        // Objects whose x scale is zero count as hidden. This covers the game scene's tip window
        // and progress clock until they are scaled up.
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && o.transform.lossyScale.x != 0))
        {
            TextMeshPro text = o.GetComponent<TextMeshPro>();
            SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
            // Text is quoted with its line breaks shown as " | ". A sprite is bracketed only while
            // its alpha is above 0. An object with neither is left out.
            string shown = (text != null && text.text != "" ? " \"" + text.text.Replace("\n", " | ") + "\"" : "")
                + (sprite != null && sprite.sprite != null && sprite.color.a > 0 ? " [" + sprite.sprite.name + "]" : "");
            if (shown != "") screen.AppendLine(o.name + " " + (Vector2)o.transform.position + shown);
        }
        // Names the clip of each playing, unmuted source on an active object, and flags the line
        // when the listener is paused.
        string playing = string.Join(", ", Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<AudioSource>())
            .Where(a => a.isPlaying && !a.mute).Select(a => a.clip.name));
        return screen.Append("audio: " + playing + (AudioListener.pause ? " (paused)" : "") + "\n").ToString();
    }

    // One command line; false once the game quits.
    public static bool run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // f parses word i with the invariant culture, so a dot is always the decimal mark, and
        // gives the default when the word is missing. A bad number or a missing NAME throws, and
        // the read loop prints the error.
        float f(int i, float otherwise = 0) => w.Length > i ? float.Parse(w[i], CultureInfo.InvariantCulture) : otherwise;
        switch (w.FirstOrDefault())
        {
            case "tap": tap(w[1]); break;
            case "touch":
                // Three words mean touch NAME S at the object's centre. Otherwise words three and
                // four are offsets, so "touch NAME DX DY" holds for 0 seconds.
                if (w.Length == 3) touch(w[1], 0, 0, f(2));
                else touch(w[1], f(2), f(3), f(4));
                break;
            case "drag": drag(f(1), f(2), w.Length > 3 ? w[3] : null); break;
            case "back": back(); break;
            case "wait": wait(f(1)); break;
            case "move": move(w[1], f(2), f(3)); break;
            case "show": Console.Write(show()); break;
            case "quit": return false;
            // A blank line splits into no words, so FirstOrDefault gives null and nothing runs.
            case null: break;
            default: Console.WriteLine("commands: tap NAME | touch NAME [DX DY] [S] | drag DX DY [NAME] | back | wait S | move NAME X Y | show | quit"); break;
        }
        // Returns false once the game has asked to quit, which ends the read loop.
        return !Engine.quitRequested;
    }
}
