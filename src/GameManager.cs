/*
 * Runs the game's flow by tracking a current and a previous game state plus a current sound state,
 * and passing each state change to the submenu switcher, the ad display and sound playback.
 * ChangeState(GameState) moves the current state into the previous one first, so the later checks
 * compare against the state just left. It also adds and removes saved coins and turns store
 * purchase results into popups. When a rewarded video finishes, it grants a reward chosen by the
 * current state and then returns to the previous state.
 */
using System;
using UnityEngine;

public class GameManager : SingeltonBase<GameManager>
{
	/// <summary>
	/// Written only by SetGameState and SetPreviousGameState; UpdateUnityAdStatus returns to this
	/// state after an ad.
	/// </summary>
	GameState previousGameState;
	GameState currentGameState;
	SoundState currentSoundState;
	/// <summary>
	/// Stays true until the first ChangeState(GameState) call, so UserPrefs.Load runs once per
	/// session.
	/// </summary>
	bool gameLaunch = true;

	public enum GameState
	{
		INTRO,
		MAINMENU,
		EPISODEMENU,
		MODESELECTIONMENU,
		VEHICLESELECTIONMENU,
		CRASHED,
		TIMEOVER,
		PAUSED,
		GAMEPLAY,
		RATEUS,
		LEVELENJOY,
		OUTOFCOINS,
		STORE,
		LEVELCOMPLETE,
		LEVELSKIP,
		LEVELSETTINGS,
		LEVELSHOP,
		LEVELEXIT,
		EPISODEUNLOCK,
		LOADING,
		REWARDMENU,
		UNLOCKMODES,
		UNLOCKALL,
		UNLOCKALLLEVELS,
		LOCKEDLEVELUNLOCK,
		OUTOFCOINSENGINEUPGRADE,
		OUTOFCOINSSTEERINGUPGRADE,
		OUTOFCOINSBRAKESUPGRADE,
		OUTOFCOINSTYRESUPGRADE,
		OUTOFCOINSWHEELUPGRADE,
		OUTOFCOINSHANDLINGUPGRADE,
		CONFIRMENGINEUPGRADE,
		CONFIRMSTEERINGUPGRADE,
		CONFIRMBRAKESUPGRADE,
		CONFIRMTYRESUPGRADE,
		CONFIRMCOLORUPGRADE,
		CONFIRMWHEELUPGRADE,
		CONFIRMHANDLINGUPGRADE,
		VEHICLEUNLOCK,
		DISABLEHUD,
		LEVELCONTINUE,
		GAMEPLAYEXIT,
		TWEETDAILOG,
		SHOWAD,
		NEWEPISODEUNLOCKED,
		LEVELSELECTIONMENU,
		LEVELSELECTION_SCROLLABLE,
		NOREWARD,
		REWARDEDVIDEO,
		NOVIDEO,
		NEWVEHICLEUNLOCKED,
		MODEUNLOCKED,
		EPISODELOCKED,
		FREECOINS,
		LEVELNOTUNLOCKED,
		REVIVE,
		LEVELOUTOFTIME
	}

	public enum SoundState
	{
		BUTTONCLICKSOUND,
		LEVELFAILSOUND,
		LEVELSUCCESSSOUND,
		POPUPSOUND,
		VEHICLECRASHSOUND,
		VEHICLESTARTSOUND,
		MUTESOUND,
		UNMUTESOUND,
		IAPSUCCESSSOUND,
		APPLAUSESOUND,
		WATERSPLASHSOUND,
		IAPORUPGRADESUCCESSSOUND,
		COINSADD,
		COINSDEDUCT,
		KILL,
		SHOUTSOUND,
		EXPLODE,
		POLICESIREN,
		THIEFFALL,
		THIEFCRYING,
		PICKaTHING,
		NONE
	}

	public delegate void StateHandler(GameState state);

	// Use this for initialization
	void Start ()
	{
		// Only the very first app launch logs this event; clearing the flag stops later launches
		// from logging it again.
		if (UserPrefs.isAppFirstLaunch)
		{
			GAManager.Instance.LogDesignEvent("GameLaunch:Splash");
			UserPrefs.isAppFirstLaunch = false;
		}
	}

	public void ChangeState(GameState state)
	{

		if (state == GameState.GAMEPLAYEXIT)
		{
			// The method keeps running after the scene load, so the exit state is still recorded
			// and passed to SwitchMenu.
			Application.LoadLevel("MenusScene");
		}

		// This must come before the checks below, because they read previousGameState as the state
		// just left.
		SetGameState(state);

		AdsManager.Instance.DisplayAd();

		if (gameLaunch == true)
		{
			gameLaunch = false;
			UserPrefs.Load();
		}


		// With the counter at 0, 3, 6 and so on, a completed level is shown as LEVELENJOY instead,
		// unless the player has rated or declined. The RATEUS check stops the prompt from
		// repeating right after leaving the rate-us screen.
		if (UserPrefs.currentLevelForRateUs % 3 == 0 && state == GameState.LEVELCOMPLETE && previousGameState != GameState.RATEUS)
		{
			if (!UserPrefs.isRatesUS && !UserPrefs.RateUsNeverClicked)
			{
				SetGameState(GameState.LEVELENJOY);
				// Reassigning state makes SwitchMenu show LEVELENJOY and makes the counter check
				// below fail. The second SetGameState also leaves LEVELCOMPLETE as the previous
				// state.
				state = GameState.LEVELENJOY;
			}
		}

		// Only completions reached straight from gameplay advance the rate-us counter.
		if (state == GameState.LEVELCOMPLETE && GetPreviousGameState() == GameState.GAMEPLAY)
		{
			UserPrefs.currentLevelForRateUs++;
		}

		SubMenusManager.Instance.SwitchMenu(state);
	}

