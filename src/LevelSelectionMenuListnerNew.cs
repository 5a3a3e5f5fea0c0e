/*
 * Each level button in the level-select menu takes its level number from its GameObject name,
 * which must parse as an integer or int.Parse throws. It shows the lock, earned stars and a
 * selection marker from UserPrefs for the current episode. A click either selects the level and
 * advances the menu, or raises one of two locked-level states.
 */
using UnityEngine;

public class LevelSelectionMenuListnerNew : MonoBehaviour {
    public GameObject lockedSprite;
    public GameObject SelectedSprite;
    /// <summary>
    /// Static, so it is shared by every level button. Each button's Start resets it to −1, and it
    /// then holds the level clicked last.
    /// </summary>
    public static int CurrentLevelClicked;
    public GameObject[] Stars = new GameObject[3];

    private void Start() {
        CurrentLevelClicked = -1;
        RefreshStatus();

        // Stored stars of 3, 2 or 1 activate that many star objects. Any other value shows none.
        if (UserPrefs.starsAgainstLevel[UserPrefs.currentEpisode - 1, int.Parse(gameObject.name) - 1] == 3) {
            Stars[0].SetActive(true);
            Stars[1].SetActive(true);
            Stars[2].SetActive(true);
        }
        else if (UserPrefs.starsAgainstLevel[UserPrefs.currentEpisode - 1, int.Parse(gameObject.name) - 1] == 2) {
            Stars[0].SetActive(true);
            Stars[1].SetActive(true);
            Stars[2].SetActive(false);
        }
        else if (UserPrefs.starsAgainstLevel[UserPrefs.currentEpisode - 1, int.Parse(gameObject.name) - 1] == 1) {
            Stars[0].SetActive(true);
            Stars[1].SetActive(false);
            Stars[2].SetActive(false);
        }
        else {
            Stars[0].SetActive(false);
            Stars[1].SetActive(false);
            Stars[2].SetActive(false);
        }

        if (UserPrefs.currentLevel == int.Parse(gameObject.name)) {
            SelectedSprite.SetActive(true);
        }
        else {
            SelectedSprite.SetActive(false);
        }
    }

    public void RefreshStatus() {

        // A level counts as unlocked when the episode's unlock count is at least its number, so a
        // count of 4 opens levels 1–4. The lock sprite is only ever hidden here.
        if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] >= int.Parse(gameObject.name)) {
            if (lockedSprite != null) lockedSprite.SetActive(false);
        }
    }

    private void Update() {

    }

    private void OnClick() {
        // Only objects tagged "btnLevel" react to clicks.
        if (gameObject.CompareTag("btnLevel")) {
            CurrentLevelClicked = int.Parse(gameObject.name);
            if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] >= int.Parse(gameObject.name)) {
                UserPrefs.currentLevel = int.Parse(gameObject.name);
                GAManager.Instance.LogDesignEvent("LevelSelectionMenu:Level" + UserPrefs.currentLevel + ":Selected");
                GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
                SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
            }
            else if (CurrentLevelClicked - 1 == UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1]) {
                GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOCKEDLEVELUNLOCK);
            }
            else {
                GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELNOTUNLOCKED);
            }
        }
    }
}
