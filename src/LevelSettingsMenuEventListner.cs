/*
 * Drives the settings screen: it keeps a coin counter current, toggles sound and lets the player
 * pick one of three control schemes. UserPrefs.SettingsMenuEnabled is true while the screen exists
 * and is cleared on destroy or when the menu is hidden. The chosen scheme is stored as
 * accelerometerFactor (0 steer, 1 tilt, 2 touch). InitializeControls repaints the three buttons so
 * that only the chosen one shows its pressed sprite.
 */
using UnityEngine;

public class LevelSettingsMenuEventListner : MonoBehaviour
{
    public UILabel coinsLabel;
    public GameObject soundBtn;

    public GameObject touchControl,steerControl,tiltControl;

    void OnEnable()
    {
        UserPrefs.SettingsMenuEnabled = true;
    }

    // Use this for initialization
    void Start()
    {
        SetSoundButtonState();
        InitializeControls();
    }

    void OnDestroy()
    {
        UserPrefs.SettingsMenuEnabled = false;
    }
    // Update is called once per frame
    void Update()
    {

        coinsLabel.text = UserPrefs.totalCoins.ToString();

    }

    public void ShowShopMenu()
    {
        GAManager.Instance.LogDesignEvent("MainMenu:Shop");
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
    }

    public void HideMenu()
    {
        UserPrefs.SettingsMenuEnabled = false;
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
    }

    /// <summary>
    /// Each control handler sets the factor before calling InitializeControls, so the repaint sees
    /// the new value.
    /// </summary>
    public void ChangeControlToSteer()
    {
        UserPrefs.accelerometerFactor = 0;
        GAManager.Instance.LogDesignEvent("SettingsMenu:Controls:Steer");
        InitializeControls();
    }

    public void ChangeControlToTilt()
    {
        UserPrefs.accelerometerFactor = 1;
        GAManager.Instance.LogDesignEvent("SettingsMenu:Controls:Tilt");
        InitializeControls();
    }

    public void ChangeControlToTouch()
    {
        UserPrefs.accelerometerFactor = 2;
        GAManager.Instance.LogDesignEvent("SettingsMenu:Controls:Touch");
        InitializeControls();
    }

    /// <summary>
    /// Flips the sound flag, tells GameManager to mute or unmute, and swaps the button sprite
    /// between on and of. It saves prefs at the end so the choice persists.
    /// </summary>
    public void ToggleSound()
    {
        if (UserPrefs.isSound)
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
            soundBtn.GetComponent<UIPlaySound>().enabled = true;
            UserPrefs.isSound = false;
            soundBtn.GetComponentInChildren<UISprite>().spriteName = "of";
        }
        else
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
            UserPrefs.isSound = true;
            soundBtn.GetComponent<UIPlaySound>().enabled = false;
            soundBtn.GetComponentInChildren<UISprite>().spriteName = "on";
        }
        UserPrefs.Save();
    } 

    /// <summary>
    /// Sets the sprite from the saved flag at start. Unlike ToggleSound, it leaves the button's
    /// UIPlaySound as it is.
    /// </summary>
    private void SetSoundButtonState()
    {
        if (UserPrefs.isSound)
        {
            soundBtn.GetComponentInChildren<UISprite>().spriteName = "on";
        }
        else
        {
            soundBtn.GetComponentInChildren<UISprite>().spriteName = "of";
        }
       
    }
    /// <summary>
    /// A factor other than 0, 1 or 2 leaves every sprite unchanged.
    /// </summary>
    public void InitializeControls()
    {
        if (UserPrefs.accelerometerFactor == 0)
        {
            steerControl.GetComponentInChildren<UISprite>().spriteName = "steering-p";
            tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt";
            touchControl.GetComponentInChildren<UISprite>().spriteName = "touch";
        }
        else if (UserPrefs.accelerometerFactor == 1)
        {
            tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt-p";
            touchControl.GetComponentInChildren<UISprite>().spriteName = "touch";
            steerControl.GetComponentInChildren<UISprite>().spriteName = "steering";
        }
        else if (UserPrefs.accelerometerFactor == 2)
        {
            touchControl.GetComponentInChildren<UISprite>().spriteName = "touch-p";
            steerControl.GetComponentInChildren<UISprite>().spriteName = "steering";
            tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt";
        }
    }
}