	public void ChangeState(SoundState soundState)
	{
		SetSoundState(soundState);
		SoundManager.Instance.PlaySound();
	}

	public void ChangeState(SoundState soundState, GameState gameState)
	{
		// The sound plays before the game state changes.
		ChangeState(soundState);
		ChangeState(gameState);
	}

	public GameState GetCurrentGameState()
	{
		return currentGameState;
	}

	public GameState GetPreviousGameState()
	{
		// Every read of the previous state is also logged as an error.
		DebugNew.LogError(previousGameState);
		return previousGameState;
	}

	/// <summary>
	/// Unlike SetGameState, this setter and the next one set a single field without shifting
	/// current into previous.
	/// </summary>
	public void SetPreviousGameState(GameState state)
	{
		previousGameState = state;
	}

	public void SetCurrentGameState(GameState state)
	{
		currentGameState = state;
	}

	public SoundState GetSoundState()
	{
		return currentSoundState;
	}

	void SetGameState(GameState state)
	{
		previousGameState = currentGameState;
		currentGameState = state;
	}

	void SetSoundState(SoundState state)
	{
		currentSoundState = state;
	}

	public void PurchasePackage(string package){
		StoreManager.Instance.PurchasePackage (package);
	}

	public void Restore(){
		StoreManager.Instance.RestoreCompletedTransactions ();
	}

	public void AddCoins(int coins){
		UserPrefs.totalCoins += coins;
		// Only additions count toward coinsCollected; SubtractCoins leaves that total unchanged.
		UserPrefs.coinsCollected += coins;
		UserPrefs.Save ();
	}

	public void SubtractCoins(int coins){
		UserPrefs.totalCoins -= coins;
		UserPrefs.Save ();
	}

	public void PurchaseProductResult(string package, bool result, bool isFakePurchase, string InApp_purchaseData, string InApp_signature, GameObject spinnerGO){
		// The spinner is removed first, whatever the outcome.
		Destroy (spinnerGO);
		if (result) {
			// A flagged fake purchase shows a verification message and grants nothing.
			if(!isFakePurchase){
				SetSoundState(SoundState.IAPSUCCESSSOUND);
				SoundManager.Instance.PlaySound();
				UserPrefs.isCoinsPurchsed = true;
				UserPrefs.isIgnoreAds = true;
				// The coin amount comes from the product id. That same amount is logged as the
				// business event value and shown in the popup.
				AddCoins(GetProPackagePrices(package));
				GAManager.Instance.LogBusinessEvent(GetProPackagePrices(package), "CoinsPack",package, InApp_purchaseData, InApp_signature);
				GameObject popUp = Instantiate(Resources.Load("MenusNew/SubMenusNew/IAP_Result")) as GameObject;
				popUp.GetComponent<IAPResultHandler>().SetText("Successfully added "+GetProPackagePrices(package)+" coins.");
				

			} else {
				// Fake purchase
				GameObject popUp = Instantiate(Resources.Load("MenusNew/SubMenusNew/IAP_Result")) as GameObject;
				popUp.GetComponent<IAPResultHandler>().SetText("Unable to verifiy purchase.");
			}
		}else{
			GameObject popUp = Instantiate(Resources.Load("MenusNew/SubMenusNew/IAP_Result")) as GameObject;
			popUp.GetComponent<IAPResultHandler>().SetText("Unable to buy "+GetProPackagePrices(package)+" coins.");
		}
	}

	/// <summary>
	/// Maps a product id to a coin count by exact string match; an id that matches none of them
	/// returns 0.
	/// </summary>
	int GetProPackagePrices(string package){

		int coins = 0;

		if (package == "com.brilaro.driving.academy.reloaded.160000coins"){
			coins = 160000;
		}
		else if (package == "com.brilaro.driving.academy.reloaded.66000coins") {
			coins = 66000;
		}
		else if (package == "com.brilaro.driving.academy.reloaded.30000coins") {
			coins = 30000;
		}
		else if (package == "com.brilaro.driving.academy.reloaded.16000coins") {
			coins = 16000;
		}
		else if (package == "com.brilaro.driving.academy.reloaded.5000coins") {
			coins = 5000;
		}
		return coins;
	}

	// Setto the time after rewarded ad
	public void AddTime(float time)
	{
		// Each lookup finds the first active HUD listener; count is reset to 1 before the time is
		// added.
		GameObject.FindObjectOfType<HUDMenuEventListner>().count = 1;

		GameObject.FindObjectOfType<HUDMenuEventListner>().AddTime(time);
	}

