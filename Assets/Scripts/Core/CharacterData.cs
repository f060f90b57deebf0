/*
 * Serializable save records held in UserData: each character with its stats and skills, and which
 * UnitID each slot holds.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CharacterData
{
	public UnitID unitID;
	public int level;
	/// <summary>
	/// One entry per StatType value, indexed by (int)StatType.
	/// </summary>
	public int[] stat = new int[9];
	public List<SkillDataInfo> skills = new List<SkillDataInfo>();
	/// <summary>
	/// JsonUtility skips it, so it is empty after loading until UnitManager.StartStageBattle links
	/// a spawned Unit.
	/// </summary>
	[NonSerialized] public Unit allocatedUnit;
}

[Serializable]
public class CharacterSlotData
{
	public UnitID allocatedUnitID;
}

[Serializable]
public class SkillDataInfo
{
	public string name;
	public int level;
}
