/*
 * Spawns one Unit child under this object for each slot that resolves to a character, linking it
 * through allocatedUnit, and removes those children again.
 */
using UnityEngine;

public class UnitManager : SingletonMono<UnitManager>
{
	public UnitClass GetUnitType(UnitID unitID, UnitTeam team)
	{
		// The team does not change the result; any ID other than Knight or Archer, None included,
		// counts as Magic.
		if(unitID == UnitID.Knight) return UnitClass.Melee;
		if(unitID == UnitID.Archer) return UnitClass.Range;
		return UnitClass.Magic;
	}

	// A unit for each slotted character.
	public void StartStageBattle()
	{
		for(int i = 0; i < Global.MAX_CHARACTER_SLOT; i++)
		{
			CharacterData character = Singleton<DataManager>.Instance.GetCharacterData(i);
			if(character == null) continue;

			GameObject go = new GameObject(character.unitID.ToString());
			go.transform.parent = transform;
			character.allocatedUnit = go.AddComponent<Unit>();
		}
	}

	public void StopStageBattle()
	{
		// destroySelf false keeps the manager object; Object.Destroy takes effect at the end of
		// the frame.
		Util.DestroyChild(transform, false);
	}
}
