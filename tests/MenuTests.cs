/*
 * Starts at the fresh main menu and taps through launch, the main-menu buttons, the locked modes,
 * level selection and settings. After each step it checks state, UserPrefs, sprite names and
 * printed [url], [store] and [analytics] lines.
 */
using UnityEngine;
using Xunit;
using State_ = GameManager.GameState;

/// <summary>Launch, main menu and modes, level selection, settings.</summary>
public class MenuTests : GameTest
{
	[Fact]
	public void LaunchLogsTheSplashOnceShowsCoinsTurnsTheStandAndHidesTheBannerForAdFreePlayers()
	{
		// The splash event is logged on a first launch only. Coins and the ad-free flag are
		// written with UserPrefs.Save before Restart so that the second launch reads them.
		Assert.Contains("[analytics] design GameLaunch:Splash", Printed());
		Assert.True(Shown("AdMessage"));
		UserPrefs.totalCoins = 1234;
		UserPrefs.isIgnoreAds = true;
		UserPrefs.Save();

		Restart();
		Assert.DoesNotContain("GameLaunch:Splash", Printed());
		Assert.Equal("1234", Text("Coins"));
		Assert.False(Shown("AdMessage"));
		// The car stand turns 10 degrees in one second, checked to one decimal place.
		float turned = GameObject.Find("CarStand").transform.eulerAngles.y;
		Tap("wait 1");
		Assert.Equal(turned + 10, GameObject.Find("CarStand").transform.eulerAngles.y, 1);
	}

	[Fact]
	public void MainMenuOpensAddressesSlidesTheSharePanelOnceAndStartsNormalMode()
	{
		// Two taps on the share button, a second apart, leave the panel at y -0.8 with the pressed
		// sprite.
		Tap("Menus ShowSharePanel", "wait 1", "Menus ShowSharePanel", "wait 1");
		Assert.Equal(-0.8f, GameObject.Find("SocialPanel").transform.position.y, 3);
		Assert.Equal("share-p", Find<UISprite>("SocialBtn").spriteName);

		Tap("Menus MoreGames", "Menus Fb", "Menus Tweet");
		string printed = Printed();
		Assert.Contains("[url] market://search?q=brilaro", printed);
		Assert.Contains("[url] http://www.facebook.com/", printed);
		Assert.Contains("[url] http://www.twitter.com/Brilaro", printed);
		// The Amazon flag is cleared again right after the tap, so it is not left set for the
		// checks that follow.
		UserPrefs.isAmazonBuild = true;
		Tap("Menus MoreGames");
		UserPrefs.isAmazonBuild = false;
		Assert.Contains("[url] amzn://apps/android?s=com.brilaro", Printed());

		// With everything unlocked, unlock-all and restore are ignored and nothing reaches the
		// store. Without it, restore reports 0 restored and unlock-all opens its screen.
		UserPrefs.isAllUnlocked = true;
		Tap("Menus onClickUnlockAll", "Menus onClickRestore");
		Assert.Equal(State_.MAINMENU, State);
		Assert.DoesNotContain("[store]", Printed());
		UserPrefs.isAllUnlocked = false;
		Tap("Menus onClickRestore", "Menus onClickUnlockAll");
		Assert.Contains("[store] restored 0", Printed());
		Assert.Equal(State_.UNLOCKALL, State);

		Child("Menus", "ModeUnlockPopup").SetActive(true);
		Tap("Menus onClickCross");
		Assert.False(Shown("ModeUnlockPopup"));

		// Starting from FUN shows that the normal-mode button sets NORMAL itself.
		Constants.GameMode = Constants.GAME_MODE.FUN;
		Tap("Menus Play", "Menus NormalModeClicked");
		Assert.Equal(State_.LEVELSELECTIONMENU, State);
		Assert.Equal(Constants.GAME_MODE.NORMAL, Constants.GameMode);
		Assert.True(Shown("LevelSelection"));
	}

	[Theory]
	[InlineData("FreeModeClicked", Constants.GAME_MODE.FREE, 1)]
	[InlineData("KidsModeClicked", Constants.GAME_MODE.KIDS, 1)]
	[InlineData("FunModeClicked", Constants.GAME_MODE.FUN, 2)]
	[InlineData("InvincibleModeClicked", Constants.GAME_MODE.INVINCIBLE, 3)]
	public void ALockedModeAsksForAVideoThatUnlocksItsIndex(string button, Constants.GAME_MODE mode, int index)
	{
		// A locked mode opens the video screen holding that mode. A finished video sets the mode's
		// unlock flag and returns to mode selection, where a second tap goes on to level selection
		// in that mode. Free and Kids share flag 1, so both of them show the Free button.
		Tap("Menus Play", "Menus " + button);
		Assert.Equal(State_.UNLOCKMODES, State);
		Assert.Equal(mode, UnlockModesEventListner.mode);

		Tap("GameManager UpdateUnityAdStatus FINISHED");
		Assert.True(UserPrefs.modesUnlockArray[index]);
		Assert.Equal(index == 1, Shown("Free"));
		Assert.Equal(State_.MODESELECTIONMENU, State);
		Tap("Menus " + button);
		Assert.Equal(State_.LEVELSELECTIONMENU, State);
		Assert.Equal(mode, Constants.GameMode);
	}

