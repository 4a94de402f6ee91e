/*
 * Lets the player drag the eight game controls and resize the last one touched, then stores their
 * layout in GameManager on back. onStart places the controls from saved data when custom
 * controllers are on, and otherwise pins each to a screen edge. handleTouch runs every frame: it
 * picks a control on press, moves it with the pointer while held, and handles bigger, smaller and
 * back on release. Each control's layout is kept as a Vector3 of local x, local y and uniform
 * scale.
 */
using UnityEngine;

public class SettingsScene : BaseScene
{
    public GameObject padBase;
    public GameObject leftRightContainer;
    public GameObject upDownContainer;
    public GameObject catchButton;
    public GameObject pauseButton;
    public GameObject helpButton;
    public GameObject switchButton;
    public GameObject destroyButton;

    GameManager gameManager;
    /// <summary>
    /// The pointer's world position on the previous frame, so each held frame moves the control by
    /// the difference.
    /// </summary>
    private Vector3 lastPosition;

    /// <summary>
    /// Cleared on every release, while lastTouchedController keeps the last pick for bigger and
    /// smaller.
    /// </summary>
    private GameObject draggedController;
    private GameObject lastTouchedController;

    public override void onStart()
    {
        gameManager = GameManager.getInstance;
        // Restores the saved layouts when custom controllers are on. Otherwise each control is
        // pinned to a screen edge.
        if (gameManager.SETTINGS_CUTOM_CONTROLLERS)
        {
            adjustControllerPosAndScale(padBase, gameManager.digitalControllerData);
            adjustControllerPosAndScale(leftRightContainer, gameManager.leftRightData);
            adjustControllerPosAndScale(upDownContainer, gameManager.upDownData);
            adjustControllerPosAndScale(catchButton, gameManager.catchButtonData);
            adjustControllerPosAndScale(pauseButton, gameManager.pauseButtonData);
            adjustControllerPosAndScale(helpButton, gameManager.helpButtonData);
            adjustControllerPosAndScale(switchButton, gameManager.switchButtonData);
            adjustControllerPosAndScale(destroyButton, gameManager.deleteButtonData);
        }
        else
        {
            adjustToScreenWidth(padBase, padBase.GetComponent<Collider2D>().bounds, 1, 1, -0.3f);
            adjustToScreenWidth(leftRightContainer, leftRightContainer.GetComponent<Collider2D>().bounds, -1, -1, 0.3f);
            adjustToScreenWidth(upDownContainer, upDownContainer.GetComponent<Collider2D>().bounds, -1, -1, 0.3f);
            adjustToScreenWidth(catchButton, catchButton.GetComponent<Collider2D>().bounds, 1, 1, -0.3f);
            adjustToScreenWidth(pauseButton, pauseButton.GetComponent<SpriteRenderer>().bounds, -1, -1, 0.2f);
            adjustToScreenWidth(helpButton, helpButton.GetComponent<SpriteRenderer>().bounds, -1, -1, 1.1f);
            adjustToScreenWidth(switchButton, switchButton.GetComponent<SpriteRenderer>().bounds, -1, -1, 2.0f);
            adjustToScreenWidth(destroyButton, destroyButton.GetComponent<SpriteRenderer>().bounds, -1, -1, 2.9f);
        }
    }

    public override void onUpdate()
    {
        handleTouch();
    }

    public override void onBackButtonPressed()
    {
        // Writes each control's layout into the manager and saves it before fading to the menu.
        // Escape reaches this method through BaseScene, as well as the back button.
        gameManager.digitalControllerData = getControllerData(padBase);
        gameManager.leftRightData = getControllerData(leftRightContainer);
        gameManager.upDownData = getControllerData(upDownContainer);
        gameManager.catchButtonData = getControllerData(catchButton);
        gameManager.pauseButtonData = getControllerData(pauseButton);
        gameManager.helpButtonData = getControllerData(helpButton);
        gameManager.switchButtonData = getControllerData(switchButton);
        gameManager.deleteButtonData = getControllerData(destroyButton);
        gameManager.saveControllersData();
        SceneAnimator.loadLevel(0, 0.5f, 0.5f, Color.black);
    }

    private void adjustToScreenWidth(GameObject o, Bounds b, int boundsDirectionX, int cameraDirectionX, float alignOffsetX)
    {
        Vector3 position = o.transform.position;
        // x = screenHalfWidth * cameraDirectionX - extents.x * boundsDirectionX + offset. With 1,
        // 1 the control's right edge meets the screen's right edge before the offset, so a half
        // width of 6.4, a pad 1 unit half-wide and an offset of -0.3 give x 5.1. With -1, -1 the
        // left edges meet instead.
        position.x = gameManager.screenHalfWidth * cameraDirectionX - b.extents.x * boundsDirectionX + alignOffsetX;
        o.transform.position = position;
    }

    private void adjustControllerPosAndScale(GameObject controller, Vector3 data)
    {
        // Local z is reset to 0, and data.z becomes a uniform scale.
        controller.transform.localPosition = new Vector3(data.x, data.y, 0.0f);
        controller.transform.localScale = new Vector3(data.z, data.z, data.z);
    }

    private Vector3 getControllerData(GameObject controller)
    {
        Vector3 position = controller.transform.localPosition;
        // Only the x scale is read, since this file always sets scales uniformly.
        return new Vector3(position.x, position.y, controller.transform.localScale.x);
    }

    private void changeControllerScale(float change)
    {
        if (lastTouchedController != null)
        {
            // The scale stays within 0.5 to 2.0, so bigger at 1.95 gives 2.0.
            float scale = Mathf.Clamp(lastTouchedController.transform.localScale.x + change, 0.5f, 2.0f);
            lastTouchedController.transform.localScale = new Vector3(scale, scale, scale);
        }
    }

    private void handleTouch()
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 touchPos = new Vector2(wp.x, wp.y);

        if (Input.GetMouseButtonDown(0))
        {
            // Recorded on press so that the first held frame moves by zero.
            lastPosition = wp;

            Vector2 rayDirection = Vector2.zero;
            RaycastHit2D hit = Physics2D.Raycast(touchPos, rayDirection);
            if (hit.collider != null)
            {
                // Only these names, the control objects made for this scene, start a drag. Any
                // other hit leaves draggedController null.
                switch (hit.collider.name)
                {
                    case "padbase":
                    case "leftRightController":
                    case "upDownController":
                    case "catchButton":
                    case "pauseButton":
                    case "helpButton":
                    case "switchButton":
                    case "destroyButton":
                        draggedController = hit.collider.gameObject;
                        lastTouchedController = draggedController;
                        break;
                }
            }
        }

        if (Input.GetMouseButton(0) && draggedController != null)
        {
            // Moves the control by the pointer's world movement since the last frame.
            draggedController.transform.Translate(wp.x - lastPosition.x, wp.y - lastPosition.y, 0);
            lastPosition = wp;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // The drag ends on any release, before the button check. lastTouchedController stays
            // set, so bigger and smaller act on it.
            draggedController = null;

            Vector2 rayDirection = Vector2.zero;
            RaycastHit2D hit = Physics2D.Raycast(touchPos, rayDirection);
            if (hit.collider != null)
            {
                switch (hit.collider.name)
                {
                    case "bigger":
                        gameManager.playButtonClickSound();
                        changeControllerScale(0.1f);
                        break;
                    case "smaller":
                        gameManager.playButtonClickSound();
                        changeControllerScale(-0.1f);
                        break;
                    case "back":
                        gameManager.playButtonClickSound();
                        onBackButtonPressed();
                        break;
                }
            }
        }
    }
}
