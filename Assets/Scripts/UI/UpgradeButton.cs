using UnityEngine;

public class UpgradeButton : MonoBehaviour
{
	public StatType upgradeType;
	public UILabel label;
	public UISprite icon;

	public void UpdateIcon()
	{
		// The sprite names must match the StatType names.
		icon.spriteName = upgradeType.ToString();
	}

	// The stat's name, and with showLevel the selected character's level in it.
	public void UpdateLabel(bool showLevel)
	{
		label.text = Locale.Text(upgradeType.ToString());
		int slot = SingletonMono<UIManager>.Instance.GetSelectedCharacterButtonIndex();
		CharacterData character = Singleton<DataManager>.Instance.GetCharacterData(slot);
		// stat is indexed by StatType, so it needs an entry for every stat.
		if(showLevel && character != null) label.text += " Lv." + character.stat[(int)upgradeType];
	}
}
