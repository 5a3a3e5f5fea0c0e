/*
 * Runs the level-complete screen. Start switches to applause audio and picks the buttons for level
 * 6 or any other level. It then keeps the best star count for the current episode and level, shows
 * that many stars and logs it, then hides the HUD, fills the cash labels, adds coins and saves.
 * The continue and home handlers advance progress before leaving, while retry reloads the scene
 * without advancing. OnDestroy brings the HUD back and restarts the SoundManager audio source when
 * sound is on.
 */
using UnityEngine;

public class LevelCompleteMenuLocalize : MonoBehaviour {

	public UILabel levelCompleteCash;
	public UILabel timeBonusCash;		
	public UILabel totalCash;
	public UILabel totaldriftScore;
	public GameObject nextBtn;
	public GameObject homeBtn1;
	public GameObject homebtn2;
	public GameObject Star1Filled;
	public GameObject Star2Filled;
	public GameObject Star3Filled;
	
	bool isSoundChanged = false;
	/// <summary>
	/// Undoes the DisableHud call made in Start, so the HUD returns whichever button closes this
	/// screen.
	/// </summary>
	void OnDestroy(){
		
		SubMenusManager.Instance.EnableHud();
		if(isSoundChanged){
			isSoundChanged = false;
			UserPrefs.isSound = true;
		}
		
		if(UserPrefs.isSound == true)
			SoundManager.Instance.GetComponent<AudioSource>().Play();
		
	}
	
	void Start () {
		SoundManager.Instance.DisableEddyAudio();
		GameManager.Instance.ChangeState(GameManager.SoundState.APPLAUSESOUND);
		// Level 6 hides Next and the first home button and shows homebtn2 instead; the click
		// handlers likewise treat level 6 as the end of an episode.
		if(UserPrefs.currentLevel == 6){
			nextBtn.SetActive(false);
			homeBtn1.SetActive(false);
			homebtn2.SetActive(true);		
		}
		else{
			nextBtn.SetActive(true);
			homeBtn1.SetActive(true);
			homebtn2.SetActive(false);
		}
		
		// saved stars
		if(UserPrefs.starsForCurrentLevel > UserPrefs.starsAgainstLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel-1])
		{
			// Only a better result overwrites the stored count: stored 2 and earned 1 keeps 2,
			// while earned 3 stores 3. Both indices are one-based values minus one, so
			// currentEpisode and currentLevel must be at least 1.
			UserPrefs.starsAgainstLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel-1] = UserPrefs.starsForCurrentLevel;
		}
		
		// The stars shown come from the stored best, not from this run, and any value other than 1
		// to 3 shows none.
		if(UserPrefs.starsAgainstLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel-1] == 3)
		{
			Star1Filled.SetActive(true);
			Star2Filled.SetActive(true);
			Star3Filled.SetActive(true);
		}
		else if(UserPrefs.starsAgainstLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel-1] == 2)
		{
			Star1Filled.SetActive(true);
			Star2Filled.SetActive(true);
			Star3Filled.SetActive(false);
		}
		else if(UserPrefs.starsAgainstLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel-1] == 1)
		{
			Star1Filled.SetActive(true);
			Star2Filled.SetActive(false);
			Star3Filled.SetActive(false);
		}
		else{
			Star1Filled.SetActive(false);
			Star2Filled.SetActive(false);
			Star3Filled.SetActive(false);
		}
		
		// send stats
		GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete,"LevelComplete", ("Episode" + UserPrefs.currentEpisode), ("Level" + UserPrefs.currentLevel), UserPrefs.starsAgainstLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel-1]);
		
		SubMenusManager.Instance.DisableHud();
		// Requires a HUDMenuEventListner in the scene to read the finishing score from.
		totaldriftScore.text = FindObjectOfType<HUDMenuEventListner>().finishScore.ToString();
		timeBonusCash.text = UserPrefs.timeBonus.ToString();
		// The reward table is indexed by this run's stars minus one, so 2 stars reads
		// LEVELCOMPLETEREWARD[1], and starsForCurrentLevel must be at least 1.
		levelCompleteCash.text = Constants.LEVELCOMPLETEREWARD[UserPrefs.starsForCurrentLevel - 1].ToString();
		totalCash.text = (Constants.LEVELCOMPLETEREWARD[UserPrefs.starsForCurrentLevel - 1] + UserPrefs.timeBonus).ToString();
		// Adds the same reward plus time bonus shown in totalCash; the Save that follows stores
		// the stars and coins together.
		GameManager.Instance.AddCoins(Constants.LEVELCOMPLETEREWARD[UserPrefs.starsForCurrentLevel - 1] + UserPrefs.timeBonus);
		UserPrefs.Save();
		
	}
	
	public void bttnContinueClicked()
	{
		// Level 3 becomes level 4, but level 6 always jumps to episode 2, level 1, whatever the
		// current episode is.
		if(UserPrefs.currentLevel!=6)
			UserPrefs.currentLevel++;
		else{
			UserPrefs.currentEpisode = 2;
			UserPrefs.currentLevel =1;
		}
		GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
		SoundManager.Instance.StopLevelCompleteSound();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		
		// The scene-load coroutine runs on this component after the state has moved to LOADING.
		StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1));

	}
	
	public void bttnHomeClicked()
	{
		// Home advances progress exactly as Continue does, even though no level is loaded here.
		if(UserPrefs.currentLevel!=6)
			UserPrefs.currentLevel++;
		else{
			UserPrefs.currentEpisode = 2;
			UserPrefs.currentLevel =1;
		}
		GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
		SoundManager.Instance.StopLevelCompleteSound();
		// Tears down the HUD and frees assets before leaving gameplay for the main menu.
		SubMenusManager.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
	}
	
	public void bttnTweetPressed()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TWEETDAILOG);
	}
	
	void playAnimationOnLabels(){
			// Slides each label in from 10 units to its right, over 0.5 and 0.7 seconds, ignoring
			// the time scale so it runs even when time is paused.
			iTween.MoveFrom(levelCompleteCash.gameObject, iTween.Hash("x",levelCompleteCash.gameObject.transform.position.x + 10,"time",0.5,"ignoretimescale",true, "easetype", iTween.EaseType.easeInOutCubic));
			iTween.MoveFrom(timeBonusCash.gameObject, iTween.Hash("x",timeBonusCash.gameObject.transform.position.x + 10,"time",0.7,"ignoretimescale",true, "easetype", iTween.EaseType.easeInOutCubic));
	}
	
	public void bttnRetry()
	{
		GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
	
		UserPrefs.Save();
		
		// Resets the time scale to 1 before reloading scene 1; the level number is left as it is,
		// so the same level loads.
		Time.timeScale = 1;
		Resources.UnloadUnusedAssets();
		SubMenusManager.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1));
	}
}
