/*
 * Turns on-screen driving controls into vehicle input and keeps the in-level HUD up to date.
 * Button callbacks set static flags, and each FixedUpdate turns them into throttle, brake and
 * steer values on the VehicleController target. The same step runs the level clock and lowers the
 * star rating and time bonus as time runs out. Toggle buttons flip fields on
 * WheelControllerGenericNew.curStatus and swap paired on/off button objects, and coroutines blink
 * the indicators and hazards. Start must run before any click handler, because it caches the hint
 * tweens, clears the static flags and reads the level's time limit.
 */
using EVP;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HUDMenuEventListner : MonoBehaviour {
    /// <summary>
    /// Scales target.speed into the number on speedLabel. For example, a speed of 10 shows as 26.
    /// </summary>
    public static float SpeedMultiplier = 2.6f;
    private GameObject car;
    public VehicleController target;
    public VehicleManager vm;
    private DeviceOrientation orientation;
    public SteeringWheel steeringWheel;
    private AudioSource soundManagerAudio;
    private Vector3 org;
    public GamePlayScript GPS;
    [HideInInspector]
    public int finishScore;
    /// <summary>
    /// This is separate from UserPrefs.isTutorialShown, which gates the level clock. This flag is
    /// only read in onClickEngine, together with engineTween, to chain into the seat-belt hint.
    /// </summary>
    public static bool isTutorialShown;
    public static bool isReverse;
    /// <summary>
    /// Input flags are static so other scripts can read them. Static fields keep their values
    /// across scene loads, which is why Start clears them.
    /// </summary>
    public static bool isAccel;
    public static bool isLeft;
    public static bool isRight;
    public static bool isBrakePressed;
    public static bool seatbelt;
    /// <summary>
    /// These hold the indicator switch state. The two click handlers clear one side whenever they
    /// turn the other on, so both are never left true.
    /// </summary>
    public static bool leftindi;
    public static bool rightindi;
    public static bool isReset;
    private bool isTutorialPresent;
    private bool isBackDrive;
    private bool soundChanged = false;
    private bool on = false;
    private bool lefton = false;
    private bool righton = false;
    private bool invalidindi;
    /// <summary>
    /// In button mode this ramps by factor each physics step. In wheel and accelerometer modes it
    /// is overwritten every step, and it only reaches target.steerInput while inside [-1, 1].
    /// </summary>
    public static float steerPressedTime = 0f;
    public static float accelPressedTime = 0f;
    public static float reversePressedTime = 0f;
    public static float brakePressedTime = 0f;
    public float time;
    public float timePerLevel;
    /// <summary>
    /// Camera preset index, which cycles 1 → 2 → 3 → 1 in onClickCameraButton.
    /// </summary>
    private int camPosition = 1;
    /// <summary>
    /// Fractions of the level time still left at which the rating drops. Below 0.5 it is 2 stars,
    /// and below 0.3 it is 1 star.
    /// </summary>
    private float[] timeRatio = new float[] { 0.5f, 0.3f };

    public static string msg = string.Empty;
    /// <summary>
    /// Per-physics-step increment for the throttle, reverse and button-steering ramps. Holding
    /// accelerate for 40 steps brings accelPressedTime to 1.0 (40 × 0.025).
    /// </summary>
    private float factor = 0.025f;
    /// <summary>
    /// 1-based index into lights. Normally only lights[lightsposition - 1] is active.
    /// </summary>
    private int lightsposition = 1;
    private int gearposition = 1;
    private int currentTutorialLabelNo = 1;
    /// <summary>
    /// Cached in Start from the "off" button objects. Enabling a tween plays its scale animation,
    /// which serves as a tutorial hint on that button.
    /// </summary>
    public static TweenScale seatbeltTween, leftindiTween, rightindiTween, engineTween;

    public UISprite rpmSprite;
    public UILabel timerLabel;
    public UILabel speedLabel;
    public UILabel gearLabel;
    public UILabel rpmLabel;
    public UILabel TotalDriftScore;
    public UILabel CurrentDriftScore;
    public UILabel TargetScoreLabel;
    public UILabel slashLabel;
    public UILabel tutText;
    public GameObject targetScoreSprite;
    public GameObject tutSprite;

    public GameObject leftSteerBtn;
    public GameObject rightSteerBtn;

    public GameObject btnleftIndiOn;
    public GameObject btnleftIndiOff;

    public GameObject btnrightIndiOn;
    public GameObject btnrightIndiOff;

    public GameObject btnseatBeltOn;
    public GameObject btnseatBeltOff;

    public GameObject sportsModeOnBtn;
    public GameObject sportsModeOffBtn;

    public GameObject btnengineOn;
    public GameObject btnengineOff;

    public GameObject horn;

    public GameObject[] lights;

    public GameObject btnwiperOn;
    public GameObject btnwiperOff;

    public GameObject btnhazardOn;
    public GameObject btnhazardOff;

    public GameObject speedometer;
    public GameObject beltOn;
    public GameObject beltOff;

    public UIWidget TutorialContainer;
    public UIWidget TutorialContainer2;
    /// <summary>
    /// Makes sure levelOutofTime is called only once. It becomes 2 after the first call.
    /// </summary>
    public int count = 1;

    private UILabel currentTutorialLabel;
    public GameObject[] TutorialLabels;

    public GameObject ShowTutorialButtons;
    public GameObject CloseTutorialButton;

    public GameObject Star1Filled;
    public GameObject Star2Filled;
    public GameObject Star3Filled;

    public GameObject guides;

    private float LastDrift;
    /// <summary>
    /// Seconds left in the drift-label fade. It is reset to 1 whenever the fade completes or a new
    /// drift shows.
    /// </summary>
    private float fadeOut = 1;

    /// <summary>
    /// Refreshes which steering controls are visible. changecontrols swallows exceptions, so a
    /// missing reference here does not break enabling.
    /// </summary>
    public void OnEnable() {
        changecontrols();
    }

    public void OnDisable() {
        changecontrols();
    }

    private void Start() {
        // Reports the level start to analytics, tagged with the current episode and level numbers.
        GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start,
            "LevelStart", "Episode" + UserPrefs.currentEpisode, "Level" + UserPrefs.currentLevel, 0);

        // Get the latest screen orientation

        orientation = Input.deviceOrientation;

        // Initialize input vars

        isBrakePressed = false;
        isReverse = false;
        isAccel = false;
        isLeft = false;
        isRight = false;
        steerPressedTime = 0f;
        accelPressedTime = 0f;
        brakePressedTime = 0f;
        isReset = false;

        // Initialize the car's speedometer
        rpmSprite.fillAmount = 0f;

        // Needs a scene object named "SoundManager" with an AudioSource, or Start throws here. The
        // volume is halved for the level and doubled back in OnDestroy.
        soundManagerAudio = GameObject.Find("SoundManager").GetComponent<AudioSource>();
        soundManagerAudio.volume /= 2;

        // Set the in-game hud's gameobject  because it is dynamic
        SubMenusManager.Instance.SetHud(gameObject);

        changecontrols();

        // The tweens must be cached before ini_bttns, because ini_bttns disables all four.
        seatbeltTween = btnseatBeltOff.GetComponent<TweenScale>();
        leftindiTween = btnleftIndiOff.GetComponent<TweenScale>();
        rightindiTween = btnrightIndiOff.GetComponent<TweenScale>();
        engineTween = btnengineOff.GetComponent<TweenScale>();

        ini_bttns();

        // In non-timed modes, the seat-belt hint is queued if the belt is still off half a second
        // later.
        if (Constants.GameMode != Constants.GAME_MODE.TIMED) {
            StartCoroutine(seatBelt_tutorial());
        }
        if (Constants.GameMode != Constants.GAME_MODE.TIMED) {
            // unlockLevelsArrays is indexed by episode − 1. When this episode's unlock count is
            // exactly 4, the traffic-signal message is queued.
            if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] == 4) {
                StartCoroutine(signal_Tutorial());
            }
        }
        

        // The full tutorial panel opens only the first time, in episode 1, outside timed mode.
        if ((UserPrefs.isTutorialShown == false) && (Constants.GameMode != Constants.GAME_MODE.TIMED) && (UserPrefs.currentEpisode == 1)) {
            TutorialContainer.gameObject.SetActive(true);
        }

        // time counts down, while timePerLevel keeps the full limit for the star-ratio checks.
        // Both come from the table at [episode − 1, level − 1].
        time = Constants.timePerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1];
        timePerLevel = Constants.timePerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1];

        // The time bonus starts at 250, and FixedUpdate lowers it to 100 or 50 as the star rating
        // drops.
        UserPrefs.timeBonus = 250;
    }

    /// <summary>
    /// Restores the volume halved in Start. The Unity object test skips this when the AudioSource
    /// is already destroyed.
    /// </summary>
    private void OnDestroy() {
        if (soundManagerAudio) {
            soundManagerAudio.volume *= 2;
        }
    }

    void FixedUpdate() {
        // Nothing here runs until a vehicle has been assigned to target.
        if (target == null) {
            return;
        }
        // The clock runs only after the tutorial has been dismissed. It is clamped at 0 so the
        // display never goes negative.
        if (UserPrefs.isTutorialShown) {
            if (time > 0)
                time = Mathf.Max(time - Time.deltaTime, 0);
        }

        // Formats the clock as minutes and seconds. For example, time = 125.4 shows as "2 : 05".
        timerLabel.text = string.Format("{0:0} : {1:00}", Mathf.Floor(time / 60), Mathf.Floor(time % 60));

        // Out of time fires once. count blocks repeat calls, and the static isLevelFinished flag
        // blocks it when the level already ended another way.
        if (time <= 0 && count == 1 && WheelControllerGenericNew.isLevelFinished == false) {
            target.GetComponent<WheelControllerGenericNew>().levelOutofTime(0f);
            count++;
        }

        // Example with timePerLevel = 120. At time = 50 the ratio is 0.417, giving 2 stars and
        // bonus 100. At time = 30 the ratio is 0.25, giving 1 star and bonus 50. The rating is not
        // lowered when time has been purchased.
        if ((time / timePerLevel < timeRatio[0]) && (time / timePerLevel >= timeRatio[1])
            && Constants.TimePurcahsed == false) {
            UserPrefs.starsForCurrentLevel = 2;
            Star1Filled.SetActive(true);
            Star2Filled.SetActive(true);
            Star3Filled.SetActive(false);
            UserPrefs.timeBonus = 100;
        }
        else if ((time / timePerLevel < timeRatio[1]) && Constants.TimePurcahsed == false) {
            UserPrefs.starsForCurrentLevel = 1;
            Star1Filled.SetActive(true);
            Star2Filled.SetActive(false);
            Star3Filled.SetActive(false);
            UserPrefs.timeBonus = 50;
        }

        // Mode 2 (buttons) ramps steering while a button is held, and the release handlers reset
        // it to 0. Past 40 steps the value leaves [-1, 1]. From then on target.steerInput keeps
        // the last in-range value.
        if (UserPrefs.accelerometerFactor == 2) {
            if (isLeft) {
                steerPressedTime -= factor;
            }
            else if (isRight) {
                steerPressedTime += factor;
            }
        }

        // Get the current steering input based on the steering approach selected
        if (UserPrefs.accelerometerFactor == 0) { // Steering Wheel
            steerPressedTime = steeringWheel.GetInput();
        }
        else if (UserPrefs.accelerometerFactor == 1) { // Accelerometer
            // Dead zone: a tilt of |x| ≤ 0.2 gives 0. Otherwise the input is x × 1.5, so x = 0.3
            // gives 0.45, while x = 0.8 gives 1.2, which is out of range and not applied below.
            if (Input.acceleration.x * 2 < -0.4 || Input.acceleration.x * 2 > 0.4) {
                steerPressedTime = Input.acceleration.x * 1.5f;
            }
            else {
                steerPressedTime = 0;
            }
        }

        // Records the turn direction from the sign of the input. The indicator checks in
        // leftIndiOn and rightIndiOn read it to decide whether a signal was followed by a turn.
        if (steerPressedTime > 0) {
            WheelControllerGenericNew.curStatus.turn = 1;
        }
        else if (steerPressedTime < 0) {
            WheelControllerGenericNew.curStatus.turn = -1;
        }
        else {
            WheelControllerGenericNew.curStatus.turn = 0;
        }

        // Drive forward
        if (isAccel) {
            // Forward throttle ramps by factor each step, and the reverse ramp is cleared so
            // switching direction starts from zero.
            accelPressedTime = factor + accelPressedTime;
            reversePressedTime = 0;
            target.throttleInput = accelPressedTime;
            target.brakeInput = -accelPressedTime;
        }
        // Reverse
        else if (isReverse) {
            // Reverse is sent as negative throttle and ramps the same way, with the brake
            // released.
            reversePressedTime = factor + reversePressedTime;
            accelPressedTime = 0;
            target.throttleInput = -reversePressedTime;
            target.brakeInput = 0;
        }
        // Remove all throttle and brake
        else {
            accelPressedTime = 0;
            reversePressedTime = 0;
            target.throttleInput = 0;
            target.brakeInput = 0;
        }

        // Brake if the is brake pressed flag is triggered
        if (isBrakePressed) {
            accelPressedTime = 0;
            reversePressedTime = 0;
            target.brakeInput = 1;

        }

        // Finalize steering input toward the vehicle
        if (steerPressedTime >= -1 && steerPressedTime <= 1) {
            target.steerInput = steerPressedTime;
        }

        // Updates the drift popup and the running total drift score.
        drifting();
        TotalDriftScore.text = target.TotalDrift.ToString();
    }

    private void LateUpdate() {
        // Update the speedometer with the current speed of the vehicle 
        if (target.speed > 0) {
            speedLabel.text = ((int)(target.speed * SpeedMultiplier)).ToString();
        }
        else {
            speedLabel.text = ((int)(target.speed * -SpeedMultiplier)).ToString();
        }
        // The gear comes from the VehicleAudio component. Gear −1 is shown as "R".
        gearLabel.text = target.GetComponent<EVP.VehicleAudio>().simulatedGear.ToString();

        if (gearLabel.text.Equals("-1") == true) {
            gearLabel.text = "R";
        }
    }

    // This function will be triggered upon engine on/off
    public void onClickEngine() {
        // Ends the engine hint if it is playing, then chains into the seat-belt hint.
        if (isTutorialShown && engineTween.enabled) {
            engineTween.enabled = false;
            isTutorialShown = false;
            StartCoroutine(seatBelt_tutorial());
        }
        WheelControllerGenericNew.curStatus.engine = !WheelControllerGenericNew.curStatus.engine;
        btnengineOff.SetActive(!WheelControllerGenericNew.curStatus.engine);
        btnengineOn.SetActive(WheelControllerGenericNew.curStatus.engine);

        if (WheelControllerGenericNew.curStatus.engine) {
            GameManager.Instance.ChangeState(GameManager.SoundState.VEHICLESTARTSOUND);
        }

        // Switching the engine off holds the brake and turns the wipers off through onClickWiper,
        // so the wiper buttons stay in step.
        if (WheelControllerGenericNew.curStatus.engine == false) {
            isBrakePressed = true;
            if (WheelControllerGenericNew.curStatus.isWiper) {
                onClickWiper();
            }
        }
        else {
            isBrakePressed = false;
        }
    }

    // This function will be triggered upon horn button click
    public void onClickHorn() {
        SoundManager.Instance.CarHorn();
    }

    // This function will be triggered upon wiper on/off
    public void onClickWiper() {
        WheelControllerGenericNew.curStatus.isWiper = !WheelControllerGenericNew.curStatus.isWiper;
        btnwiperOn.SetActive(WheelControllerGenericNew.curStatus.isWiper);
        btnwiperOff.SetActive(!WheelControllerGenericNew.curStatus.isWiper);
    }

    // This function will be triggered upon hazard on/off
    public void onClickHazard() {
        WheelControllerGenericNew.curStatus.isHazard = !WheelControllerGenericNew.curStatus.isHazard;
        btnhazardOn.SetActive(WheelControllerGenericNew.curStatus.isHazard);
        btnhazardOff.SetActive(!WheelControllerGenericNew.curStatus.isHazard);
        if (WheelControllerGenericNew.curStatus.isHazard) {
            StartCoroutine(hazardson());
        }
    }

    // This function will be triggered upon head light on/off
    public void onClickLights() {
        // Deactivates the current light object and activates the next one, wrapping around. With 3
        // lights the order is 1 → 2 → 3 → 1.
        lights[lightsposition - 1].SetActive(false);
        lightsposition++;
        if (lightsposition > lights.Length)
            lightsposition = 1;
        lights[lightsposition - 1].SetActive(true);
    }

    // This function will be triggered upon seat belt on/off
    public void onClickSeatBelt() {
        // The first belt press ends the hint. In episode 1 with an unlock count of 2, it also
        // queues the right-indicator hint.
        if (seatbeltTween.enabled) {
            seatbeltTween.enabled = false;
            if (Constants.GameMode != Constants.GAME_MODE.TIMED) {
                if ((UserPrefs.currentEpisode == 1) && (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] == 2)) {
                    StartCoroutine(rightIndi_Tutorial());
                }
            }
        }
        // Started before the toggle below, so the check half a second later sees the new belt
        // state.
        if (WheelControllerGenericNew.isFirstTime && Constants.GameMode != Constants.GAME_MODE.TIMED) {
            StartCoroutine(SeatBelt_check());
        }
        // The dashboard belt icons and the belt buttons both mirror the toggled state.
        WheelControllerGenericNew.curStatus.seatbelt = !WheelControllerGenericNew.curStatus.seatbelt;
        beltOff.SetActive(!WheelControllerGenericNew.curStatus.seatbelt);
        btnseatBeltOff.SetActive(!WheelControllerGenericNew.curStatus.seatbelt);
        beltOn.SetActive(WheelControllerGenericNew.curStatus.seatbelt);
        btnseatBeltOn.SetActive(WheelControllerGenericNew.curStatus.seatbelt);
    }

    // This function will be triggered upon left indi on/off
    public void onClickLeftIndi() {
        // Stops the hint animation and resets the button to its starting scale.
        if (leftindiTween.enabled) {
            leftindiTween.ResetToBeginning();
            leftindiTween.enabled = false;
        }
        // Turning on starts the once-a-second blink and a 3-second check that a left turn follows.
        // lastIndi keeps the side last signalled.
        if (!leftindi) {
            WheelControllerGenericNew.curStatus.indi = -1;
            WheelControllerGenericNew.curStatus.lastIndi = -1;
            StartCoroutine(indiLefton());
            StartCoroutine(leftIndiOn());
        }
        else {
            WheelControllerGenericNew.curStatus.indi = 0;
        }
        leftindi = !leftindi;
        // Switching one side on clears the other. The other side's blink coroutine stops at its
        // next tick, because curStatus.indi no longer matches it.
        if (rightindi) {
            rightindi = !rightindi;
            btnrightIndiOn.SetActive(rightindi);
            btnrightIndiOff.SetActive(!rightindi);
        }
        btnleftIndiOn.SetActive(leftindi);
        btnleftIndiOff.SetActive(!leftindi);
    }

    // This function will be triggered upon right indi on/off
    public void onClickRightIndi() {
        // Mirrors onClickLeftIndi with the sides swapped. indi becomes 1 and the blink and
        // 3-second check run for the right side.
        if (rightindiTween.enabled) {
            rightindiTween.ResetToBeginning();
            rightindiTween.enabled = false;
        }
        if (!rightindi) {
            WheelControllerGenericNew.curStatus.indi = 1;
            WheelControllerGenericNew.curStatus.lastIndi = 1;
            StartCoroutine(indirighton());
            StartCoroutine(rightIndiOn());
        }
        else {
            WheelControllerGenericNew.curStatus.indi = 0;
        }
        rightindi = !rightindi;
        if (leftindi) {
            leftindi = !leftindi;
            btnleftIndiOn.SetActive(leftindi);
            btnleftIndiOff.SetActive(!leftindi);
        }
        btnrightIndiOn.SetActive(rightindi);
        btnrightIndiOff.SetActive(!rightindi);
    }

    // This function will be triggered upon pause button click
    public void onClickPauseButton() {
        // Pausing works only during gameplay. timeScale 0 halts FixedUpdate and all WaitForSeconds
        // coroutines.
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
            return;
        }

        Time.timeScale = 0;
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSED);
    }

    // This function will be triggered upon camera button click
    public void onClickCameraButton() {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
            return;
        }

        // Presets, as follow distance and height: 1 = (5, 1.5), 2 = (3.5, 1), 3 = (8, 4).
        // camPosition starts at 1, so the first press selects preset 2.
        camPosition++;
        if (camPosition > 3) {
            camPosition = 1;
        }
        switch (camPosition) {
            case 1:
                GPS.vcc.smoothFollow.distance = 5;
                GPS.vcc.smoothFollow.height = 1.5f;
                break;
            case 2:
                GPS.vcc.smoothFollow.distance = 3.5f;
                GPS.vcc.smoothFollow.height = 1f;
                break;
            case 3:
                GPS.vcc.smoothFollow.distance = 8f;
                GPS.vcc.smoothFollow.height = 4f;
                break;
        }
    }

    // This function will be triggered upon pointer down for accelerating when arrow is pressed/clicked
    public void onPressAccelerateForward(bool isDown) {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
            return;
        }

        // Accelerating only takes effect while the engine is on. The isDown argument is not read.
        if (WheelControllerGenericNew.curStatus.engine) {
            isAccel = true;
        }
    }

    // This function will be triggered upon pointer up for stop accelerating when arrow is released
    public void onReleaseAccelerateForward() {
        // Release clears the flag and ramp under the same engine condition as the press.
        if (WheelControllerGenericNew.curStatus.engine) {
            isAccel = false;
            accelPressedTime = 0;
        }

    }

    // This function will be triggered upon pointer down for back accelerating when arrow is pressed/clicked
    public void onPressAccelerateBack(bool isDown) {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
            return;
        }

        // Unlike forward acceleration, reverse does not check the engine state.
        isReverse = true;
    }

    // This function will be triggered upon pointer up for stop back accelerating when arrow is released
    public void onReleaseAccelerateBack() {
        isReverse = false;
    }

    // This function will be triggered upon pointer down for braking when arrow is pressed/clicked
    public void onPressBrake(bool isDown) {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
            return;
        }

        // Clearing the ramp here means forward throttle restarts from zero after the brake is
        // released.
        isBrakePressed = true;
        accelPressedTime = 0;

    }

    // This function will be triggered upon pointer up for stopping braking when arrow is released
    public void onReleaseBrake() {
        isBrakePressed = false;
    }

    // This function will be triggered upon pointer down for turn left when arrow is pressed/clicked
    public void onPressTurnLeft(bool isDown) {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
            return;
        }
        isLeft = true;
        // Sets the turn direction right away, so the indicator checks see it before the next
        // physics step.
        WheelControllerGenericNew.curStatus.turn = -1;
    }

    // This function will be triggered upon pointer up for stopping turning left when arrow is released
    public void onReleaseTurnLeft() {
        // Resetting to 0 centres button-mode steering. In the other modes FixedUpdate overwrites
        // it anyway.
        steerPressedTime = 0f;
        isLeft = false;
        WheelControllerGenericNew.curStatus.turn = 0;
    }

    // This function will be triggered upon pointer down for turning right when arrow is pressed/clicked
    public void onPressTurnRight(bool isDown) {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
            return;
        }

        isRight = true;
        WheelControllerGenericNew.curStatus.turn = 1;
    }

    // This function will be triggered upon pointer up for stopping turning right when arrow is released
    public void onReleaseTurnRight() {
        steerPressedTime = 0f;
        isRight = false;
        WheelControllerGenericNew.curStatus.turn = 0;
    }

    // This function is used to toggle sports mode on/off for selected car
    public void ToggleSportsMode() {
        WheelControllerGenericNew.curStatus.sportsMode = !WheelControllerGenericNew.curStatus.sportsMode;
        sportsModeOffBtn.SetActive(!WheelControllerGenericNew.curStatus.sportsMode);
        sportsModeOnBtn.SetActive(WheelControllerGenericNew.curStatus.sportsMode);
    }

    // This function will be triggered upon respawning the vehicle only on death
    public void onPressRespawn(bool isDown) {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
            return;
        }

        // Respawning is delegated to the WheelControllerGenericNew component on the target
        // vehicle.
        target.gameObject.GetComponent<WheelControllerGenericNew>().Respawn();

    }

    /// <summary>
    /// Skipping marks the tutorial as shown, which also starts the level clock, and enables the HUD
    /// script. The tutorial sprite is shown on every level except level 1.
    /// </summary>
    public void OnClickSkipTutorial() {
        TutorialContainer.gameObject.SetActive(false);
        UserPrefs.isTutorialShown = true;
        GPS.HUDScript.enabled = true;
        if (UserPrefs.currentLevel != 1) {
            tutSprite.SetActive(true);
        }
    }

    public void ClosTut() {
        // Closes the second tutorial panel and resumes game time.
        TutorialContainer2.gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Marks the tutorial as shown, which lets FixedUpdate start the level clock.
    /// </summary>
    public void OnClickOKTutorial() {
        TutorialContainer.gameObject.SetActive(false);
        UserPrefs.isTutorialShown = true;
    }

    /// <summary>
    /// currentTutorialLabelNo counts the labels shown so far, 1-based. With 3 labels, the first
    /// click hides label 0 and shows label 1. The second click swaps in the close button and shows
    /// label 2. The third click closes the panel.
    /// </summary>
    public void OnClickNextTutorial() {
        if (currentTutorialLabelNo + 1 == TutorialLabels.Length) {
            ShowTutorialButtons.SetActive(false);
            CloseTutorialButton.SetActive(true);
        }

        if (currentTutorialLabelNo >= TutorialLabels.Length) {
            TutorialContainer.gameObject.SetActive(false);
            UserPrefs.isTutorialShown = true;
            if (UserPrefs.currentLevel != 1) {
                tutSprite.SetActive(true);
            }
        }
        else {
            // This is the Unity object test, so a destroyed label is skipped instead of throwing.
            if (TutorialLabels[currentTutorialLabelNo - 1].gameObject) {
                TutorialLabels[currentTutorialLabelNo - 1].gameObject.SetActive(false);
            }
            TutorialLabels[currentTutorialLabelNo].gameObject.SetActive(true);
            currentTutorialLabelNo++;
        }
    }

    /// <summary>
    /// Blinks the hazard buttons once a second. It reschedules itself while hazards stay on and
    /// stops at the first tick after they are switched off.
    /// </summary>
    private IEnumerator hazardson() {
        yield return new WaitForSeconds(1f);
        if (WheelControllerGenericNew.curStatus.isHazard) {
            on = !on;
            btnhazardOn.SetActive(on);
            btnhazardOff.SetActive(!on);
            StartCoroutine(hazardson());
        }
    }

    /// <summary>
    /// Blinks the left indicator once a second. It stops as soon as curStatus.indi is no longer −1.
    /// </summary>
    private IEnumerator indiLefton() {
        yield return new WaitForSeconds(1f);
        if (WheelControllerGenericNew.curStatus.indi == -1) {
            lefton = !lefton;
            btnleftIndiOn.SetActive(lefton);
            btnleftIndiOff.SetActive(!lefton);
            StartCoroutine(indiLefton());
        }
    }

    private IEnumerator indirighton() {
        yield return new WaitForSeconds(1f);
        if (WheelControllerGenericNew.curStatus.indi == 1) {
            righton = !righton;
            btnrightIndiOn.SetActive(righton);
            btnrightIndiOff.SetActive(!righton);
            StartCoroutine(indirighton());
        }
    }

    /// <summary>
    /// Plays the belt hint only if the belt is still unfastened after half a second.
    /// </summary>
    private IEnumerator seatBelt_tutorial() {
        yield return new WaitForSeconds(0.5f);
        if (WheelControllerGenericNew.curStatus.seatbelt == false) {
            seatbeltTween.enabled = true;
        }
    }

    private IEnumerator leftIndi_Tutorial() {
        yield return new WaitForSeconds(0.5f);
        leftindiTween.enabled = true;
    }

    private IEnumerator rightIndi_Tutorial() {
        yield return new WaitForSeconds(0.5f);
        rightindiTween.enabled = true;
    }

    /// <summary>
    /// After 3 seconds without a right turn, it switches the still-active indicator off through
    /// onClickRightIndi and sets invalidindi.
    /// </summary>
    private IEnumerator rightIndiOn() {
        yield return new WaitForSeconds(3f);
        if (WheelControllerGenericNew.curStatus.turn != 1 && rightindi == true) {
            onClickRightIndi();
            invalidindi = true;
        }

    }

    /// <summary>
    /// Left-side counterpart of rightIndiOn. It needs turn = −1 within 3 seconds or it cancels the
    /// indicator.
    /// </summary>
    private IEnumerator leftIndiOn() {
        yield return new WaitForSeconds(3f);
        if (WheelControllerGenericNew.curStatus.turn != -1 && leftindi == true) {
            onClickLeftIndi();
            invalidindi = true;
        }
    }

    private IEnumerator SeatBelt_check() {
        yield return new WaitForSeconds(0.5f);

        // Clears the first-time flag once the belt is confirmed fastened half a second after the
        // press.
        if (WheelControllerGenericNew.curStatus.seatbelt == true && WheelControllerGenericNew.isFirstTime == true) {
            WheelControllerGenericNew.isFirstTime = false;
        }

    }

    private IEnumerator signal_Tutorial() {
        yield return new WaitForSeconds(1f);
        // msg is static, so other scripts can read and display it.
        msg = "Traffic Signal ahead!";
    }

    /// <summary>
    /// Initialize the button status
    /// </summary>
    public void ini_bttns() {
        // Resets the HUD to its starting state: belt off, wiper off, engine shown on and sports
        // mode off. The indicator buttons follow the static flags instead.
        speedometer.SetActive(true);

        seatbeltTween.enabled = false;
        leftindiTween.enabled = false;
        rightindiTween.enabled = false;
        engineTween.enabled = false;

        // Seatbelt
        btnseatBeltOn.SetActive(false);
        btnseatBeltOff.SetActive(true);

        // Left Indi
        btnleftIndiOn.SetActive(leftindi);
        btnleftIndiOff.SetActive(!leftindi);

        // Right Indi
        btnrightIndiOn.SetActive(rightindi);
        btnrightIndiOff.SetActive(!rightindi);

        // Wipper
        btnwiperOn.SetActive(false);
        btnwiperOff.SetActive(true);

        // Engine
        btnengineOn.SetActive(true);    //initially on so that it the game can start
        btnengineOff.SetActive(false);

        // Sports Mode
        sportsModeOffBtn.SetActive(true);
        sportsModeOnBtn.SetActive(false);

        // This relies on lightsposition being 1, because the loop then turns off every light from
        // index 1 onward.
        lights[lightsposition - 1].SetActive(true);
        for (int i = 1; i < lights.Length; i++) {
            lights[i].SetActive(false);
        }
    }

    public void ChangeVehicle() {
        vm.SelectNextVehicle();
    }

    public void changecontrols() {
        try {
            // By wheel - Steering Wheel (0), Accelerometer (1), Buttons (2)
            if (UserPrefs.accelerometerFactor == 0) {
                leftSteerBtn.SetActive(false);
                rightSteerBtn.SetActive(false);
                steeringWheel.gameObject.SetActive(true);
            }
            // By accelerometer
            else if (UserPrefs.accelerometerFactor == 1) {
                leftSteerBtn.SetActive(false);
                rightSteerBtn.SetActive(false);
                steeringWheel.gameObject.SetActive(false);
            }
            // By Buttons
            else if (UserPrefs.accelerometerFactor == 2) {
                leftSteerBtn.SetActive(true);
                rightSteerBtn.SetActive(true);
                steeringWheel.gameObject.SetActive(false);
            }
        }
        catch (System.Exception) {
        }
    }

    public void OnParkingComplete() {
        // Passes 0.3f to levelCompleted on the target vehicle.
        target.gameObject.GetComponent<WheelControllerGenericNew>().levelCompleted(0.3f);
    }

    /// <summary>
    /// The parameter shadows the field, hence this.time. For example, time 0 plus 30 gives 30
    /// seconds. This also resumes game time and clears the static finished flag.
    /// </summary>
    public void AddTime(float time) {
        Time.timeScale = 1;
        this.time += time;
        WheelControllerGenericNew.isLevelFinished = false;
    }

    /// <summary>
    /// While hitWait is positive, it shows the last drift in red. At zero drift, it fades the label
    /// over about a second and then blanks it. Above 20, it shows the drift × combo, coloured by
    /// combo count. Counts from 1 to 20 leave the label unchanged.
    /// </summary>
    private void drifting() {
        if (target.hitWait > 0) {
            if (target.LastDriftCount > 0) {
                CurrentDriftScore.color = Color.red;
                CurrentDriftScore.text = "+" + target.LastDriftCount.ToString();
            }
        }
        else if (target.DriftCount == 0) {
            fadeOut -= Time.deltaTime;
            if (fadeOut < 0) {
                CurrentDriftScore.text = " ";
                CurrentDriftScore.color = Color.white;
                fadeOut = 1f;
            }
            else {
                CurrentDriftScore.color = TextFadeInOut(CurrentDriftScore.color, fadeOut);
            }
        }
        else if (target.DriftCount > 20) {
            fadeOut = 1f;
            CurrentDriftScore.color = TextFadeInOut(CurrentDriftScore.color, fadeOut);
            CurrentDriftScore.color = Color.white;
            CurrentDriftScore.text = "+" + target.DriftCount.ToString() + " x " + target.ComboCount;
            if (target.ComboCount == 2) {
                CurrentDriftScore.color = Color.green;
            }
            else if (target.ComboCount == 3) {
                CurrentDriftScore.color = Color.blue;
            }
            else if (target.ComboCount == 4) {
                CurrentDriftScore.color = Color.white;
            }
            else if (target.ComboCount == 5) {
                CurrentDriftScore.color = Color.magenta;
            }
            LastDrift = target.DriftCount;
        }
    }

    /// <summary>
    /// While fadeTime &lt; 1, alpha moves toward 0 by a deltaTime fraction on each call. For
    /// example, 1.0 with deltaTime 0.02 gives 0.98. At fadeTime 1 or more, it stays fully opaque.
    /// </summary>
    private Color TextFadeInOut(Color color, float fadeTime) {
        Color changeColor = color;
        if (fadeTime < 1) {
            changeColor.a = Mathf.Lerp(changeColor.a, 0, Time.deltaTime);
        }
        else {
            changeColor.a = 1;
        }
        return changeColor;
    }
}
