using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelsTests : GameTest
{
    // each id the map's level selection opens, with its world: 24 levels a world, and the bonus levels,
    // on a device whose decimals take a comma
    [Fact]
    public void everyLevelTheMapOpensLoadsItsRollerAndObjective()
    {
        menu();
        CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
        foreach (int id in Enumerable.Range(1, 168).Concat(Enumerable.Range(1001, 3)))
        {
            Exception error = Record.Exception(() =>
            {
                // The world comes from the id, 24 a world: 25 is world 2 and 168 is world 7. The
                // bonus ids 1001 to 1003 use world 1.
                GameManager.getInstance.setLevelWorldID(id, id > 1000 ? 1 : (id - 1) / 24 + 1);
                SceneManager.LoadScene(2);
                Engine.frame();
            });
            // One assertion for each id, naming the level and its error, so a failure shows which
            // level broke.
            Assert.True(error == null && get<Roller>() != null && !string.IsNullOrEmpty(get<ObjectivesWindow>().text.text), "level " + id + ": " + error?.Message);
        }
    }
}
