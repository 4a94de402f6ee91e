using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game from the host's start, with prefs of its own, and reads what it printed.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Places a roller at -4.5, the same start as level 1's roller.
    /// </summary>
    protected const string ROLLER = "<v n='Roller' d='1' x='-4.5' y='-2.5'/>";
    protected readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Each test gets its own data folder, which Engine.reset uses, so prefs and temp.xml are never
    /// shared between tests.
    /// </summary>
    protected readonly string data = Directory.CreateTempSubdirectory("cc2").FullName;

    protected GameTest()
    {
        // The game's prints, such as ads, analytics, store results and opened links, go into log
        // for the tests to assert on.
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Directory.Delete(data, true);
        // Resets the culture, since LevelsTests switches it to pl-PL.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }

    // a start of the game, as the README's command makes it
    protected void start()
    {
        Engine.reset(data);
        // Clearing the singleton and the fade flag makes each start build a fresh GameManager,
        // with no fade left from an earlier start.
        GameManager.getInstance = null;
        SceneAnimator.isFading = false;
        Host.start();
    }

    protected void menu()
    {
        start();
        // Only the first start forces the language window, and gb closes it.
        if (!GameManager.getInstance.languageSelected) Host.tap("gb");
    }

    protected void map()
    {
        menu();
        Host.tap("play");
        Host.wait(1.1f);
    }

    // the level that the map's level selection would start
    protected void level(string id, int world = 1)
    {
        menu();
        GameManager.getInstance.levelToLoad = id;
        GameManager.getInstance.worldID = world;
        // Scene 2 is the game scene.
        SceneManager.LoadScene(2);
        Host.wait(0.1f);
    }

    protected void tempLevel(string content)
    {
        // Level id "temp" loads this file from the data folder.
        File.WriteAllText(Path.Combine(data, "temp.xml"), "<level><info x='19.2' y='3.6'/>" + content + "</level>");
        level("temp");
    }

    protected static GameObject find(string name) => GameObject.Find(name);
    protected static T get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    protected static string sprite(string name) => find(name).GetComponent<SpriteRenderer>().sprite.name;
    protected static float x(string name) => find(name).transform.position.x;
}
