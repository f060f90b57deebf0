/*
 * Shows a character as its unit ID and level, such as "Knight Lv.1".
 */
using UnityEngine;

public class UnitItem : MonoBehaviour
{
	public UILabel label;

	public void SetItem(CharacterData character)
	{
		label.text = character.unitID + " Lv." + character.level;
	}
}
