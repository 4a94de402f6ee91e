/*
 * Builds and runs one playable level: it reads a level XML into vehicles, objects, terrain,
 * features and objectives, turns touches into calls on on-screen controllers, and routes those
 * calls to whichever vehicle is active. Awake wires everything in a fixed order: camera,
 * controllers, references, objectives manager, level load, then the first vehicle. Objective
 * creation looks up vehicles, bricks, objects, fires and tarmac by index in lists that earlier
 * level elements fill, so the XML order decides what can be referenced. Level end, failure, skip,
 * restart and exit all go through SceneAnimator scene loads and GameManager state.
 */
using System.Collections.Generic;
using System.Xml;
using com.zenmevio.constructioncity2;
using GoogleMobileAds.Api;
using TMPro;
using UnityEngine;
using UnityEngine.U2D;
public class GameScene : BaseScene {
    public TextMeshPro pauseText;
    public TextMeshPro objectivesText;
    public TextMeshPro countdownText;
    public GameObject leftRightContainer;
    public GameObject leftButton;
    public GameObject rightButton;
    public GameObject upDownContainer;
    public GameObject upButton;
    public GameObject downButton;
    public GameObject padBase;
    public GameObject padStick;
    public GameObject switchButton;
    public GameObject catchButton;
    public GameObject destroyButton;
    public GameObject helpButton;
    public GameObject pauseButton;
    public GameObject menuWindow;
    public GameObject guiLayer;
    public GlobalGameAudioManager globalGameAudioManager;
    public ProgressClock progressClock;
    public Sprite catchNotPressed;
    public Sprite catchPressed;
    public Sprite statusSprite;
    public SpriteRenderer catchSpriteRenderer;
    public TipWindow tipWindow;
    public ObjectivesWindow objectivesWindow;
    public VehicleTargetSensor targetSensor;
    public VehicleTargetPointer targetPointer;
    [HideInInspector]
    public int currentVehicleID;
    [HideInInspector]
    public List<int> hookedObjects = new List<int>();
    private DigitalController digitalController;
    private UpDownController upDownController;
    private LeftRightController leftRightController;
    private SwitchController switchController;
    private CatchController catchController;
    private DestroyController destroyController;
    private HelpController helpController;
    private PauseController pauseController;
    private MenuController menuController;
    /// <summary>
    /// Null until setFirstVehicle runs; setCurrentVehicle checks for null so the first activation
    /// skips deactivating a previous vehicle.
    /// </summary>
    private BaseVehicle currentVehicle = null;
    private BaseTrailer trailer;
    /// <summary>
    /// Filled in XML order by createVehicle; objectives take a vehicle by its position here, so
    /// index 0 is the first "v" element.
    /// </summary>
    private List<BaseVehicle> vehicles = new List<BaseVehicle>();
    private List<Brick> bricks = new List<Brick>();
    private List<FireSensor> fires = new List<FireSensor>();
    private List<TarmacRock> tarmac = new List<TarmacRock>();
    /// <summary>
    /// Shared by "obj" and "pobj" elements in their combined document order; objective index lists
    /// point into this list.
    /// </summary>
    private List<BaseObject> objects = new List<BaseObject>();
    /// <summary>
    /// Kept equal to vehicles.Count: createVehicle increments it after each add and
    /// handleDeleteVehicle decrements it after each removal. It also supplies each new vehicle's
    /// ID.
    /// </summary>
    private int vehiclesCount;
    private int currentLevelID;
    private CementSensor cementSensor;
    private HoleFillSensor holeFillSensor;
    private bool needLeftRightController;
    private bool needDigitalController;
    private bool needLineController;
    private bool needCatchController;
    /// <summary>
    /// Set on completion, failure or exit; it stops objective updates, blocks back-button handling
    /// and stops a deleted vehicle from reselecting the first vehicle.
    /// </summary>
    private bool levelFinished = false;
    private bool levelPaused = false;
    private bool tipWindowNeeded = false;
    private bool bonusLevel = false;
    private GameManager gameManager;
    private SmoothCamera2D smoothCamera2D;
    private ObjectivesManager objectivesManager;
    private GameState gameState = GameState.LEVEL_PLAYING;
    public enum GameState {
        LEVEL_PLAYING,
        LEVEL_FAILED,
        LEVEL_COMPLETE
    }
    /// <summary>
    /// The order matters: loadLevel needs smoothCamera2D for the "info" element and
    /// objectivesManager for positioned objects. setFirstVehicle needs at least one vehicle loaded
    /// and the manager to report the active vehicle to.
    /// </summary>
    private void Awake() {
        gameManager = GameManager.getInstance;
        gameManager.RequestBanner(AdSize.Banner, AdPosition.TopRight);
        initText();
        createCamera();
        createControllers();
        createReferencesManager();
        createObjectivesManager();
        loadLevel();
        objectivesManager.start();
        setFirstVehicle(true);
        gameManager.gameMode = true;
    }
    override public void onStart() {
        smoothCamera2D.OnStart();
        menuController.hide();
    }
    /// <summary>
    /// Input is handled before the camera update so a control change made this frame is seen when
    /// the camera follows. Objectives only advance while the level is still running.
    /// </summary>
    override public void onUpdate() {
        handleInput();
        smoothCamera2D.OnUpdate();
        if (!levelFinished) {
            objectivesManager.onUpdate();
        }
    }
    /// <summary>
    /// Ignored during a scene fade and after the level has ended, so the menu cannot be toggled
    /// over a result screen.
    /// </summary>
    override public void onBackButtonPressed() {
        if (!SceneAnimator.isFading && !levelFinished) {
            menuController.onBackButtonPressed();
        }
    }
    /// <summary>
    /// With skips available, one is used and the next level is unlocked and loaded at normal time
    /// scale, since the pause menu may have stopped time. With none left, the purchase flow starts
    /// instead.
    /// </summary>
    private void handleSkipLevel() {
        if (gameManager.skipLevelCount > 0) {
            Time.timeScale = 1.0f;
            gameManager.unlockNextLevel(currentLevelID);
            gameManager.saveSkipLevelCount(-1);
            loadNextLevel();
        } else {
            handleSkipLevelPurchase();
        }
    }
    private void handleSkipLevelPurchase() {
        IAPManager.Instance.buySkip10();
    }
    /// <summary>
    /// Swaps fonts and sizes for certain language settings. Each branch checks a different value,
    /// so at most one applies; other languages keep the fonts and sizes set on the components.
    /// </summary>
    private void initText() {
        if (gameManager.SETTING_LANGUAGE == "tl") {
            pauseText.font = gameManager.secondaryFont;
            objectivesText.font = gameManager.secondaryFont;
            countdownText.font = gameManager.secondaryFont;
            pauseText.fontSize = 8;
        }
        if(gameManager.SETTING_LANGUAGE == "sp" || gameManager.SETTING_LANGUAGE == "de") {
            pauseText.font = gameManager.secondaryFont;
            objectivesText.font = gameManager.secondaryFont;
            countdownText.font = gameManager.secondaryFont;
            objectivesText.fontSize = 5;
        }
        if (gameManager.SETTING_LANGUAGE == "tr") {
            pauseText.font = gameManager.secondaryFont;
            objectivesText.font = gameManager.secondaryFont;
            countdownText.font = gameManager.secondaryFont;
            pauseText.fontSize = 8;
        }
        if (gameManager.SETTING_LANGUAGE == "ru") {
            pauseText.font = gameManager.secondaryFont;
            objectivesText.font = gameManager.secondaryFont;
            countdownText.font = gameManager.secondaryFont;
            objectivesText.fontSize = 4;
            pauseText.fontSize = 6;
        }
        if (gameManager.SETTING_LANGUAGE == "po") {
            objectivesText.fontSize = 5;
            pauseText.font = gameManager.secondaryFont;
            objectivesText.font = gameManager.secondaryFont;
            countdownText.font = gameManager.secondaryFont;
        }
        if (gameManager.SETTING_LANGUAGE == "fr") {
            objectivesText.fontSize = 5;
        }
        if (gameManager.SETTING_LANGUAGE == "pl" || gameManager.SETTING_LANGUAGE == "it") {
            pauseText.fontSize = 9;
        }
    }
    /// <summary>
    /// Pins an object horizontally against a screen edge. For example, with screenHalfWidth 6.4,
    /// extents.x 1, both directions 1 and offset -0.3, x = 6.4 - 1 - 0.3 = 5.1 (right side). With
    /// both directions -1 and offset 0.3, x = -6.4 + 1 + 0.3 = -5.1 (left side). Only x changes.
    /// </summary>
    private void adjustToScreenWidth(GameObject o, Bounds b, int boundsDirectionX, int cameraDirectionX, float alignOffsetX)
    {
        Vector3 position = o.transform.position;
        position.x = gameManager.screenHalfWidth * cameraDirectionX - b.extents.x * boundsDirectionX + alignOffsetX;
        o.transform.position = position;
    }