	public enum UnityAdStatus
	{
		LOADED,
		DISPLAYED,
		FINISHED,
		SKIPPED,
		FAILED
	}

	public void UpdateUnityAdStatus( UnityAdStatus status )
	{
			DebugNew.Log("Unity Ads: Status = " + status.ToString());
			// Only FAILED and FINISHED act here; the other statuses go straight to the state
			// return below.
			switch(status){
			case UnityAdStatus.FAILED:
				// The no-video popup appears only for rewarded ads.
				if(UnityAdsHelper.isRewardedAd){
					GAManager.Instance.LogDesignEvent("RewardedVideos:Failed");
					Instantiate(Resources.Load("MenusNew/SubMenusNew/NoVideoAvailable"));
				}
				break;
			case UnityAdStatus.FINISHED:
				{
					GAManager.Instance.LogDesignEvent("RewardedVideos:Success");
					
					// The reward depends on which screen asked for the video, because that screen
					// is still the current state.
					switch(GameManager.Instance.GetCurrentGameState()){
					case GameState.FREECOINS:
						UserPrefs.totalCoins += Constants.rewardedCashAmount;
						
						UserPrefs.Save();
						UserPrefs.Save();
						break;
					case GameState.LOCKEDLEVELUNLOCK:
						// Episodes are 1-based, so episode 2 raises the unlocked-level count at
						// index 1.
						UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1]++;
						UserPrefs.Save();
						LevelSelectionMenuListnerNew[] lvls = GameObject.FindObjectsOfType<LevelSelectionMenuListnerNew>();
						foreach(LevelSelectionMenuListnerNew lvl in lvls)
						{
							lvl.RefreshStatus();
						}
						UserPrefs.Save();
						break;
					case GameState.REVIVE:
						GameObject.FindObjectOfType<WheelControllerGenericNew>().Revive();
						UserPrefs.Save();
						break;
					case GameState.LEVELOUTOFTIME:
						// Reopens the timed-out level: it shows the HUD, clears the finished flag,
						// restores player physics and adds 90 seconds.
						GameObject hud = GameObject.FindGameObjectWithTag("Hud");
						if(hud)
						{

							hud.GetComponent<UIPanel>().alpha = 1;
							hud.GetComponent<HUDMenuEventListner>().count = 1;
							WheelControllerGenericNew.isLevelFinished = false;
						}
						
						GameObject player = GameObject.FindGameObjectWithTag("Player");
						if(player)
						{

							player.GetComponent<WheelControllerGenericNew>().addPhysics();
						}
						
						GameManager.Instance.AddTime(90);

						UserPrefs.Save();
						break;
					case GameState.UNLOCKMODES:
						// FREE and KIDS both unlock index 1, FUN unlocks 2 and INVINCIBLE unlocks
						// 3; index 0 is never set here.
						if(UnlockModesEventListner.mode == Constants.GAME_MODE.FREE || UnlockModesEventListner.mode == Constants.GAME_MODE.KIDS)
						{
							UserPrefs.modesUnlockArray[1] = true;
						}
						
						if(UnlockModesEventListner.mode == Constants.GAME_MODE.FUN)
						{
							UserPrefs.modesUnlockArray[2] = true;
						}
						
						if(UnlockModesEventListner.mode == Constants.GAME_MODE.INVINCIBLE)
						{
							UserPrefs.modesUnlockArray[3] = true;
						}
						UserPrefs.Save();
						GameObject.FindObjectOfType<MainMenuEventListner>().RefreshStatus();
						UserPrefs.Save();
						break;
						
					default:
						UserPrefs.Save();
						break;
					}
					break;
				}
			}
			
			// Outside gameplay, every status ends by returning to the previous state. That call
			// shifts the states again and calls DisplayAd.
			if(GetCurrentGameState() != GameState.GAMEPLAY)
				GameManager.Instance.ChangeState(GameManager.Instance.GetPreviousGameState());

	}

	/// <summary>
	/// Non-rewarded ads always get true. Rewarded ads get true once at least TIME_TO_SHOW_AD
	/// minutes have passed since adLastTime, which is stored as a binary DateTime. For example,
	/// with a limit of 5, a last ad 7 minutes ago gives true and one 3 minutes ago gives false.
	/// </summary>
	public static bool ShowVideoAdToUser()
	{
		if(UnityAdsHelper.isRewardedAd)
		{
			try 
			{
				DateTime now = DateTime.Now;
				DateTime lastAdTime = DateTime.FromBinary ( Convert.ToInt64 ( UserPrefs.adLastTime ) );
				TimeSpan difference = now.Subtract ( lastAdTime );
				
				// Minutes is only the minutes part of the span; the check below uses TotalMinutes.
				print("Difference: "+difference + "Minuts: "+difference.Minutes);
				
				if(difference.TotalMinutes >= Constants.TIME_TO_SHOW_AD)
				{
					return true;
				}else
				{
					return false;
				}
			} catch (Exception) {
				
				// If the stored time cannot be converted, the ad is allowed.
				return true;
			}
		}else{
			return true;
		}
		
	}
}
