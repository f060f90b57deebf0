/*
 * Owns the player's UserData, plus the opponent's during PvP, and stores it as JSON in PlayerPrefs
 * under "UserData". Asset changes go through IncreaseAsset and DecreaseAsset, which save at once
 * and refresh UIManager's counters. Slots hold only a UnitID, so slot lookups search the character
 * list for that ID. GameManager.Start calls Load before UI setup, and every other method reads
 * userData, so Load must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DataManager
{
	public static SystemLanguage language;
	public const int AD_SHOW_DELAY_TIME = 600;
	public UserData userData;
	public UserData opponentUserData;

	// The saved user, or a new one.
	public void Load()
	{
		string json = PlayerPrefs.GetString("UserData");
		// A missing key reads as an empty string, so a new user is built; nothing here saves that
		// user.
		userData = json != "" ? JsonUtility.FromJson<UserData>(json) : CreateUserData();
		// The language is stored as an enum name; a name that is not a SystemLanguage member makes
		// Enum.Parse throw.
		language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), userData.language);
	}

	UserData CreateUserData()
	{
		UserData data = new UserData();
		data.userName = "Player";
		data.language = Application.systemLanguage.ToString();
		// Indexed by AssetType: 0 gold, 0 jewels and hearts full at 5.
		data.asset = new int[] { 0, 0, GetMaxHeartCount() };
		// Character i gets UnitID i and sits in slot i: with 3 slots that is Knight, Archer and
		// Wizard.
		for(int i = 0; i < Global.MAX_CHARACTER_SLOT; i++)
		{
			CharacterData character = new CharacterData();
			character.unitID = (UnitID)i;
			character.level = 1;
			// The first skill starts learned at level 1 and the second at level 0, so the second
			// costs 100 gold to learn.
			character.skills.Add(new SkillDataInfo { name = character.unitID + " Skill 1", level = 1 });
			character.skills.Add(new SkillDataInfo { name = character.unitID + " Skill 2", level = 0 });
			data.characters.Add(character);
			data.slots.Add(new CharacterSlotData { allocatedUnitID = character.unitID });
		}
		return data;
	}

	public void SaveToPrefab()
	{
		PlayerPrefs.SetString("UserData", JsonUtility.ToJson(userData));
		PlayerPrefs.Save();
	}

	public int GetAsset(AssetType type)
	{
		return userData.asset[(int)type];
	}

	public void IncreaseAsset(AssetType type, int amount, AssetGainReason reason)
	{
		// The amount is added as given, with no limit such as the heart maximum, then saved and
		// shown.
		userData.asset[(int)type] += amount;
		SaveToPrefab();
		SingletonMono<UIManager>.Instance.UpdateAssetText();
	}

	public bool DecreaseAsset(AssetType type, int amount)
	{
		// A shortfall leaves the asset untouched: with 50 gold a cost of 100 returns false and 50
		// remains.
		if(GetAsset(type) < amount) return false;
		userData.asset[(int)type] -= amount;
		SaveToPrefab();
		SingletonMono<UIManager>.Instance.UpdateAssetText();
		return true;
	}

	public int GetMaxHeartCount()
	{
		return 5;
	}

	public List<CharacterData> GetCharacterDataList()
	{
		return userData.characters;
	}

	public CharacterSlotData GetCharacterSlotData(int slot)
	{
		// The list indexer throws for a slot outside 0 to Count - 1.
		return userData.slots[slot];
	}

	// The character in that slot, null when it is empty.
	public CharacterData GetCharacterData(int slot)
	{
		// A linear search by UnitID; a slot holding UnitID.None, or an ID no character has, gives
		// null.
		UnitID unitID = userData.slots[slot].allocatedUnitID;
		for(int i = 0; i < userData.characters.Count; i++)
		{
			if(userData.characters[i].unitID == unitID) return userData.characters[i];
		}
		return null;
	}

	public List<SkillDataInfo> GetSelectedCharacterSkillList()
	{
		// Follows UIManager's selected button index, so the result changes with the selection.
		CharacterData character = GetCharacterData(SingletonMono<UIManager>.Instance.GetSelectedCharacterButtonIndex());
		return character == null ? null : character.skills;
	}
}