    /// <summary>
    /// Every controller gets this scene as its callback target. The layout then comes from saved
    /// per-control data when custom controllers are enabled, or else from edge alignment against
    /// the screen width.
    /// </summary>
    private void createControllers()
    {
        digitalController = new DigitalController(padBase, padStick, this);
        leftRightController = new LeftRightController(leftRightContainer, leftButton, rightButton, this);
        upDownController = new UpDownController(upDownContainer, upButton, downButton, this);
        switchController = new SwitchController(switchButton, this);
        catchController = new CatchController(this, catchSpriteRenderer);
        destroyController = new DestroyController(destroyButton, this);
        helpController = new HelpController(helpButton, this);
        pauseController = new PauseController(pauseButton, this);
        menuController = new MenuController(menuWindow, guiLayer, this);
        if (gameManager.SETTINGS_CUTOM_CONTROLLERS) {
            adjustControllerPosAndScale(padBase, gameManager.digitalControllerData);
            adjustControllerPosAndScale(leftRightContainer, gameManager.leftRightData);
            adjustControllerPosAndScale(upDownContainer, gameManager.upDownData);
            adjustControllerPosAndScale(catchButton, gameManager.catchButtonData);
            adjustControllerPosAndScale(pauseButton, gameManager.pauseButtonData);
            adjustControllerPosAndScale(helpButton, gameManager.helpButtonData);
            adjustControllerPosAndScale(switchButton, gameManager.switchButtonData);
            adjustControllerPosAndScale(destroyButton, gameManager.deleteButtonData);
        } else {
            // The pad and catch button go to the right edge, and the other controls to the left.
            // The buttons on the left use growing offsets (0.2, 1.1, 2.0, 2.9) so they sit side by
            // side instead of overlapping.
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
    private void createReferencesManager() {
        GameReferencesManager.getInstance.setGameScene(this);
    }
    private void createObjectivesManager() {
        objectivesManager = new ObjectivesManager(this, objectivesWindow, targetSensor, targetPointer, progressClock);
    }
    /// <summary>
    /// For each touch, a zero-direction raycast at the touch's world position finds the control
    /// under the finger. Began presses that control and records the finger ID. Ended releases the
    /// first controller holding that finger. Moved or Stationary feeds the position to the
    /// drag-style controllers.
    /// </summary>
    private void handleInput() {
        if (Input.touchCount > 0) {
            for (int i = 0; i < Input.touchCount; i++) {
                Vector3 wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                Vector2 touchPos = new Vector2(wp.x, wp.y);
                Vector2 rayDirection = Vector2.zero;
                RaycastHit2D hit = Physics2D.Raycast(touchPos, rayDirection);
                Touch touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Began) {
                    // A hit counts only if a second raycast from the hit object's position along
                    // its forward vector also finds a collider. Dispatch then goes by the
                    // GameObject's name, so renaming a prefab object breaks its button.
                    if (hit.transform != null && Physics2D.Raycast(hit.transform.position, hit.transform.forward)) {
                        switch (hit.transform.gameObject.name) {
                            case "switchButton":
                                switchController.onGetMouseButtonDown();
                                switchController.setFingerID(touch.fingerId);
                                break;
                            case "catchButton":
                                catchController.onGetMouseButtonDown();
                                catchController.setFingerID(touch.fingerId);
                                break;
                            case "helpButton":
                                helpController.onGetMouseButtonDown();
                                helpController.setFingerID(touch.fingerId);
                                // continue moves straight to the next touch, so pressing help or
                                // pause skips the objectives-window touch handling below, while
                                // the other buttons still reach it.
                                continue;
                            case "pauseButton":
                                pauseController.onGetMouseButtonDown();
                                pauseController.setFingerID(touch.fingerId);
                                continue;
                            case "destroyButton":
                                destroyController.onGetMouseButtonDown();
                                destroyController.setFingerID(touch.fingerId);
                                break;
                            case "padbase":
                                digitalController.onGetMouseButtonDown();
                                digitalController.setFingerID(touch.fingerId);
                                break;
                            case "leftRightController":
                                leftRightController.onGetMouseButtonDown();
                                leftRightController.setFingerID(touch.fingerId);
                                break;
                            case "upDownController":
                                upDownController.onGetMouseButtonDown();
                                upDownController.setFingerID(touch.fingerId);
                                break;
                            case "back":
                                handleBackButton();
                                break;
                            case "restart":
                                restartLevel();
                                break;
                            case "exit":
                                handleExitButton();
                                break;
                            case "tip":
                                tipWindow.handleShow();
                                break;
                            case "tipClose":
                                tipWindow.close();
                                break;
                            case "skip":
                                handleSkipLevel();
                                break;
                        }
                    }
                    // Any touch that begins while the level is not paused is also passed to the
                    // objectives window, whether or not it hit a control.
                    if (!levelPaused) {
                        objectivesWindow.handleOnSceneTouch();
                    }
                } else if (touch.phase == TouchPhase.Ended) {
                    // The else-if chain releases at most one controller per ended touch. The
                    // finger ID is cleared to -1 before the up handler runs, so that finger no
                    // longer matches the controller.
                    if (switchController.getFingerID() == touch.fingerId) {
                        switchController.setFingerID(-1);
                        switchController.onGetMouseButtonUp();
                    } else if (destroyController.getFingerID() == touch.fingerId) {
                        destroyController.setFingerID(-1);
                        destroyController.onGetMouseButtonUp();
                    } else if (helpController.getFingerID() == touch.fingerId) {
                        helpController.setFingerID(-1);
                        helpController.onGetMouseButtonUp();
                    } else if (pauseController.getFingerID() == touch.fingerId) {
                        pauseController.setFingerID(-1);
                        pauseController.onGetMouseButtonUp();
                    } else if (catchController.getFingerID() == touch.fingerId) {
                        catchController.setFingerID(-1);
                        catchController.onGetMouseButtonUp();
                    } else if (digitalController.getFingerID() == touch.fingerId) {
                        digitalController.setFingerID(-1);
                        digitalController.onGetMouseButtonUp();
                    } else if (leftRightController.getFingerID() == touch.fingerId) {
                        leftRightController.setFingerID(-1);
                        leftRightController.onGetMouseButtonUp();
                    } else if (upDownController.getFingerID() == touch.fingerId) {
                        upDownController.setFingerID(-1);
                        upDownController.onGetMouseButtonUp();
                    }
                } else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
                    // Only the pad, the two sliders and the catch button get continuous positions;
                    // the switch, destroy, help and pause buttons react only to press and release.
                    if (digitalController.getFingerID() == touch.fingerId) {
                        digitalController.onGetMouseButton(touchPos);
                    } else if (leftRightController.getFingerID() == touch.fingerId) {
                        leftRightController.onGetMouseButton(touchPos);
                    } else if (upDownController.getFingerID() == touch.fingerId) {
                        upDownController.onGetMouseButton(touchPos);
                    } else if (catchController.getFingerID() == touch.fingerId) {
                        catchController.onGetMouseButton(touchPos);
                    }
                }
            }
        }
    }
    private void createCamera() {
        smoothCamera2D = new SmoothCamera2D(Camera.main);
    }
    /// <summary>
    /// Builds four thin colliders that close the playfield from x = -6.4 to boundX and from y =
    /// -3.6 to boundY. For example, boundX 12.8 gives floor and ceiling a width of 19.2 centred at
    /// x 3.2, and the side walls are 3.6 + boundY tall, centred midway between -3.6 and boundY.
    /// </summary>
    private void createPhysicalBounds(float boundX, float boundY) {
        GameObject wallBottom = new GameObject("wallBottom");
        BoxCollider2D wallBottomCollider = wallBottom.AddComponent<BoxCollider2D>();
        wallBottomCollider.size = new Vector2(6.4f + boundX, 0.01f);
        wallBottom.transform.position = new Vector2((-6.4f + boundX) / 2, -3.6f);
        GameObject wallTop = new GameObject("wallTop");
        BoxCollider2D wallTopCollider = wallTop.AddComponent<BoxCollider2D>();
        wallTopCollider.size = new Vector2(6.4f + boundX, 0.01f);
        wallTop.transform.position = new Vector2((-6.4f + boundX) / 2, boundY);
        GameObject wallLeft = new GameObject("wallLeft");
        BoxCollider2D wallLeftCollider = wallLeft.AddComponent<BoxCollider2D>();
        wallLeftCollider.size = new Vector2(0.01f, 3.6f + boundY);
        wallLeft.transform.position = new Vector2(-6.4f, (-3.6f + boundY) / 2);
        GameObject wallRight = new GameObject("wallRight");
        BoxCollider2D wallRightCollider = wallRight.AddComponent<BoxCollider2D>();
        wallRightCollider.size = new Vector2(0.01f, 3.6f + boundY);
        wallRight.transform.position = new Vector2(boundX, (-3.6f + boundY) / 2);
    }
    /// <summary>
    /// A direction of 1 loads the prefab with "Right" appended to its name. The vehicle component
    /// sits on the prefab's first child and is fetched by the plain name, so that name must match
    /// the component type.
    /// </summary>
    private void createVehicle(string name, int direction, float x, float y) {
        string s = name;
        if (direction == 1) {
            s = s + "Right";
        }
        GameObject o = Instantiate(Utils.getPrefabFromResources(s), new Vector3(x, y, 0), Quaternion.identity) as GameObject;
        GameObject vehicle = o.transform.GetChild(0).gameObject;
        BaseVehicle v = vehicle.GetComponent(name) as BaseVehicle;
        v.passGameScene(this);
        v.setDirection(direction);
        // IDs come from vehiclesCount before it is incremented, so the first vehicle gets 0, the
        // second 1, and so on.
        v.setVehicleID(vehiclesCount);
        vehicles.Add(v);
        vehiclesCount++;
        VehicleType vt = v.getVehicleType();
        // A roller is registered with the references manager so a later tarmac-rolling objective
        // can fetch it, which means its "v" element must come before that objective.
        if (vt == VehicleType.ROLLER) {
            GameReferencesManager.getInstance.setRoller(v as Roller);
        }
    }
    /// <summary>
    /// Attributes by position: 0 prefab name under "objects", 1 and 2 position. For "oil" and
    /// "car1" only, attribute 3 gives the maximum health.
    /// </summary>
    private void createObject(XmlNode value) {
        string s = getString(value, 0);
        GameObject o = (GameObject)Instantiate(Utils.getPrefabFromResources("objects", s), new Vector3(getFloat(value, 1), getFloat(value, 2), 0),
            Quaternion.identity);
        BaseObject baseObject = o.GetComponent<BaseObject>();
        objects.Add(baseObject);
        if (s.Equals("oil") || s.Equals("car1")) {
            o.GetComponent<DamageableObject>().setMaxHealth(getInt(value, 3));
        }
    }
    /// <summary>
    /// Like createObject, but it attaches a BasePositionedObject whose destination is attributes 3
    /// and 4, and registers it with the objectives manager. For "oil" and "car1", health moves to
    /// attribute 5.
    /// </summary>
    private void createPositionedObject(XmlNode value) {
        string s = getString(value, 0);
        GameObject o = (GameObject)Instantiate(Utils.getPrefabFromResources("objects", s), new Vector3(getFloat(value, 1), getFloat(value, 2), 0),
            Quaternion.identity);
        BaseObject baseObject = o.GetComponent<BaseObject>();
        // The component is added at runtime, so the prefab need not carry one; it is fetched back
        // for linking and configuration.
        baseObject.gameObject.AddComponent<BasePositionedObject>();
        BasePositionedObject positionedObject = baseObject.gameObject.GetComponent<BasePositionedObject>();
        baseObject.setPositionedObjectRef(positionedObject);
        positionedObject.setDestination(getFloat(value, 3), getFloat(value, 4));
        objects.Add(baseObject);
        objectivesManager.addPossitionedObject(positionedObject);
        if (s.Equals("oil") || s.Equals("car1")) {
            o.GetComponent<DamageableObject>().setMaxHealth(getInt(value, 5));
        }
    }
    /// <summary>
    /// Decor instances are placed and not tracked, so no objective can refer to them.
    /// </summary>
    private void createDecor(string name, float x, float y) {
        Instantiate(Utils.getPrefabFromResources("decor", name), new Vector3(x, y, 0), Quaternion.identity);
    }

