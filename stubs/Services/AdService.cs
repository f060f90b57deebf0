// Stand-in for the ad network: every rewarded ad is watched to the end.
public static class AdService
{
	public static void ShowRewardedAd(System.Action<bool> onFinished)
	{
		onFinished(true);
	}
}
