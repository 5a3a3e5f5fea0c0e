using UnityEngine;

/// <summary>
/// Opens the sub-menu of each game state, one at a time, from the prefabs in
/// MenusNew/SubMenusNew, and hides or shows the level's HUD.
/// </summary>
public class SubMenusManager : SingeltonBase<SubMenusManager>
{
	GameObject currentSubMenu;
	GameObject hud;

	/// <summary>
	/// Closes the open sub-menu; states without a prefab of their own just close it.
	/// </summary>
	public void SwitchMenu(GameManager.GameState state)
	{
		Destroy(currentSubMenu);
		Object prefab = Resources.Load("MenusNew/SubMenusNew/" + state);
		currentSubMenu = prefab ? Instantiate(prefab) as GameObject : null;
	}

	public void SetHud(GameObject hud)
	{
		this.hud = hud;
	}

	/// <summary>
	/// Hiding is the panel's alpha, so the HUD stays active and findable.
	/// </summary>
	public void DisableHud()
	{
		SetHudAlpha(0);
	}

	public void EnableHud()
	{
		SetHudAlpha(1);
	}

	public void DestroyHud()
	{
		Destroy(hud);
	}

	void SetHudAlpha(float alpha)
	{
		if (hud)
			hud.GetComponent<UIPanel>().alpha = alpha;
	}
}