    private void createBrick(float x, float y) {
        GameObject o = (GameObject)Instantiate(Utils.getPrefabFromResources("objects", "brick"), new Vector3(x, y, 0), Quaternion.identity);
        Brick b = o.GetComponent<Brick>();
        bricks.Add(b);
    }
    private void createTarmac(float x, float y) {
        GameObject o = (GameObject)Instantiate(Utils.getPrefabFromResources("objects", "tarmac"), new Vector3(x, y, 0), Quaternion.identity);
        TarmacRock b = o.GetComponent<TarmacRock>();
        tarmac.Add(b);
    }
    /// <summary>
    /// Only one trailer is kept; a later "t" element replaces the reference, and a trailer
    /// objective uses whichever was loaded last before it.
    /// </summary>
    private void createTrailer(string name, int direction, float x, float y) {
        string s = name;
        if (direction == 1) {
            s = s + "Right";
        }
        GameObject o = (GameObject)Instantiate(Utils.getPrefabFromResources(s),
            new Vector3(x, y, 0), Quaternion.identity);
        trailer = o.GetComponent<BaseTrailer>();
    }
    /// <summary>
    /// Attribute 0 is the Objectives enum value as a number, and values that match no case are
    /// ignored. Each objective is registered right away, so it sees only the vehicles, objects and
    /// sensors created by elements before it.
    /// </summary>
    private void createObjective(XmlNode value) {
        switch (getInt(value, 0)) {
            case (int)Objectives.CONNECT_TRAILER:
                objectivesManager.registerObjective(new ObjectiveConnectTrailer(objectivesManager, vehicles[getInt(value, 1)], trailer));
                break;
            case (int)Objectives.DESTROY_OBJECT:
                createDestroyBrickObjective(value);
                break;
            case (int)Objectives.DRIVE_VEHICLE:
                objectivesManager.registerObjective(new ObjectiveDriveVehicle(objectivesManager, vehicles[getInt(value, 1)], getFloat(value, 2), getFloat(value, 3)));
                break;
            case (int)Objectives.LOAD_ON_VEHCILE:
                createLoadOnVehicleObjective(value);
                break;
            case (int)Objectives.PLACE_OBJECT:
                createPlaceObjectObjective(value);
                break;
            // Attribute 2 overrides the max height already set when the cement feature was
            // created, so a cement "m" element must come before this objective.
            case (int)Objectives.POUR_CEMENT:
                cementSensor.setMaxY(getFloat(value, 2));
                objectivesManager.registerObjective(new ObjectivePourCement(objectivesManager, vehicles[getInt(value, 1)], cementSensor));
                break;
            case (int)Objectives.TARMAC_ROLLING:
                createTarmacRollingObjective(value);
                break;
            case (int)Objectives.EXTINGUISH_FIRE:
                createExtinguishFireObjective(value);
                break;
            case (int)Objectives.EMPTY_BIN:
                createEmptyBinsObjective(value);
                break;
            case (int)Objectives.FILL_THE_HOLE:
                createFillTheHoleObjective(value);
                break;
        }
    }
    /// <summary>
    /// Attribute 1 is a semicolon-separated list of indices into objects, such as "0;3" for the
    /// first and fourth object. It needs holeFillSensor from an earlier "hole" feature.
    /// </summary>
    private void createFillTheHoleObjective(XmlNode value) {
        ObjectiveFillTheHole objective = new ObjectiveFillTheHole(objectivesManager, holeFillSensor);
        string[] numbers = getString(value, 1).Split(';');
        foreach (string number in numbers) {
            objective.addObject(objects[int.Parse(number)]);
        }
        objectivesManager.registerObjective(objective);
    }
    /// <summary>
    /// Each listed index is cast to Bin with as, so an index that points at a non-bin object adds
    /// null.
    /// </summary>
    private void createEmptyBinsObjective(XmlNode value) {
        ObjectiveEmptyBins objective = new ObjectiveEmptyBins(objectivesManager);
        string[] numbers = getString(value, 1).Split(';');
        foreach (string number in numbers) {
            objective.addBin(objects[int.Parse(number)] as Bin);
        }
        objectivesManager.registerObjective(objective);
    }
    /// <summary>
    /// Indices point into fires, which only "fire" feature elements fill, in document order.
    /// </summary>
    private void createExtinguishFireObjective(XmlNode value) {
        ObjectiveExtinguishFires objective = new ObjectiveExtinguishFires(objectivesManager);
        string[] numbers = getString(value, 1).Split(';');
        foreach (string number in numbers) {
            objective.addFire(fires[int.Parse(number)]);
        }
        objectivesManager.registerObjective(objective);
    }
    /// <summary>
    /// Indices point into bricks, filled by "b" elements in document order, not into objects.
    /// </summary>
    private void createDestroyBrickObjective(XmlNode value) {
        ObjectiveDestroyBrick objective = new ObjectiveDestroyBrick(objectivesManager);
        string[] numbers = getString(value, 1).Split(';');
        foreach (string number in numbers) {
            objective.addObject(bricks[int.Parse(number)]);
        }
        objectivesManager.registerObjective(objective);
    }
    /// <summary>
    /// Attribute 1 picks the target vehicle by index, and attribute 2 lists the objects to load
    /// onto it.
    /// </summary>
    private void createLoadOnVehicleObjective(XmlNode value) {
        ObjectiveLoadOnVehicle objective = new ObjectiveLoadOnVehicle(objectivesManager, vehicles[getInt(value, 1)]);
        string[] numbers = getString(value, 2).Split(';');
        foreach (string number in numbers) {
            objective.addObject(objects[int.Parse(number)]);
        }
        objectivesManager.registerObjective(objective);
    }
    private void createPlaceObjectObjective(XmlNode value) {
        ObjectivePlaceObject objective = new ObjectivePlaceObject(objectivesManager);
        string[] numbers = getString(value, 1).Split(';');
        foreach (string number in numbers) {
            objective.addObject(objects[int.Parse(number)]);
        }
        objectivesManager.registerObjective(objective);
    }
    /// <summary>
    /// Uses the roller stored by createVehicle instead of a vehicle index; attribute 1 lists
    /// indices into tarmac.
    /// </summary>
    private void createTarmacRollingObjective(XmlNode value) {
        ObjectiveTarmacRolling objective = new ObjectiveTarmacRolling(objectivesManager, GameReferencesManager.getInstance.getRoller());
        string[] numbers = getString(value, 1).Split(';');
        foreach (string number in numbers) {
            objective.addObject(tarmac[int.Parse(number)]);
        }
        objectivesManager.registerObjective(objective);
    }
    /// <summary>
    /// The camera jumps straight to the vehicle only on the first setup. After a deletion it glides
    /// there through the chase target. With a single vehicle, switching and deleting make no sense,
    /// so both buttons are hidden.
    /// </summary>
    private void setFirstVehicle(bool directCameraCenter) {
        setCurrentVehicle(0);
        currentVehicleID = 0;
        if (directCameraCenter) {
            smoothCamera2D.SetDirectPosition(currentVehicle.getChaseTarget().transform.position);
        }
        if (vehiclesCount == 1) {
            destroyButton.SetActive(false);
            switchButton.SetActive(false);
        }
    }
    /// <summary>
    /// The previous vehicle is deactivated before the new one is activated, and the objectives
    /// manager is told before the vehicle's own activation hook runs. The destroy button is then
    /// refreshed for the new vehicle's objectives.
    /// </summary>
    private void setCurrentVehicle(int id) {
        if (currentVehicle != null) {
            currentVehicle.onDeactivateVehicle();
            currentVehicle.setActive(false);
        }
        currentVehicle = vehicles[id];
        smoothCamera2D.SetChaseTarget(vehicles[id].getChaseTarget());
        objectivesManager.onActiveVehicleChanged(currentVehicle);
        currentVehicle.onVehicleActivated();
        currentVehicle.setActive(true);
        deactivateDestroyButtonIfNeeded();
    }
    /// <summary>
    /// Stops the current vehicle's movement and line before switching, so it is not left driving.
    /// The ID wraps around: with 3 vehicles it goes 0, 1, 2, 0.
    /// </summary>
    public void handleSwitchVehicle() {
        int c = vehicles.Count;
        if (c > 1) {
            currentVehicle.stop();
            currentVehicle.stopLine();
            if (currentVehicleID == c - 1) {
                currentVehicleID = 0;
                setCurrentVehicle(0);
            } else {
                currentVehicleID = currentVehicleID + 1;
                setCurrentVehicle(currentVehicleID);
            }
            globalGameAudioManager.playWooshSound();
        }
    }
    /// <summary>
    /// The destroy button shows only while the active vehicle has no active objectives and at least
    /// one other vehicle would remain.
    /// </summary>
    public void deactivateDestroyButtonIfNeeded() {
        destroyButton.SetActive(currentVehicle.getActiveObjectivesCount() == 0 && vehiclesCount > 1);
    }
    /// <summary>
    /// The last vehicle can never be deleted. After removal the list closes the gap, and control
    /// goes back to the first vehicle unless the level has already ended.
    /// </summary>
    public void handleDeleteVehicle() {
        if (vehiclesCount > 1) {
            BaseVehicle deleteVehicle = currentVehicle;
            vehicles.RemoveAt(currentVehicleID);
            deleteVehicle.deleteSelf();
            vehiclesCount--;
            if (!levelFinished) {
                setFirstVehicle(false);
            }
        }
    }
    public void handleCatchButton() {
        currentVehicle.onCatchButtonPressed();
    }
    public void handleCatchButtonUp() {
        currentVehicle.onCatchButtonUp();
    }
    /// <summary>
    /// Unlike handleLevelFailed, this has no levelFinished guard. The world-completed screen is
    /// chosen when currentLevelID equals worldID times 24 (for example level 48 in world 2), and
    /// only a normal level that is not a bonus unlocks the next one here.
    /// </summary>
    public void handleLevelComplete() {
        levelFinished = true;
        gameState = GameState.LEVEL_COMPLETE;
        smoothCamera2D.SetChaseTarget(menuWindow.transform);
        globalGameAudioManager.playLevelCompleteSound();
        if (currentLevelID == (gameManager.worldID * 24)) {
            menuController.displayWorldCompleted();
        } else if (!bonusLevel) {
            menuController.displayLevelComplete();
            gameManager.unlockNextLevel(currentLevelID);
        } else {
            menuController.displayBonusComplete();
        }
    }
    /// <summary>
    /// The guard makes repeated failure reports, or a failure after completion, do nothing.
    /// </summary>
    public void handleLevelFailed() {
        if (!levelFinished) {
            levelFinished = true;
            gameState = GameState.LEVEL_FAILED;
            smoothCamera2D.SetChaseTarget(menuWindow.transform);
            menuController.displayLevelFailed();
            globalGameAudioManager.playLevelFailedSound();
        }
    }
    /// <summary>
    /// Swaps the catch button between its pressed and released sprites.
    /// </summary>
    public void setCatchControllerTexturePressed(bool pressed) {
        if (pressed) {
            catchController.setSprite(catchPressed);
        } else {
            catchController.setSprite(catchNotPressed);
        }
    }
    public void handleDigitalController(float dirX, float dirY) {
        currentVehicle.onDigitalControllerChanged(dirX, dirY);
    }
    /// <summary>
    /// The slider's value is negated before it reaches accelerate, so the vehicle gets the opposite
    /// sign of what the controller reports.
    /// </summary>
    public void handleLeftRightController(float direction) {
        currentVehicle.accelerate(-direction);
    }
    public void handleUpDownController(float direction) {
        currentVehicle.onUpDownControllerChanged(direction);
    }
    public void stopCurrentVehicle() {
        currentVehicle.stop();
    }
    public void stopCurrentVehicleLine() {
        currentVehicle.stopLine();
    }
    /// <summary>
    /// Each flag shows or hides one control group, so only the controls that matter to the active
    /// vehicle are visible.
    /// </summary>
    public void displayController(bool needDigitalController, bool needUpDownController, bool needLeftRightController,
        bool needCatchController) {
        padBase.SetActive(needDigitalController);
        upDownContainer.SetActive(needUpDownController);
        leftRightContainer.SetActive(needLeftRightController);
        catchButton.SetActive(needCatchController);
    }
    /// <summary>
    /// Time scale is reset because the pause menu may have frozen time, and scene 2 is reloaded
    /// with a half-second fade out and in.
    /// </summary>
    private void restartLevel() {
        Time.timeScale = 1.0f;
        SceneAnimator.loadLevel(2, 0.5f, 0.5f, Color.black);
    }
    /// <summary>
    /// Numeric level names go up by one, so "5" becomes "6". The "temp" level keeps its name, so it
    /// simply reloads. A non-numeric name other than "temp" makes int.Parse throw.
    /// </summary>
    private void loadNextLevel() {
        if (gameManager.levelToLoad != "temp") {
            int levelNumber = int.Parse(gameManager.levelToLoad);
            gameManager.levelToLoad = (levelNumber + 1) + "";
        }
        SceneAnimator.loadLevel(2, 0.5f, 0.5f, Color.black);
    }
    /// <summary>
    /// On the completion screen, back shows a video ad and moves to the next level; in any other
    /// state it only hides the menu.
    /// </summary>
    private void handleBackButton() {
        if (gameState == GameState.LEVEL_COMPLETE) {
            gameManager.ShowVideoAd();
            loadNextLevel();
        } else {
            menuController.hide();
        }
    }
    /// <summary>
    /// Leaving marks the level finished, restores time scale and audio, resumes menu music if
    /// enabled, and fades to scene 1.
    /// </summary>
    private void handleExitButton() {
        gameManager.HideBanner();
        levelFinished = true;
        Time.timeScale = 1.0f;
        AudioListener.pause = false;
        if (gameManager.SETTING_MUSIC_ENABLED) {
            gameManager.menuMusic.Play();
        }
        SceneAnimator.loadLevel(1, 0.5f, 0.5f, Color.black);
        gameManager.gameMode = false;
        gameManager.ShowVideoAdOnExit();
    }
    /// <summary>
    /// Every vehicle is told which object exploded; the loop bound vehiclesCount matches
    /// vehicles.Count.
    /// </summary>
    public void checkVehiclesAfterExplosive(int exlopededObjectID) {
        for (int i = 0; i < vehiclesCount; i++) {
            vehicles[i].onObjectExlopded(exlopededObjectID);
        }
    }
    public BaseTrailer getTrailer() {
        return trailer;
    }
    public SmoothCamera2D getSmoothCamera2D() {
        return smoothCamera2D;
    }
    public MenuController getMenuController() {
        return menuController;
    }
    public void catchControllerSetPressingMode(bool pressingMode) {
        catchController.setPressingMode(pressingMode);
    }
    public GlobalGameAudioManager getGlobalGameAudioManager() {
        return globalGameAudioManager;
    }
    public void setGameState(GameState gameState) {
        this.gameState = gameState;
    }
    /// <summary>
    /// The tip window is touched only when the level has a tip, because otherwise loadLevel has
    /// disabled its GameObject.
    /// </summary>
    public void setLevelPaused(bool levelPaused) {
        if (tipWindowNeeded) {
            tipWindow.setActive(!levelPaused);
        }
        objectivesWindow.setActive(!levelPaused);
        this.levelPaused = levelPaused;
    }
    /// <summary>
    /// Resolving external XML resources is turned off. Child elements of each "level" node are
    /// handled by tag in document order, so elements that others refer to must come first, and
    /// unknown tags are skipped.
    /// </summary>
    public void loadLevel() {
        XmlDocument xmlLevel = new XmlDocument();
        xmlLevel.XmlResolver = null;
        string level = gameManager.levelToLoad;
        string xmlText;
        if (level == "temp") {
            // The "temp" level is read from a temp.xml file in persistent storage and gets ID 0,
            // so it is never a bonus level and does not match world-completion IDs.
            xmlText = System.IO.File.ReadAllText(Application.persistentDataPath + "/temp.xml");
            currentLevelID = 0;
        } else {
            TextAsset asset = Resources.Load("levels/" + gameManager.levelToLoad) as TextAsset;
            xmlText = asset.text;
            currentLevelID = int.Parse(gameManager.levelToLoad);
            // Level IDs above 1000 are treated as bonus levels, which show the bonus screen on
            // completion and unlock nothing.
            if (currentLevelID > 1000) {
                bonusLevel = true;
            }
        }
        xmlLevel.LoadXml(xmlText);
        XmlNodeList levelNodes = xmlLevel.GetElementsByTagName("level");
        foreach (XmlNode levelValue in levelNodes) {
            XmlNodeList levelContent = levelValue.ChildNodes;
            foreach (XmlNode value in levelContent) {
                switch (value.Name) {
                    case "info":
                        float boundX = getFloat(value, 0);
                        float boundY = getFloat(value, 1);
                        smoothCamera2D.SetBoundX(boundX, boundY);
                        createPhysicalBounds(boundX, boundY);
                        break;
                    case "terr":
                        createTerrain(value);
                        break;
                    case "v":
                        createVehicle(getString(value, 0), getInt(value, 1), getFloat(value, 2), getFloat(value, 3));
                        break;
                    case "t":
                        createTrailer(getString(value, 0), getInt(value, 1), getFloat(value, 2), getFloat(value, 3));
                        break;
                    case "obj":
                        createObject(value);
                        break;
                    case "pobj":
                        createPositionedObject(value);
                        break;
                    case "o":
                        createObjective(value);
                        break;
                    case "b":
                        createBrick(getFloat(value, 0), getFloat(value, 1));
                        break;
                    case "d":
                        createDecor(getString(value, 0), getFloat(value, 1), getFloat(value, 2));
                        break;
                    case "tar":
                        createTarmac(getFloat(value, 0), getFloat(value, 1));
                        break;
                    case "m":
                        createMisc(value);
                        break;
                }
            }
        }
        // Runs after all elements are read, because a "tip" feature anywhere in the level sets
        // tipWindowNeeded.
        if (!tipWindowNeeded) {
            tipWindow.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Attribute 0 names a prefab under "features", and attributes 1 and 2 place it; the meaning of
    /// attributes from 3 on depends on the feature name.
    /// </summary>
    private void createMisc(XmlNode value) {
        string s = getString(value, 0);
        GameObject o = (GameObject)Instantiate(Utils.getPrefabFromResources("features", getString(value, 0)), new Vector3(getFloat(value, 1), getFloat(value, 2), 0),
            Quaternion.identity);
        switch (s) {
            case "tip":
                // Renamed so handleInput's name-based switch recognises touches on it as "tip".
                o.name = "tip";
                tipWindow.setTip(getInt(value, 3));
                tipWindowNeeded = true;
                break;
            case "cement":
                cementSensor = o.transform.GetChild(0).GetComponent<CementSensor>();
                cementSensor.setMaxY(getFloat(value, 3));
                break;
            case "hole":
                holeFillSensor = o.GetComponent<HoleFillSensor>();
                // Attributes 3 and 4 scale the hole sensor's transform to set the size of the area
                // to fill.
                holeFillSensor.transform.localScale = new Vector2(getFloat(value, 3), getFloat(value, 4));
                break;
            case "platformHorizontal":
                PlatformHorizontal ph = o.GetComponent<PlatformHorizontal>();
                ph.destination = getFloat(value, 3);
                ph.delay = getFloat(value, 4);
                ph.speed = getFloat(value, 5);
                break;
            case "platformVertical":
                PlatformVertical pv = o.GetComponent<PlatformVertical>();
                pv.destination = getFloat(value, 3);
                pv.delay = getFloat(value, 4);
                pv.speed = getFloat(value, 5);
                break;
            // The two child gate parts are moved to world positions from attributes 1–2 and 3–4,
            // so the first part lands on the prefab's own spawn point.
            case "gate":
                Transform gate1 = o.transform.GetChild(0);
                Transform gate2 = o.transform.GetChild(1);
                gate1.position = new Vector2(getFloat(value, 1), getFloat(value, 2));
                gate2.position = new Vector2(getFloat(value, 3), getFloat(value, 4));
                break;
            case "gate2":
                Transform gate21 = o.transform.GetChild(0);
                Transform gate22 = o.transform.GetChild(1);
                gate21.position = new Vector2(getFloat(value, 1), getFloat(value, 2));
                gate22.position = new Vector2(getFloat(value, 3), getFloat(value, 4));
                break;
            case "wall":
                Vector3 rot = o.transform.eulerAngles;
                rot.z = getFloat(value, 3);
                o.transform.eulerAngles = rot;
                break;
            case "bridgePart1":
                Bridge bridgePart1 = o.GetComponent<Bridge>();
                bridgePart1.setGhostPosition(getFloat(value, 3), getFloat(value, 4));
                break;
            case "bridgePart2":
                Bridge bridgePart2 = o.GetComponent<Bridge>();
                bridgePart2.setGhostPosition(getFloat(value, 3), getFloat(value, 4));
                break;
            case "bridgePart3":
                Bridge bridgePart3 = o.GetComponent<Bridge>();
                bridgePart3.setGhostPosition(getFloat(value, 3), getFloat(value, 4));
                break;
            // The sensor sits on the first child; attribute 3 is read as an integer, and the
            // sensor is added to fires so extinguish objectives can index it.
            case "fire":
                FireSensor fs = o.transform.GetChild(0).gameObject.GetComponent<FireSensor>();
                fs.increaseFireEverySeconds = getInt(value, 3);
                fires.Add(fs);
                break;
            case "rotor1":
                createRotor(value, o, false);
                break;
            case "rotor2":
                createRotor(value, o, true);
                break;
        }
    }
    /// <summary>
    /// Attribute 3 sets the rotor speed. Button-controlled rotors also move their first two
    /// children to attributes 1–2 and 4–5.
    /// </summary>
    private void createRotor(XmlNode value, GameObject o, bool buttonControlled) {
        o.GetComponent<Rotor>().setRotorSpeed(getFloat(value, 3));
        if (buttonControlled) {
            Transform r1c1 = o.transform.GetChild(0);
            Transform r1c2 = o.transform.GetChild(1);
            r1c1.position = new Vector2(getFloat(value, 1), getFloat(value, 2));
            r1c2.position = new Vector2(getFloat(value, 4), getFloat(value, 5));
        }
    }
    /// <summary>
    /// The prefab's stored path and direction overrides are cleared and rebuilt from the "p"
    /// children (x, y, direction as an int cast to Ferr2DT_TerrainDirection). UpdateDependants then
    /// rebuilds the terrain from the new path.
    /// </summary>
    private void createTerrain(XmlNode value) {
        GameObject o = (GameObject)Instantiate(Utils.getPrefabFromResources("terrain",
                getString(value, 0)),
            new Vector3(getFloat(value, 1), getFloat(value, 2), 0),
            Quaternion.identity);
        Ferr2D_Path path = o.GetComponent<Ferr2D_Path>();
        Ferr2DT_PathTerrain terrain = o.GetComponent<Ferr2DT_PathTerrain>();
        path.pathVerts.Clear();
        terrain.directionOverrides.Clear();
        XmlNodeList point = value.SelectNodes("p");
        foreach (XmlNode p in point) {
            path.pathVerts.Add(new Vector2(getFloat(p, 0), getFloat(p, 1)));
            terrain.directionOverrides.Add((Ferr2DT_TerrainDirection)getInt(p, 2));
        }
        path.UpdateDependants(true);
    }
    /// <summary>
    /// The saved Vector3 packs x and y as local position and z as a uniform scale.
    /// </summary>
    private void adjustControllerPosAndScale(GameObject controller, Vector3 data) {
        controller.transform.localPosition = new Vector3(data.x, data.y, 0.0f);
        controller.transform.localScale = new Vector3(data.z, data.z, data.z);
    }
    /// <summary>
    /// Attributes are read by position, not by name, so their order in the XML is what counts; an
    /// index past the last attribute fails.
    /// </summary>
    private string getString(XmlNode value, int pos) {
        return value.Attributes[pos].InnerText;
    }
    private int getInt(XmlNode value, int pos) {
        return int.Parse(value.Attributes[pos].InnerText);
    }
    /// <summary>
    /// Invariant culture keeps "1.5" parsing the same on devices whose locale uses a comma as
    /// decimal separator.
    /// </summary>
    private float getFloat(XmlNode value, int pos) {
        return float.Parse(value.Attributes[pos].InnerText, System.Globalization.CultureInfo.InvariantCulture);
    }
}
