/*
 * Turns a finished rewarded ad into currency: asking for Jewel pays jewels, any other asset type
 * pays gold, and an unfinished ad pays nothing.
 */
using UnityEngine;

public class AdsManager : SingletonMono<AdsManager>
{
	// When watched: 30 jewels or 300 gold.
	public void ShowRewardedAd(AssetType type)
	{
		AdService.ShowRewardedAd(finished =>
		{
			if(!finished) return;
			if(type == AssetType.Jewel) Singleton<DataManager>.Instance.IncreaseAsset(AssetType.Jewel, 30, AssetGainReason.AD);
			else Singleton<DataManager>.Instance.IncreaseAsset(AssetType.Gold, 300, AssetGainReason.AD);
		});
	}
}
