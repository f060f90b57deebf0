/*
 * A skill row that shows name and level and buys the next level with gold.
 */
using UnityEngine;

public class SkillItemButton : MonoBehaviour
{
	public UILabel title;
	SkillDataInfo skill;

	public void SetSkillData(SkillDataInfo skillData)
	{
		skill = skillData;
		title.text = skill.name + " Lv." + skill.level;
	}

	public void OnClickUpgrade()
	{
		// Costs (level + 1) × 100: 100 gold to learn level 1, 200 for level 2. A shortfall opens
		// Purchase2 and leaves the level unchanged.
		if(!Singleton<DataManager>.Instance.DecreaseAsset(AssetType.Gold, (skill.level + 1) * 100))
		{
			SingletonMono<UIManager>.Instance.ShowPopup(PopupType.Purchase2, this);
			return;
		}
		skill.level++;
		Singleton<DataManager>.Instance.SaveToPrefab();
		SingletonMono<UIManager>.Instance.UpdateView();
	}
}
