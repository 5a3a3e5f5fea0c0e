using System.Collections;
using UnityEngine;

/// <summary>
/// The menu scene's panels, shown one at a time in order; each enters its own game state. Next
/// from the last panel starts the chosen level.
/// </summary>
public class MenuManager : MonoBehaviour
{
	public GameObject[] menus = new GameObject[0];
	public GameManager.GameState[] menuStates = new GameManager.GameState[0];
	int currentMenu;

	void Start()
	{
		// A MenuManager made on demand outside the menu scene has no panels.
		if (menus.Length > 0)
			ShowMenu(0);
	}

	public void SwitchNextMenu()
	{
		if (currentMenu < menus.Length - 1)
		{
			ShowMenu(currentMenu + 1);
			return;
		}
		GameManager.Instance.ChangeState(GameManager.GameState.LOADING);
		StartCoroutine(LoadScene(1));
	}

	public void SwitchPreviousMenu()
	{
		if (currentMenu > 0)
			ShowMenu(currentMenu - 1);
	}

	void ShowMenu(int index)
	{
		currentMenu = index;
		for (int i = 0; i < menus.Length; i++)
			menus[i].SetActive(i == index);
		GameManager.Instance.ChangeState(menuStates[index]);
	}

	/// <summary>
	/// The scene is asked for at once: callers may start this on an object destroyed in the same
	/// frame. Scene 1 is the loading scene; the Loading sub-menu loads the level itself.
	/// </summary>
	public IEnumerator LoadScene(int index)
	{
		Application.LoadLevel(index);
		yield return null;
	}
}
