/*
 * The player's whole save record, written as JSON by DataManager and sent to the server; the PvP
 * opponent arrives in the same shape. On top of the fields it derives win rate and battle power,
 * extends store buffs kept as time strings, loads a portrait into the ally's or opponent's
 * renderer, and pays the daily reward and the review bonus only once each.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UserData
{
	public string userName;
	public string language;
	public int gift;
	public bool reviewed;
	/// <summary>
	/// Indexed by AssetType: gold, jewels, hearts.
	/// </summary>
	public int[] asset = new int[3];
	/// <summary>
	/// Indexed by StoreBuffType; an empty string means the buff was never bought and reads as 0
	/// seconds left.
	/// </summary>
	public string[] buffEndTime = { "", "" };
	public int win;
	public int loose;
	public string rewardDate = "";
	public List<CharacterData> characters = new List<CharacterData>();
	public List<CharacterSlotData> slots = new List<CharacterSlotData>();
	[NonSerialized] public bool loadPortrait;

	public int GetRemainBuffTime(StoreBuffType type)
	{
		return Util.GetRemainSeconds(buffEndTime[(int)type], 0);
	}

	// From now, or from the current end while the buff runs.
	public void AddBuffTime(StoreBuffType type, int seconds)
	{
		// With 90 s left, adding 1800 moves the end 1800 s past the old end, leaving 1890 s; an
		// expired buff counts from now.
		string start = GetRemainBuffTime(type) > 0 ? buffEndTime[(int)type] : Util.Now();
		buffEndTime[(int)type] = Util.AddSeconds(start, seconds);
	}

	public int GetTotalWin()
	{
		return win;
	}

	public int GetTotalLoose()
	{
		return loose;
	}

	public int GetTotalWinRate()
	{
		// Integer division truncates: 2 wins and 1 loss gives 200 / 3 = 66; no games gives 0.
		return win + loose == 0 ? 0 : win * 100 / (win + loose);
	}

	/// <summary>
	/// For each slot, the character with the same UnitID adds level times 10 plus every stat value;
	/// a new user has 3 slots at level 1 and zero stats, so 30.
	/// </summary>
	public int GetTotalBattlePower()
	{
		int power = 0;
		for(int i = 0; i < slots.Count; i++)
		{
			for(int j = 0; j < characters.Count; j++)
			{
				if(characters[j].unitID != slots[i].allocatedUnitID) continue;
				power += characters[j].level * 10;
				for(int k = 0; k < characters[j].stat.Length; k++) power += characters[j].stat[k];
			}
		}
		return power;
	}

	// Portraits come from the server, which has none here: a blank one.
	public void LoadPortrait()
	{
		UIManager ui = SingletonMono<UIManager>.Instance;
		// Chosen by reference: only the object held as opponentUserData draws into the opponent
		// portrait.
		SpriteRenderer portrait = this == Singleton<DataManager>.Instance.opponentUserData ? ui.portraitOpponent : ui.portraitAlly;
		portrait.sprite = new Sprite { name = "blank" };
		loadPortrait = true;
	}

	// True once a day.
	public bool IsNeedToReward()
	{
		string today = DateTime.Now.ToString("yyyy-MM-dd");
		if(rewardDate == today) return false;
		// Saved at once, so a restart later the same day returns false.
		rewardDate = today;
		Singleton<DataManager>.Instance.SaveToPrefab();
		return true;
	}

	public void ForceSaveToServer()
	{
		SingletonMono<WWWManager>.Instance.SaveUserData(this);
	}

	public void CheckReview()
	{
		if(reviewed) return;
		// Marked before paying; IncreaseAsset saves, so the flag is stored along with the 100
		// jewels.
		reviewed = true;
		Singleton<DataManager>.Instance.IncreaseAsset(AssetType.Jewel, 100, AssetGainReason.Review);
	}
}
