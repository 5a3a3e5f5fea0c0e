/*
 * Drives levels through Tap command lines: loading, the tutorial and clock, the HUD controls, the
 * finish screens and the unlock pop-ups. After each step it checks GameManager's state, UserPrefs
 * fields, label texts and printed sound or analytics lines. Several tests first set UserPrefs or
 * HUD fields directly, to start from a given progress or to jump the clock. Wait steps come before
 * checks that need seconds of play, such as a finished scene load or a cancelled indicator.
 */
using EVP;
using UnityEngine;
using Xunit;
using State_ = GameManager.GameState;

/// <summary>Loading, the driving HUD, level complete, the enjoy prompt, unlock pop-ups.</summary>
public class LevelTests : GameTest
{
	static WheelControllerGenericNew.CarStatus Car { get { return WheelControllerGenericNew.curStatus; } }

	[Theory]
	[InlineData(1, "LevelsDemoDay")]
	[InlineData(2, "Levels_Industrial")]
	[InlineData(3, "LevelsDemoNight")]
	[InlineData(4, "Levels_Hill")]
	public void LoadingMutesAudioLoadsTheEpisodesSceneAndRestoresAudio(int episode, string scene)
	{
		// Level 1 of the chosen episode must be open, so that the "1 OnClick" tap loads it rather
		// than offering an unlock.
		UserPrefs.currentEpisode = episode;
		UserPrefs.unlockLevelsArrays[episode - 1] = 1;
		Tap("Menus Play", "Menus NormalModeClicked", "1 OnClick");
		// Right after the tap the game is still loading with audio muted; one second later the
		// episode's own scene is in and sound is back on.
		Assert.Equal(State_.LOADING, State);
		Assert.True(UserPrefs.isAudioDisabled && UserPrefs.isloading);
		Assert.False(UserPrefs.isSound);
		Tap("wait 1");
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(State_.GAMEPLAY, State);
		Assert.True(UserPrefs.isSound && !UserPrefs.isAudioDisabled && !UserPrefs.isloading);
		Assert.True(Find<AudioSource>("SoundManager").isPlaying);
		Assert.False(Shown("LOADING"));
	}

	[Fact]
	public void TouchToStartEntersGameplayAtOnce()
	{
		// A touch on the loading screen skips the wait: gameplay and sound start before any time
		// passes, and the loading screen is gone a second later.
		Tap("Menus Play", "Menus NormalModeClicked", "1 OnClick", "LOADING OnTouchToStartPress");
		Assert.Equal(State_.GAMEPLAY, State);
		Assert.True(UserPrefs.isSound && UserPrefs.isMusic && !UserPrefs.isAudioDisabled);
		Assert.True(Find<AudioSource>("SoundManager").isPlaying);
		Tap("wait 1");
		Assert.False(Shown("LOADING"));
		Assert.True(Shown("Hud"));
	}

