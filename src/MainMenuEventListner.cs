/*
 * Main menu controller: it keeps the coin label current, shows or hides the unlock-all and restore
 * buttons and the lock sprites from saved progress, and routes button presses. Mode buttons set
 * Constants.GameMode, log an analytics event, advance MenuManager to the next menu and play a
 * click when sound is on. A locked mode instead enters the unlock-modes state and tells
 * UnlockModesEventListner which mode was asked for. Other buttons open settings or the store,
 * start a restore or unlock-all purchase, open external store and social pages, or slide out a
 * share panel.
 */
using UnityEngine;



public class MainMenuEventListner : MonoBehaviour 
{
	
	public GameObject socialPanel;
	public GameObject SocialBtn;
	/// <summary>
	/// Guards ShowSharePanel so the panel slides down only once per menu instance. The social
	/// button's collider is disabled at the same moment.
	/// </summary>
	private bool isSharePanelShown;

	public UILabel coinsLabel;
	public GameObject modeunlockPopup;
	public GameObject unlockAllBtn;
	public GameObject restoreBtn;

	public GameObject FunlockSprite;
	public GameObject KidslockSprite;
	public GameObject InvinciblelockSprite;
	public GameObject FreelockSprite;
	public GameObject FreeSprite;
	
	void Start () 
	{
		RefreshStatus();
	}	
	
	void Awake()
	{
		
	}
	/// <summary>
	/// Only hides the purchase buttons and swaps the free-mode lock for its unlocked sprite. It
	/// never shows them again.
	/// </summary>
	public void RefreshStatus()
	{
		if(UserPrefs.isAllUnlocked)
		{
			unlockAllBtn.SetActive(false);
			restoreBtn.SetActive(false);
		}
		
		// modesUnlockArray is indexed per mode: index 1 is checked by the free and kids buttons, 2
		// by fun and 3 by invincible. Index 0 is not read in this class.
		if(UserPrefs.modesUnlockArray[1])
		{
			FreelockSprite.SetActive(false);
			FreeSprite.SetActive(true);
		}
	}
	// Update is called once per frame
	void Update () 
	{	
		coinsLabel.text = UserPrefs.totalCoins.ToString();
	}

	public void OnDestroy()
	{

	}
	
	public void Play()
	{
		GAManager.Instance.LogDesignEvent("MainMenu:Play");
		SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
        // The click plays directly through SoundManager rather than through a ChangeState sound,
        // and only when sound is enabled.
        if (UserPrefs.isSound)
        {
            SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
        }
	}
	
