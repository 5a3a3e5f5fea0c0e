/*
 * Shows one page of level buttons at a time and lets the player page left or right with a slide-in
 * animation, wrapping around at both ends. On start it opens the page that holds the furthest
 * unlocked level of the first episode. It hides the unlock-all button once that value reaches
 * levelsPerEpisode.
 */
using UnityEngine;

public class LevelSelectionMenuManager : MonoBehaviour
{
	public GameObject[] panels;
	private int currentPanel;
	private int levelsPerPanel = 6;
	public UILabel coinsLabel;
	public GameObject unlockAllBtn;
	void Start ()
	{
		RefreshStatus();
	}
	public void RefreshStatus()
	{
		if(UserPrefs.unlockLevelsArrays[0] == UserPrefs.levelsPerEpisode)
			unlockAllBtn.SetActive(false);
		
		// Treats the stored value as a one-based level number, so subtracting one gives a
		// zero-based index. With 6 levels per page, a value of 7 gives index 6 and page 1.
		int levelReached = UserPrefs.unlockLevelsArrays[0] - 1;

		int panelIndex = levelReached / levelsPerPanel;

		this.currentPanel = panelIndex;
		for (int i = 0; i<this.panels.Length; i++)
		{
			if(i == panelIndex)
				panels[i].SetActive(true);
			else
				panels[i].SetActive(false);
		}
	}
	// Update is called once per frame
	void Update ()
	{
		coinsLabel.text = UserPrefs.totalCoins.ToString();
	}

	public void Back()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
	}

	public void Shop()
	{
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
	}
	public void UnlockAllLevels()
	{
		GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKALLLEVELS);
	}
	public void LeftPanel()
	{
		panels[currentPanel].SetActive(false);
		// Wraps from the first page to the last. The page is placed at the centre and then eases
		// in from 700 units to the left.
		currentPanel = (currentPanel == 0)? panels.Length-1 : currentPanel -1;
		panels[currentPanel].SetActive(true);
		panels[currentPanel].transform.localPosition = new Vector3(0,0,0);
		iTween.MoveFrom(panels[currentPanel], iTween.Hash("x", -700, "time", 1.3f, "isLocal", true, "easeType", iTween.EaseType.easeOutCubic));
	}
	public void RightPanel()
	{
		panels[currentPanel].SetActive(false);
		currentPanel = (currentPanel == panels.Length-1)? 0 : currentPanel +1;
		panels[currentPanel].SetActive(true);
		panels[currentPanel].transform.localPosition = new Vector3(0,0,0);	
		iTween.MoveFrom(panels[currentPanel], iTween.Hash("x", 700, "time", 1.3f, "isLocal", true, "easeType", iTween.EaseType.easeOutCubic));	
	}

}
