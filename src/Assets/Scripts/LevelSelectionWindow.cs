/*
 * Shows one world's 24 level buttons, or the three bonus levels, and starts the game scene when an
 * open one is tapped. displayLevels and displayBonus fill levelIDs and levelOpen, and Update reads
 * them to map a tapped button to its level. A tap on a locked bonus level opens the popup instead.
 * Taps are ignored while the popup is up.
 */
using System;
using TMPro;
using UnityEngine;

public class LevelSelectionWindow : MonoBehaviour
{
    public TextMeshPro[] levelButtons;
    public Sprite openSprite;
    public Sprite lockedSprite;
    public GameObject popup;

    /// <summary>
    /// Per-slot copies of each button's level ID and open state, filled by the display methods and
    /// read by Update.
    /// </summary>
    private int[] levelIDs = new int[24];
    private bool[] levelOpen = new bool[24];
    private int worldID;

    public void displayLevels(int maxEnabledLevel, int worldID)
    {
        this.worldID = worldID;
        for (int i = 0; i < 24; i++)
        {
            // Slot i of world w is level (w - 1) * 24 + i + 1, so slot 0 of world 2 is level 25.
            // Only slots below maxEnabledLevel are open.
            displayLevel(i, (worldID - 1) * 24 + i + 1, i < maxEnabledLevel);
        }
    }

    public void displayBonus()
    {
        GameManager gameManager = GameManager.getInstance;
        bool[] unlocked = { gameManager.bonusLevel1Unlocked, gameManager.bonusLevel2Unlocked, gameManager.bonusLevel3Unlocked };
        // Bonus levels take IDs 1001 to 1003 under world 1. Slots 3 to 23 are hidden, and
        // displayLevel shows the first three again.
        worldID = 1;
        for (int i = 0; i < 24; i++)
        {
            levelButtons[i].gameObject.SetActive(i < unlocked.Length);
            if (i < unlocked.Length)
            {
                displayLevel(i, 1001 + i, unlocked[i]);
            }
        }
    }

    private void displayLevel(int i, int levelID, bool open)
    {
        levelIDs[i] = levelID;
        levelOpen[i] = open;
        levelButtons[i].gameObject.SetActive(true);
        if (open)
        {
            levelButtons[i].text = (i + 1).ToString();
            levelButtons[i].GetComponent<SpriteRenderer>().sprite = openSprite;
        }
        else
        {
            levelButtons[i].text = "";
            levelButtons[i].GetComponent<SpriteRenderer>().sprite = lockedSprite;
        }
    }

    void Update()
    {
        // Acts only on the frame the button is released, and not while the popup is up.
        if (!Input.GetMouseButtonUp(0) || popup.activeSelf)
        {
            return;
        }
        Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(new Vector2(wp.x, wp.y), Vector2.zero);
        int i = -1;
        if (hit.collider != null)
        {
            // The slot is found by matching the hit object's TextMeshPro in the array, so a hit on
            // any other collider gives -1.
            i = Array.IndexOf(levelButtons, hit.collider.GetComponent<TextMeshPro>());
        }
        if (i < 0)
        {
            return;
        }
        GameManager gameManager = GameManager.getInstance;
        if (levelOpen[i])
        {
            gameManager.playButtonClickSound();
            gameManager.setLevelWorldID(levelIDs[i], worldID);
            gameManager.menuMusic.Stop();
            SceneAnimator.loadLevel(2, 0.5f, 0.5f, Color.black);
        }
        else if (levelIDs[i] >= 1001)
        {
            popup.SetActive(true);
        }
    }
}
