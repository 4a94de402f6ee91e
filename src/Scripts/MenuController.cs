/*
 * Controls the in-level menu window. Each public display call first sets up the MenuWindow layout;
 * display then sets the time scale, moves the window in front of the main camera, hides the GUI
 * layer and marks the scene paused. hide reverses all of this and restores the window's start
 * position. The back button only opens or closes the pause menu, so it is ignored while a result
 * screen is shown.
 */
using UnityEngine;

public class MenuController {

	private enum MenuMode {HIDDEN, LEVEL_COMPLETE, LEVEL_FAILED, LEVEL_PAUSED, LEVEL_WORLD_COMPLETED};

	private GameObject menuWindow;
	private GameObject guiLayer;
	private GameScene gameScene;

	private MenuMode currentMode;

	private Vector2 initialPos;

	private bool displayed = false;

	private MenuWindow menuWindowScript;

	public MenuController (GameObject menuWindow, GameObject guiLayer, GameScene gameScene)
	{
		this.menuWindow = menuWindow;
		this.guiLayer = guiLayer;
		this.gameScene = gameScene;
		initialPos = menuWindow.transform.position;

		menuWindowScript = menuWindow.GetComponent<MenuWindow> ();

		menuWindowScript.text.text = GameManager.getInstance.getTextLoader ().LEVEL_PAUSED;
	}

	public void hide ()
	{
		// hide always restores timeScale 1 and unpauses audio, whichever mode was shown.
		Time.timeScale = 1;
		AudioListener.pause = false;
		currentMode = MenuMode.HIDDEN;
		menuWindow.SetActive (false);
		guiLayer.SetActive (true);
		menuWindow.transform.position = initialPos;
		displayed = false;
		gameScene.setLevelPaused (false);
	}

	private void display (MenuMode mode, int timeScale)
	{
		// Pause passes 0, which freezes scaled time; result screens pass 1 so the scene keeps
		// running behind them.
		Time.timeScale = timeScale;
		switch (mode)
		{
		case MenuMode.LEVEL_WORLD_COMPLETED:
			break;
		case MenuMode.LEVEL_COMPLETE:
			break;
		case MenuMode.LEVEL_FAILED:
			break;
		case MenuMode.LEVEL_PAUSED:
			AudioListener.pause = true;
			break;
		}
		currentMode = mode;
		menuWindow.SetActive (true);
		guiLayer.SetActive (false);
		menuWindow.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -6);
		displayed = true;
		gameScene.setLevelPaused (true);
	}

	public void displayWorldCompleted ()
	{
		menuWindowScript.setWorldCompleteMode ();
		display (MenuMode.LEVEL_WORLD_COMPLETED, 1);
	}

	public void displayBonusComplete()
	{	
		menuWindowScript.setBonusMode ();
		display (MenuMode.LEVEL_COMPLETE, 1);
	}

	public void displayLevelComplete ()
	{
		menuWindowScript.setNextLevelMode ();
		display (MenuMode.LEVEL_COMPLETE, 1);
	}

	public void displayLevelFailed ()
	{
		menuWindowScript.setLevelFailedMode ();
		display (MenuMode.LEVEL_FAILED, 1);
	}

	public void onBackButtonPressed ()
	{
		if (displayed)
		{
			// A displayed result screen stays up; only pause mode closes here.
			if (currentMode == MenuMode.LEVEL_PAUSED)
				hide ();
		}
		else
			display (MenuMode.LEVEL_PAUSED, 0);
	}
}
