/*
 * The character popup: shows the selected slot's unit name, blank for an empty slot, and opens or
 * closes through UIManager's animation with the extra true flag. Being open means activeSelf, so
 * Close does nothing once the popup is inactive.
 */
using UnityEngine;

public class PopupCharacter : SingletonMono<PopupCharacter>
{
	public UILabel nameLabel;

	public void Init()
	{
		CharacterData character = Singleton<DataManager>.Instance.GetCharacterData(SingletonMono<UIManager>.Instance.GetSelectedCharacterButtonIndex());
		nameLabel.text = character == null ? "" : character.unitID.ToString();
	}

	public void Open()
	{
		SingletonMono<UIManager>.Instance.PopupAnimation(transform.Find("Popup").gameObject, PopupAnimationType.Open, true);
	}

	public void Close()
	{
		if(IsOpen()) SingletonMono<UIManager>.Instance.PopupAnimation(transform.Find("Popup").gameObject, PopupAnimationType.Close, true);
	}

	public bool IsOpen()
	{
		return gameObject.activeSelf;
	}
}