	[Fact]
	public void TheClockWaitsForTheTutorialThenRunsAndStarsDropWithTime()
	{
		// The clock holds at one minute through the three tutorial steps, and only reads 0 : 59
		// once the last Next has closed the tutorial.
		HUDMenuEventListner hud = EnterLevel(1);
		Assert.Equal("1 : 00", Text("Timer"));
		Tap("Hud OnClickNextTutorial");
		Assert.True(Shown("TutorialStep2") && !Shown("TutorialStep1"));
		Tap("Hud OnClickNextTutorial");
		Assert.True(Shown("TutorialClose") && !Shown("TutorialNext"));
		Tap("Hud OnClickNextTutorial");
		Assert.False(Shown("Tutorial"));
		Assert.True(UserPrefs.isTutorialShown);
		Assert.Equal("0 : 59", Text("Timer"));

		// Setting the HUD clock directly jumps to a moment: 29 seconds left should mean two stars
		// and a bonus of 100, and 17 seconds one star and 50.
		hud.time = 29;
		Tap("wait 0.1");
		Assert.True(Shown("Star2") && !Shown("Star3"));
		Assert.Equal(2, UserPrefs.starsForCurrentLevel);
		Assert.Equal(100, UserPrefs.timeBonus);
		hud.time = 17;
		Tap("wait 0.1");
		Assert.True(Shown("Star1") && !Shown("Star2"));
		Assert.Equal(50, UserPrefs.timeBonus);

		// With 0.05 s left, the first wait runs the clock out and the second checks that the fail
		// sound plays once and not on every frame while out of time; Printed() is emptied first so
		// that only sounds from here are counted.
		hud.time = 0.05f;
		Printed();
		Tap("wait 1", "wait 1");
		Assert.Equal(State_.LEVELOUTOFTIME, State);
		Assert.Equal("0 : 00", Text("Timer"));
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Printed(), "plays LevelFail"));
	}

	[Theory]
	[InlineData(125.5f, "2 : 05")]
	[InlineData(59.9f, "0 : 59")]
	public void TheTimerShowsMinutesAndWholeSeconds(float time, string shown)
	{
		// The timer shows minutes and whole seconds with the fraction dropped: 125.5 s is 2 min
		// 5.5 s, shown as "2 : 05", and 59.9 s shows as "0 : 59".
		EnterLevel(1).time = time;
		Tap("wait 0.1");
		Assert.Equal(shown, Text("Timer"));
	}

	[Fact]
	public void ButtonsDriveBrakeAndReverseTheCarAndAnEngineOffHoldsTheBrake()
	{
		PlayLevel(1);
		// Two seconds of throttle should pass 20 and reach second gear; two seconds of brake bring
		// the car to 0, and the back button then drives it in reverse.
		Tap("Hud onPressAccelerateForward true", "wait 2");
		Assert.True(int.Parse(Text("Speed")) > 20);
		Assert.Equal("2", Text("Gear"));
		Tap("Hud onReleaseAccelerateForward", "Hud onPressBrake true", "wait 2", "Hud onReleaseBrake");
		Assert.Equal("0", Text("Speed"));
		Tap("Hud onPressAccelerateBack true", "wait 1", "Hud onReleaseAccelerateBack");
		Assert.Equal("R", Text("Gear"));
		Assert.True(int.Parse(Text("Speed")) > 0);

		// With the engine off the throttle does nothing: the brake input is held at 1 and the
		// speed stays 0. Switching the engine on again plays the start sound once and leaves the
		// brake flag clear.
		Tap("Hud onClickEngine", "Hud onPressAccelerateForward true", "wait 1");
		Assert.True(Shown("EngineOff"));
		Assert.Equal(1, Find<VehicleController>("Player").brakeInput);
		Assert.Equal("0", Text("Speed"));
		Printed();
		Tap("Hud onClickEngine");
		Assert.Contains("plays VehicleStart once", Printed());
		Assert.False(HUDMenuEventListner.isBrakePressed);
	}

	[Fact]
	public void SteeringFollowsTheWheelTheButtonsOrTheTilt()
	{
		PlayLevel(1);
		VehicleController car = Find<VehicleController>("Player");
		// Dragging the wheel 90 along x gives half steer; once the wheel is released, the steer is
		// back at 0 within a second.
		Tap("SteeringWheel OnDrag 90,0");
		Assert.Equal(0.5f, car.steerInput, 2);
		Tap("SteeringWheel OnPress false", "wait 1");
		Assert.Equal(0, car.steerInput);

		// With accelerometerFactor 2, the value the touch control sets in the save test, the right
		// button starts the steer at 0.125 and ramps it to full over two seconds; releasing the
		// button drops it to 0.
		UserPrefs.accelerometerFactor = 2;
		Tap("Hud onPressTurnRight true");
		Assert.Equal(0.125f, car.steerInput, 3);
		Assert.Equal(1, Car.turn);
		Tap("wait 2");
		Assert.Equal(1, car.steerInput, 3);
		Tap("Hud onReleaseTurnRight");
		Assert.Equal(0, car.steerInput);

		// With factor 1, the value tilt control sets, a tilt of -0.3 steers -0.45 (one and a half
		// times the tilt) and marks a left turn; a tilt of 0.15 gives no steer.
		UserPrefs.accelerometerFactor = 1;
		Tap("tilt -0.3");
		Assert.Equal(-0.45f, car.steerInput, 3);
		Assert.Equal(-1, Car.turn);
		Tap("tilt 0.15");
		Assert.Equal(0, car.steerInput);
	}

	[Fact]
	public void SwitchesLightsIndicatorsViewsPauseRespawnAndVehicleChange()
	{
		HUDMenuEventListner hud = PlayLevel(1);
		// The lights step through off, low and high and back to off, so one press shows low and
		// three presses return to off.
		Tap("Hud onClickLights");
		Assert.True(Shown("LightsLow") && !Shown("LightsOff"));
		Tap("Hud onClickLights", "Hud onClickLights");
		Assert.True(Shown("LightsOff") && !Shown("LightsHigh"));

		// Turning on the right indicator switches the left one off. The right one then cancels
		// itself within three seconds, leaving indi at 0 and lastIndi at 1.
		Tap("Hud onClickLeftIndi");
		Assert.True(Shown("LeftIndiOn"));
		Tap("Hud onClickRightIndi");
		Assert.True(Shown("RightIndiOn") && Shown("LeftIndiOff") && !Shown("LeftIndiOn"));
		Assert.Equal(1, Car.indi);
		Tap("wait 3");
		Assert.False(HUDMenuEventListner.rightindi);
		Assert.Equal(0, Car.indi);
		Assert.Equal(1, Car.lastIndi);

		// Two seconds after the hazard button, isHazard is set while HazardOn is not shown; a
		// second press clears isHazard and shows HazardOff.
		Tap("Hud onClickHazard", "wait 2");
		Assert.True(Car.isHazard && !Shown("HazardOn"));
		Tap("Hud onClickHazard", "wait 2");
		Assert.True(!Car.isHazard && Shown("HazardOff"));

		Tap("Hud onClickWiper", "Hud ToggleSportsMode", "Hud onClickSeatBelt");
		Assert.True(Shown("WiperOn") && Shown("SportsModeOn") && Shown("BeltOn") && Shown("SeatBeltOn"));
		Assert.True(Car.isWiper && Car.sportsMode && Car.seatbelt);
		Printed();
		Tap("Hud onClickHorn");
		Assert.Contains("plays Horn once", Printed());

		// The camera button steps the follow distance: one press gives 3.5 and three presses give
		// 5.
		Tap("Hud onClickCameraButton");
		Assert.Equal(3.5f, hud.GPS.vcc.smoothFollow.distance);
		Tap("Hud onClickCameraButton", "Hud onClickCameraButton");
		Assert.Equal(5f, hud.GPS.vcc.smoothFollow.distance);

		// After a second of driving, respawn puts the player back at z 0; ChangeVehicle then
		// enables Car2's controller and disables the player's.
		Tap("Hud onPressAccelerateForward true", "wait 1", "Hud onReleaseAccelerateForward", "Hud onPressRespawn");
		Assert.Equal(0, GameObject.Find("Player").transform.position.z);
		Tap("Hud ChangeVehicle");
		Assert.True(Find<VehicleController>("Car2").enabled);
		Assert.False(Find<VehicleController>("Player").enabled);

		// Pause holds the HUD clock through a wait, and ClosTut is expected to resume play with
		// timeScale 1.
		Tap("Hud onClickPauseButton");
		float time = hud.time;
		Tap("wait 1");
		Assert.Equal(State_.PAUSED, State);
		Assert.Equal(time, hud.time);
		Tap("Hud ClosTut");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HintsPointAtTheSeatbeltTheIndicatorAndTheSignal()
	{
		// With two levels open, the seatbelt hint's scale tween runs first. Buckling up moves the
		// hint to the right indicator, and using that indicator stops its tween.
		UserPrefs.unlockLevelsArrays[0] = 2;
		PlayLevel(1);
		Assert.True(Find<TweenScale>("SeatBeltOff").enabled);
		Tap("Hud onClickSeatBelt", "wait 1");
		Assert.True(Find<TweenScale>("RightIndiOff").enabled);
		Tap("Hud onClickRightIndi");
		Assert.False(Child("Hud", "RightIndiOff").GetComponent<TweenScale>().enabled);

		// msg is cleared so the signal hint can only come from the run below, made with four
		// levels open: retry, finish, retry, then two seconds of play.
		HUDMenuEventListner.msg = "";
		UserPrefs.unlockLevelsArrays[0] = 4;
		Tap("LEVELCOMPLETE bttnRetry", "Hud OnParkingComplete", "wait 1", "LEVELCOMPLETE bttnRetry", "wait 2");
		Assert.Equal("Traffic Signal ahead!", HUDMenuEventListner.msg);
	}

	[Fact]
	public void DriftingScoresAndTheFinishShowsItWithTheBestStarsAndTheReward()
	{
		// A stored three-star best must survive a one-star finish at 10 s: Star3 stays shown and
		// the stored stars stay 3, while the reward is 100 + 50 = 150.
		UserPrefs.starsAgainstLevel[0, 0] = 3;
		HUDMenuEventListner hud = PlayLevel(1);
		// A steer of 150 under throttle for three seconds makes a drift; the running label reads
		// "+N x 1", and a second after the wheel is released the sum shows in TotalDrift.
		Tap("SteeringWheel OnDrag 150,0", "Hud onPressAccelerateForward true", "wait 3");
		Assert.Matches(@"^\+\d+ x 1$", Text("CurrentDrift"));
		Tap("SteeringWheel OnPress false", "wait 1");
		int drift = Find<VehicleController>("Player").TotalDrift;
		Assert.True(drift > 20);
		Assert.Equal(drift.ToString(), Text("TotalDrift"));

		hud.time = 10;
		Printed();
		Tap("Hud OnParkingComplete", "wait 1");
		// Finishing unlocks level 2, hides the HUD panel, silences the car audio and logs the
		// completion with score 3.
		Assert.Equal(State_.LEVELCOMPLETE, State);
		Assert.Equal(2, UserPrefs.unlockLevelsArrays[0]);
		Assert.Equal(drift.ToString(), Text("DriftScore"));
		Assert.True(Shown("Star3"));
		Assert.Equal(3, UserPrefs.starsAgainstLevel[0, 0]);
		Assert.Equal("100", Text("LevelCash"));
		Assert.Equal("50", Text("TimeBonus"));
		Assert.Equal("150", Text("TotalCash"));
		Assert.Equal(150, UserPrefs.totalCoins);
		Assert.Equal(0, Find<UIPanel>("Hud").alpha);
		Assert.False(Find<VehicleAudio>("Player").enabled);
		Assert.Contains("[analytics] progression Complete LevelComplete:Episode1:Level1 score 3", Printed());
	}

	[Theory]
	[InlineData(59, 3, "550")]
	[InlineData(29, 2, "300")]
	[InlineData(10, 1, "150")]
	public void TheRewardFollowsTheStars(float time, int stars, string total)
	{
		// Finishing with 59, 29 or 10 seconds left earns three, two or one star, with totals of
		// 550, 300 and 150.
		PlayLevel(1).time = time;
		Tap("Hud OnParkingComplete", "wait 1");
		Assert.Equal(stars, UserPrefs.starsAgainstLevel[0, 0]);
		Assert.Equal(total, Text("TotalCash"));
	}

	[Fact]
	public void ContinueAfterTheSixthLevelGoesToTheNextEpisode()
	{
		// Level 6 is the last of an episode: the complete screen offers only HomeBtn2, and
		// Continue loads episode 2 at level 1.
		UserPrefs.unlockLevelsArrays[0] = 6;
		PlayLevel(6);
		Tap("Hud OnParkingComplete", "wait 1");
		Assert.True(Shown("HomeBtn2") && !Shown("NextBtn") && !Shown("HomeBtn"));
		Tap("LEVELCOMPLETE bttnContinueClicked");
		Assert.Equal(State_.LOADING, State);
		Tap("wait 1");
		Assert.Equal("Levels_Industrial", Application.loadedLevelName);
		Assert.Equal(2, UserPrefs.currentEpisode);
		Assert.Equal(1, UserPrefs.currentLevel);
		Assert.Equal(State_.GAMEPLAY, State);
	}

	[Fact]
	public void RetryReplaysTheLevelTweetOpensTheDialogAndHomeReturnsToTheMenu()
	{
		PlayLevel(1);
		Tap("Hud OnParkingComplete", "wait 1", "LEVELCOMPLETE bttnTweetPressed");
		Assert.Equal(State_.TWEETDAILOG, State);
		// ChangeState LEVELCOMPLETE closes the tweet dialog; Retry then keeps currentLevel at 1
		// and shows the HUD again.
		Tap("GameManager ChangeState LEVELCOMPLETE", "LEVELCOMPLETE bttnRetry", "wait 1");
		Assert.Equal(State_.GAMEPLAY, State);
		Assert.Equal(1, UserPrefs.currentLevel);
		Assert.Equal(1, Find<UIPanel>("Hud").alpha);

		Tap("Hud OnParkingComplete", "wait 1", "LEVELCOMPLETE bttnHomeClicked", "wait 1");
		Assert.Equal("MenusScene", Application.loadedLevelName);
		Assert.Equal(State_.MAINMENU, State);
		// Going home after finishing level 1 leaves currentLevel at 2 and the menu music at full
		// volume.
		Assert.Equal(2, UserPrefs.currentLevel);
		Assert.True(Shown("MainMenu"));
		Assert.Equal(1, Find<AudioSource>("SoundManager").volume);
	}

	[Fact]
	public void TheEnjoyPromptLeadsToRatingOrIsNeverAskedAgain()
	{
		// A rate-us count of 3 makes the next finish ask first, with the HUD hidden, and Yes opens
		// the rating screen.
		UserPrefs.currentLevelForRateUs = 3;
		PlayLevel(1);
		Tap("Hud OnParkingComplete", "wait 1");
		Assert.Equal(State_.LEVELENJOY, State);
		Assert.Equal(0, Find<UIPanel>("Hud").alpha);
		Tap("LEVELENJOY onClickYes");
		Assert.Equal(State_.RATEUS, State);

		Tap("GameManager ChangeState LEVELCOMPLETE", "LEVELCOMPLETE bttnRetry", "wait 1", "Hud OnParkingComplete", "wait 1");
		Assert.Equal(State_.LEVELENJOY, State);
		// No marks RateUsNeverClicked and goes on to the complete screen; after that, a finish
		// goes straight there even though the prompt would otherwise come.
		Tap("LEVELENJOY onClickNo");
		Assert.Equal(State_.LEVELCOMPLETE, State);
		Assert.True(UserPrefs.RateUsNeverClicked);
		Tap("LEVELCOMPLETE bttnRetry", "wait 1", "Hud OnParkingComplete", "wait 1");
		Assert.Equal(State_.LEVELCOMPLETE, State);
	}

	[Fact]
	public void TheNewEpisodePopUpNamesItAndUnlocksTheNextOneInTheCarousel()
	{
		// With three episodes open and the Africa font episode, the pop-up shows the second
		// new-episode text. OK opens level 1 of the third episode and hides that episode's
		// carousel lock, while episode 2's lock stays shown.
		UserPrefs.unlockedEpisodeNumber = 3;
		UserPrefs.currentFontEpisode = (int)GAManager.EpisodeName.Africa;
		Tap("GameManager ChangeState NEWEPISODEUNLOCKED");
		Assert.Equal(EngLang.STR_LevelObtainNewEpisode2LabelText, Text("EpisodeName"));
		Assert.True(Shown("Episode3Lock"));
		Tap("NEWEPISODEUNLOCKED LevelUnlockedOk");
		Assert.Equal(1, UserPrefs.unlockLevelsArrays[2]);
		Assert.False(Shown("Episode3Lock"));
		Assert.True(Shown("Episode2Lock"));
	}

	[Fact]
	public void TheNewVehiclePopUpClosesBackToThePreviousState()
	{
		// Closing the vehicle pop-up returns to the mode selection it was opened over.
		Tap("Menus Play", "GameManager ChangeState NEWVEHICLEUNLOCKED", "NEWVEHICLEUNLOCKED OnClickCross");
		Assert.Equal(State_.MODESELECTIONMENU, State);
		Assert.False(Shown("NEWVEHICLEUNLOCKED"));
	}
}