	public void ShowSettings()
	{
		GAManager.Instance.LogDesignEvent("MainMenu:Settings");
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSETTINGS);	
	}
	
	public void ShowSharePanel()
	{
		if(!isSharePanelShown)
		{
			SocialBtn.GetComponent<BoxCollider>().enabled = false;
			socialBtnAction(true);
			isSharePanelShown = true;
		}
	}
	
	public void ShowShopMenu()
	{
		GAManager.Instance.LogDesignEvent("MainMenu:Shop");
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
	}
    public void MoreGames()
    {
		GAManager.Instance.LogDesignEvent("MainMenu:MoreGames");
        // Picks the store URL scheme by build flavour: the amzn scheme for Amazon builds, market
        // otherwise.
        if (UserPrefs.isAmazonBuild)
        {
            Application.OpenURL("amzn://apps/android?s=com.brilaro");
        }
        else
        {
            Application.OpenURL("market://search?q=brilaro");
        }
    }
    public void Fb()
    {
		GAManager.Instance.LogDesignEvent("MainMenu:Facebook");
        Application.OpenURL("http://www.facebook.com/000000000000000");
    }
    public void Tweet()
    {
		GAManager.Instance.LogDesignEvent("MainMenu:Twitter");
        Application.OpenURL("http://www.twitter.com/Brilaro");
    }
	
    public void NormalModeClicked()
    {
		Constants.GameMode = Constants.GAME_MODE.NORMAL;
		GAManager.Instance.LogDesignEvent("MainMenu:NormalMode");
		SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
        if (UserPrefs.isSound)
        {
            SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
        }
    }
    /// <summary>
    /// When the mode is locked, GameMode is left unchanged and no menu switch happens.
    /// </summary>
    public void FunModeClicked()
    {
		if(UserPrefs.modesUnlockArray[2])
		{
	        Constants.GameMode = Constants.GAME_MODE.FUN;
			GAManager.Instance.LogDesignEvent("MainMenu:FunMode");
			SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
	        if (UserPrefs.isSound)
	        {
	            SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
	        }
		}
		else
		{
			GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
			UnlockModesEventListner.mode = Constants.GAME_MODE.FUN;
		}
    }
	public void FreeModeClicked()
    {
		if(UserPrefs.modesUnlockArray[1])
		{
        	Constants.GameMode = Constants.GAME_MODE.FREE;
			GAManager.Instance.LogDesignEvent("MainMenu:FreeMode");
			SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
	        if (UserPrefs.isSound)
	        {
	            SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
	        }
		}
		else
		{
			GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
			UnlockModesEventListner.mode = Constants.GAME_MODE.FREE;
		}
    }
	public void KidsModeClicked()
    {
		if(UserPrefs.modesUnlockArray[1])
		{
        	Constants.GameMode = Constants.GAME_MODE.KIDS;
			GAManager.Instance.LogDesignEvent("MainMenu:KidsMode");
			SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
	        if (UserPrefs.isSound)
	        {
	            SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
	        }
		}
		else
		{
			GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
			UnlockModesEventListner.mode = Constants.GAME_MODE.KIDS;
		}
    }
	public void InvincibleModeClicked()
    {
		if(UserPrefs.modesUnlockArray[3])
		{
        	Constants.GameMode = Constants.GAME_MODE.INVINCIBLE;
		
			GAManager.Instance.LogDesignEvent("MainMenu:InvincibleMode");
			SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
	        if (UserPrefs.isSound)
	        {
	            SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
	        }
		}
		else
		{
			GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
			UnlockModesEventListner.mode = Constants.GAME_MODE.INVINCIBLE;
		}
    }
	/// <summary>
	/// Restore and unlock-all do nothing once isAllUnlocked is set.
	/// </summary>
	public void onClickRestore()
	{
		if(!UserPrefs.isAllUnlocked)
			GameManager.Instance.Restore();		
	}
	public void onClickUnlockAll()
	{
		if(!UserPrefs.isAllUnlocked)
			GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKALL);
		
	}
	
	public void onClickQueryInventory()
	{
	}
	
	/// <summary>
	/// Moves the panel 0.8 world units from wherever it currently is, down when pressed and up
	/// otherwise, and swaps the button sprite to match. Only the pressed form is called in this
	/// class.
	/// </summary>
	private void socialBtnAction(bool isPressed)
    {
        if (isPressed)
        {
            SocialBtn.GetComponentInChildren<UISprite>().spriteName = "share-p";
            iTween.MoveTo(socialPanel, iTween.Hash("y", socialPanel.transform.position.y - 0.8f, "time", 0.4, "easetype", iTween.EaseType.easeInOutCubic));
        }
        else
        {
            SocialBtn.GetComponentInChildren<UISprite>().spriteName = "share-up";
            iTween.MoveTo(socialPanel, iTween.Hash("y", socialPanel.transform.position.y + 0.8f, "time", 0.4, "easetype", iTween.EaseType.easeInOutCubic));  
        }
    }
	
	/// <summary>
	/// Hides the mode-unlock popup if it is showing; otherwise does nothing.
	/// </summary>
	public void onClickCross()
	{
		if(modeunlockPopup.activeSelf)
		{
			modeunlockPopup.SetActive(false);
		}
	}
	
}
