/*
 * Checks the first screens, the enjoy prompt that comes when the rate-us count is 3 at a finish,
 * and that a tap on a missing object is reported.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void MenusSceneStartsAndPlayOpensTheModes()
	{
		Assert.Equal(GameManager.GameState.MAINMENU, State);
		Tap("Menus Play");
		Assert.Equal(GameManager.GameState.MODESELECTIONMENU, State);
		Assert.True(Shown("ModeSelection"));
		Assert.False(Shown("MainMenu"));
	}

	[Fact]
	public void EveryThirdCompletedLevelAsksWhetherThePlayerEnjoysTheGame()
	{
		PlayLevel(1);
		Tap("Hud OnParkingComplete", "wait 1");
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, State);
		Assert.Equal(2, UserPrefs.currentLevelForRateUs);

		Tap("LEVELCOMPLETE bttnRetry", "wait 1", "Hud OnClickOKTutorial");
		// The count is set to 3 directly instead of finishing two more levels.
		UserPrefs.currentLevelForRateUs = 3;
		Tap("Hud OnParkingComplete", "wait 1");
		Assert.Equal(GameManager.GameState.LEVELENJOY, State);
		Assert.True(Shown("LEVELENJOY"));
	}

	[Fact]
	public void ATapOnAMissingObjectOrMethodIsReported()
	{
		Tap("Nowhere Play", "Menus Nothing", "wait x");
		Assert.Contains("No active object named Nowhere", Printed());
	}
}
