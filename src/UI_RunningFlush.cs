using UnityEngine;
using GameCommon;

/// <summary>
/// Flash shown when a pet's power starts in a run (PetSkillControl): the skill pet's clear-screen
/// skill (PetType.Skill) or the mount ride (PetType.Mount), with that pet's skill name. It hides itself
/// after showTime seconds.
/// </summary>
public class UI_RunningFlush : UI_RunningTip
{
	public GameObject skillFlush;	//技能宠物闪屏
	public GameObject mountFlush;	//坐骑宠物闪屏
	public UILabel skillName;		//技能名称
	public float showTime = 1f;		//显示时间

	protected override void OnShow()
	{
		base.OnShow();
		PetType type = (PetType)_parameterExtend;
		skillFlush.SetActive(type == PetType.Skill);
		mountFlush.SetActive(type == PetType.Mount);

		// The pet of that kind among the three slots in use.
		skillName.text = string.Empty;
		for (int pos = 1; pos <= 3; pos++)
		{
			int id = PetAssetManager.Instance.GetPetIDInPos(pos);
			if (id != 0 && PetAssetManager.Instance.GetPetType(id) == type)
			{
				skillName.text = PetAssetManager.Instance.GetSkillName(id);
				break;
			}
		}

		HideAfter(showTime);
	}
}
