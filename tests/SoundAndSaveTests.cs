/*
 * Plays each sound state and checks the printed clip lines and the music source. It then builds up
 * progress through play and settings and checks it after a restart, along with the defaults a new
 * player gets.
 */
using UnityEngine;
using Xunit;
using Sound = GameManager.SoundState;
using State_ = GameManager.GameState;

/// <summary>Sounds, and progress kept through a restart.</summary>
public class SoundAndSaveTests : GameTest
{
	/// <summary>
	/// Each sound state paired with the clip name it is expected to print.
	/// </summary>
	static readonly (Sound, string)[] clips =
	{
		(Sound.BUTTONCLICKSOUND, "ButtonClick"), (Sound.VEHICLESTARTSOUND, "VehicleStart"), (Sound.IAPSUCCESSSOUND, "IAPSuccess"),
		(Sound.LEVELSUCCESSSOUND, "LevelSuccess"), (Sound.LEVELFAILSOUND, "LevelFail"), (Sound.APPLAUSESOUND, "Applause"),
	};

	[Fact]
	public void EachSoundPlaysItsClipWhileSoundIsOnAndMuteStopsTheMusic()
	{
		Printed();
		foreach ((Sound sound, string clip) in clips)
		{
			Game.ChangeState(sound);
			Assert.Contains("Effects plays " + clip, Printed());
		}
		// With sound off none of the states prints anything, while unmute and mute still start and
		// stop the music.
		UserPrefs.isSound = false;
		foreach ((Sound sound, string clip) in clips)
			Game.ChangeState(sound);
		Assert.DoesNotContain("plays", Printed());

		AudioSource music = Find<AudioSource>("SoundManager");
		Game.ChangeState(Sound.UNMUTESOUND);
		Assert.True(music.isPlaying);
		Game.ChangeState(Sound.MUTESOUND);
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void ALevelHalvesTheMusicAndLeavingItsCompleteScreenStopsTheApplause()
	{
		AudioSource music = Find<AudioSource>("SoundManager");
		AudioSource effects = Find<AudioSource>("Effects");
		PlayLevel(1);
		// The music drops to half volume in a level and is still at half after Continue; the
		// applause that the finish starts stops on Continue.
		Assert.Equal(0.5f, music.volume);
		Tap("Hud OnParkingComplete", "wait 1");
		Assert.True(effects.isPlaying);
		Tap("LEVELCOMPLETE bttnContinueClicked");
		Assert.False(effects.isPlaying);
		Tap("wait 1");
		Assert.Equal(0.5f, music.volume);
	}

	[Fact]
	public void ProgressSurvivesARestart()
	{
		// Free mode is unlocked by a finished video before play. With a rate-us count of 3 the
		// finish asks first, and No is the answer given.
		Tap("Menus Play", "Menus FreeModeClicked", "GameManager UpdateUnityAdStatus FINISHED", "Menus FreeModeClicked");
		UserPrefs.currentLevelForRateUs = 3;
		PlayLevel(1);
		Tap("Hud OnParkingComplete", "wait 1", "LEVELENJOY onClickNo", "LEVELCOMPLETE bttnHomeClicked", "wait 1");
		Tap("Menus ShowSettings", "LEVELSETTINGS ChangeControlToTouch", "LEVELSETTINGS ToggleSound");
		Tap("GameManager ChangeState NEWEPISODEUNLOCKED", "NEWEPISODEUNLOCKED LevelUnlockedOk");
		// The -1 is set without UserPrefs.Save, so after the restart the stored 550 from the
		// three-star finish is expected back.
		UserPrefs.totalCoins = -1;

		Restart();
		Assert.Equal(550, UserPrefs.totalCoins);
		Assert.Equal("550", Text("Coins"));
		Assert.Equal(new[] { 2, 1, 0, 0 }, UserPrefs.unlockLevelsArrays);
		Assert.Equal(3, UserPrefs.starsAgainstLevel[0, 0]);
		Assert.Equal(2, UserPrefs.currentLevel);
		Assert.True(UserPrefs.modesUnlockArray[1]);
		// 2 is the factor that the touch control set.
		Assert.Equal(2, UserPrefs.accelerometerFactor);
		Assert.False(UserPrefs.isSound);
		Assert.True(UserPrefs.isTutorialShown && UserPrefs.RateUsNeverClicked);
		Assert.False(Shown("Episode2Lock"));
		Tap("Menus Play");
		Assert.True(Shown("Free") && !Shown("FreeLock"));
	}

	[Fact]
	public void ANewPlayerStartsWithTheFirstLevelAndSoundOn()
	{
		Assert.Equal(new[] { 1, 0, 0, 0 }, UserPrefs.unlockLevelsArrays);
		Assert.Equal(new[] { true, false, false, false }, UserPrefs.modesUnlockArray);
		Assert.Equal(0, UserPrefs.totalCoins);
		Assert.True(UserPrefs.isSound && UserPrefs.isMusic);
		Assert.Equal(1, UserPrefs.currentLevelForRateUs);
		Assert.Equal("", UserPrefs.adLastTime);
		Assert.Equal(State_.MAINMENU, State);
	}
}
