using Ads;

/// <summary>
/// Shows an interstitial whenever the game enters SHOWAD, unless the player removed ads.
/// </summary>
public class AdsManager : SingeltonBase<AdsManager>
{
	public void DisplayAd()
	{
		if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.SHOWAD && !UserPrefs.isIgnoreAds)
			Interstitial.Show();
	}
}
