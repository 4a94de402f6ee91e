using System;
using TMPro;
using UnityEngine;

// The levels of one world, or the bonus levels: a tap on an open one plays it.
public class LevelSelectionWindow : MonoBehaviour
{
    private const int LEVELS_IN_WORLD = 24;
    private const int FIRST_BONUS_LEVEL = 1001;

    public TextMeshPro[] levelButtons;
    public Sprite openSprite;
    public Sprite lockedSprite;
    public GameObject popup;

    private int[] levelIDs = new int[LEVELS_IN_WORLD];
    private bool[] levelOpen = new bool[LEVELS_IN_WORLD];
    private int worldID;

    public void displayLevels(int maxEnabledLevel, int worldID)
    {
        this.worldID = worldID;
        for (int i = 0; i < LEVELS_IN_WORLD; i++)
        {
            displayLevel(i, (worldID - 1) * LEVELS_IN_WORLD + i + 1, i < maxEnabledLevel);
        }
    }

    public void displayBonus()
    {
        GameManager gameManager = GameManager.getInstance;
        bool[] unlocked = { gameManager.bonusLevel1Unlocked, gameManager.bonusLevel2Unlocked, gameManager.bonusLevel3Unlocked };
        worldID = 1;
        for (int i = 0; i < LEVELS_IN_WORLD; i++)
        {
            levelButtons[i].gameObject.SetActive(i < unlocked.Length);
            if (i < unlocked.Length)
            {
                displayLevel(i, FIRST_BONUS_LEVEL + i, unlocked[i]);
            }
        }
    }

    private void displayLevel(int i, int levelID, bool open)
    {
        levelIDs[i] = levelID;
        levelOpen[i] = open;
        levelButtons[i].gameObject.SetActive(true);
        levelButtons[i].text = open ? (i + 1).ToString() : "";
        levelButtons[i].GetComponent<SpriteRenderer>().sprite = open ? openSprite : lockedSprite;
    }

    void Update()
    {
        if (!Input.GetMouseButtonUp(0) || popup.activeSelf)
        {
            return;
        }
        Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(new Vector2(wp.x, wp.y), Vector2.zero);
        int i = hit.collider == null ? -1 : Array.IndexOf(levelButtons, hit.collider.GetComponent<TextMeshPro>());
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
        else if (levelIDs[i] >= FIRST_BONUS_LEVEL)
        {
            popup.SetActive(true);
        }
    }
}
