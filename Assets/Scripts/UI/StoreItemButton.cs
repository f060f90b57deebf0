/*
 * A store item configured in the inspector that pays either an asset amount or buff time. A
 * product ID routes through billing; price 0 makes it free once a day; otherwise jewels pay.
 */
using UnityEngine;

public class StoreItemButton : MonoBehaviour
{
	public string productID = "";
	public int price;
	public AssetType rewardType;
	public int rewardAmount;
	public StoreBuffType buffType;
	public int buffMinutes;

	// Through the app store, free once a day, or for jewels.
	public void OnClickPurchase()
	{
		if(productID != "")
		{
			Billing.Purchase(productID, paid =>
			{
				if(paid) Reward();
			});
			return;
		}
		if(price == 0)
		{
			// The first 10 characters of Now are the date, stored per buff type, so a second click
			// that day does nothing.
			string today = Util.Now().Substring(0, 10);
			if(PlayerPrefs.GetString("FreeBuff" + buffType) == today) return;
			PlayerPrefs.SetString("FreeBuff" + buffType, today);
			Reward();
			return;
		}
		if(!Singleton<DataManager>.Instance.DecreaseAsset(AssetType.Jewel, price))
		{
			SingletonMono<UIManager>.Instance.ShowPopup(PopupType.Purchase3);
			return;
		}
		Reward();
	}

	void Reward()
	{
		DataManager data = Singleton<DataManager>.Instance;
		// buffMinutes 0 marks an asset reward; IncreaseAsset saves by itself.
		if(buffMinutes == 0)
		{
			data.IncreaseAsset(rewardType, rewardAmount, AssetGainReason.Purchase);
			return;
		}
		// 30 minutes adds 1800 s; AddBuffTime does not save, so the next line does.
		data.userData.AddBuffTime(buffType, buffMinutes * 60);
		data.SaveToPrefab();
	}
}
