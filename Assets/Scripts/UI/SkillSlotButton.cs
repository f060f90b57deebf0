using UnityEngine;

public class SkillSlotButton : MonoBehaviour
{
	public UILabel label;
	SkillDataInfo skill;
	bool isReserved;

	public void SetSkillData(SkillDataInfo skillData, bool reserved)
	{
		skill = skillData;
		isReserved = reserved;
		label.text = skill.name;
	}

	// Reserves the skill's cast; on a reserved slot, cancels it.
	public void OnClick()
	{
		// The cancelled button is destroyed at the end of the frame. The reserved list is
		// refreshed in both cases.
		if(isReserved) Destroy(gameObject);
		else SingletonMono<UIManager>.Instance.AddReservedCastingSkill(skill);
		SingletonMono<UIManager>.Instance.UpdateReservedCastingSkill();
	}
}
