using UnityEngine;

/// <summary>
/// Asks whether the player enjoys the game; Yes opens rating, No suppresses it.
/// </summary>
public class LevelEnjoyMenuEventListner : MonoBehaviour {

	private UIPanel hudPanel;
	// Use this for initialization
	void Start () {
		SingeltonBase<SubMenusManager>.Instance.DisableHud();
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	public void onClickYes()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.RATEUS);
	}
	
	public void onClickNo(){
		// The flag is set before returning to the previous state, so the prompt is not shown
		// again.
		UserPrefs.RateUsNeverClicked = true;
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
	}
		
}
