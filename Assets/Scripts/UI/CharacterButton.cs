/*
 * A character slot button: it keeps its slot index, shows that slot's character and greys itself
 * when selected. A click on an empty slot is ignored; any other asks UIManager to select this
 * button and refresh the stat upgrades.
 */
using UnityEngine;

public class CharacterButton : MonoBehaviour
{
	public bool isSelected;
	public UILabel label;
	int slot;

	public void InitButton(int index)
	{
		// Set first, because SetInfo and SetSelect both read the slot.
		slot = index;
		SetInfo();
		SetSelect(index == SingletonMono<UIManager>.Instance.GetSelectedCharacterButtonIndex());
	}

	// The unit's name and level; an empty slot is blank.
	public void SetInfo()
	{
		CharacterData character = GetCharacterData();
		label.text = character == null ? "" : character.unitID + " Lv." + character.level;
	}

	public void SetSelect(bool select)
	{
		isSelected = select;
		// Equal channels give a grey for the selected button and white otherwise.
		GetComponent<UIButton>().defaultColor = select ? new Color(0.6039216f, 0.6039216f, 0.6039216f) : Color.white;
	}

	public void UpdateUnselected()
	{
		SetSelect(false);
	}

	public void OnButtonClick()
	{
		// An empty slot cannot be selected.
		if(GetCharacterData() == null) return;
		SingletonMono<UIManager>.Instance.SetSelectCharacterButton(this);
		SingletonMono<UIManager>.Instance.UpdateStatUpgradeButton(this);
	}

	public CharacterData GetCharacterData()
	{
		return Singleton<DataManager>.Instance.GetCharacterData(slot);
	}
}