	[Fact]
	public void LevelSelectionShowsTheReachedPanelLocksBestStarsAndTheSelectedLevel()
	{
		// Eight levels are open: level 7 has three stars, level 8 has one star and is the selected
		// current level, level 9 is locked, and the second panel is shown.
		UserPrefs.unlockLevelsArrays[0] = 8;
		UserPrefs.starsAgainstLevel[0, 6] = 3;
		UserPrefs.starsAgainstLevel[0, 7] = 1;
		UserPrefs.currentLevel = 8;
		Tap("Menus Play", "Menus NormalModeClicked");
		Assert.True(Shown("Panel2"));
		Assert.False(Shown("Panel1"));
		Assert.False(Child("7", "Lock").activeSelf);
		Assert.True(Child("7", "Star3").activeSelf);
		Assert.False(Child("7", "Selected").activeSelf);
		Assert.True(Child("8", "Star1").activeSelf);
		Assert.False(Child("8", "Star2").activeSelf);
		Assert.True(Child("8", "Selected").activeSelf);
		Assert.True(Child("9", "Lock").activeSelf);

		// Panels wrap around: two lefts from panel 2 give panel 4, and one right from there gives
		// panel 1, slid fully into place after two seconds.
		Tap("LevelSelection LeftPanel", "LevelSelection LeftPanel");
		Assert.True(Shown("Panel4"));
		Tap("LevelSelection RightPanel", "wait 2");
		Assert.True(Shown("Panel1"));
		Assert.Equal(0, GameObject.Find("Panel1").transform.localPosition.x, 3);

		// The coin label picks up a changed total within 0.1 s.
		UserPrefs.totalCoins = 77;
		Tap("wait 0.1");
		Assert.Equal("77", Text("Coins"));
		Tap("LevelSelection Shop");
		Assert.Equal(State_.STORE, State);
		Tap("STORE BackBtn", "LevelSelection UnlockAllLevels");
		Assert.Equal(State_.UNLOCKALLLEVELS, State);
		Tap("LevelSelection Back");
		Assert.Equal(State_.MODESELECTIONMENU, State);
		Assert.True(Shown("ModeSelection"));
	}

	[Theory]
	[InlineData(6, 0)]
	[InlineData(7, 1)]
	[InlineData(24, 3)]
	public void TheLevelReachedPicksThePanel(int unlocked, int panel)
	{
		// The cases fit six levels to a panel: 6 open shows the first panel, 7 the second and 24
		// the fourth; with all 24 open, the unlock-all button is hidden.
		UserPrefs.unlockLevelsArrays[0] = unlocked;
		Tap("Menus Play", "Menus NormalModeClicked");
		for (int p = 0; p < 4; p++)
			Assert.Equal(p == panel, Shown("Panel" + (p + 1)));
		Assert.Equal(unlocked != 24, Shown("UnlockAllBtn"));
	}

	[Theory]
	[InlineData(2, State_.LOADING)]
	[InlineData(3, State_.LOCKEDLEVELUNLOCK)]
	[InlineData(5, State_.LEVELNOTUNLOCKED)]
	public void ALevelTapLoadsAnUnlockedLevelAndOffersOnlyTheNextLockedOne(int level, State_ expected)
	{
		// With two levels open, level 2 loads and becomes current, level 3 (the next locked one)
		// offers an unlock, and level 5 is refused; currentLevel stays 1 when nothing loads.
		UserPrefs.unlockLevelsArrays[0] = 2;
		Tap("Menus Play", "Menus NormalModeClicked", level + " OnClick");
		Assert.Equal(expected, State);
		Assert.Equal(expected == State_.LOADING ? level : 1, UserPrefs.currentLevel);
	}

	[Fact]
	public void SettingsChooseTheControlsAndToggleSoundSavedAtOnce()
	{
		// Each control choice presses its own sprite and releases the one chosen before it; tilt
		// sets accelerometerFactor to 1.
		Tap("Menus ShowSettings");
		Assert.Equal("steering-p", Find<UISprite>("SteerControl").spriteName);
		Tap("LEVELSETTINGS ChangeControlToTouch");
		Assert.Equal("touch-p", Find<UISprite>("TouchControl").spriteName);
		Assert.Equal("steering", Find<UISprite>("SteerControl").spriteName);
		Tap("LEVELSETTINGS ChangeControlToTilt");
		Assert.Equal("tilt-p", Find<UISprite>("TiltControl").spriteName);
		Assert.Equal("touch", Find<UISprite>("TouchControl").spriteName);
		Assert.Equal(1, UserPrefs.accelerometerFactor);

		AudioSource music = Find<AudioSource>("SoundManager");
		// ToggleSound writes isSound to PlayerPrefs at once and stops or restarts the music; the
		// control factor is read back from PlayerPrefs as well.
		Tap("LEVELSETTINGS ToggleSound");
		Assert.Equal("of", Find<UISprite>("SoundBtn").spriteName);
		Assert.False(music.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("isSound", 1));
		Tap("LEVELSETTINGS ToggleSound");
		Assert.Equal("on", Find<UISprite>("SoundBtn").spriteName);
		Assert.True(music.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("accelerometerFactor"));

		// SettingsMenuEnabled stays set through a visit to the store and is cleared when the menu
		// is hidden.
		Tap("LEVELSETTINGS ShowShopMenu");
		Assert.Equal(State_.STORE, State);
		Tap("STORE BackBtn");
		Assert.True(UserPrefs.SettingsMenuEnabled);
		Tap("LEVELSETTINGS HideMenu");
		Assert.Equal(State_.MAINMENU, State);
		Assert.False(Shown("LEVELSETTINGS"));
		Assert.False(UserPrefs.SettingsMenuEnabled);
	}
}
