/// <summary>
/// Video ads. Every video whose status reaches GameManager in this game is a rewarded one.
/// </summary>
public static class UnityAdsHelper
{
	public static bool isRewardedAd = true;
}
