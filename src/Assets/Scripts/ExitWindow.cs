/*
 * Fills the exit prompt with the loaded question text, in the manager's secondary font when one is
 * set, or else in the menu scene's default font.
 */
using TMPro;
using UnityEngine;

public class ExitWindow : MonoBehaviour
{
    public TextMeshPro exitText;

    public void initText()
    {
        GameManager gameManager = GameManager.getInstance;
        exitText.text = gameManager.getTextLoader().EXIT_QUESTION;
        if (gameManager.secondaryFont != null)
        {
            exitText.font = gameManager.secondaryFont;
        }
        else
        {
            exitText.font = FindObjectOfType<MenuScene>().defaultFont;
        }
    }
}
