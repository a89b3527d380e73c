using UnityEngine;

/// <summary>
/// One reward slot of the level panels (UI_LevelReady, UI_LevelReward): the reward's icon and count.
/// </summary>
public class UI_RewardItem : MonoBehaviour
{
	public UISprite icon;	//奖励图标, named after the RewardData.eRewardType (Coin, Diamond, Milk ...)
	public UILabel count;	//奖励数量

	/// <summary>
	/// count: how many; type: the RewardData.eRewardType name, which is also the icon's sprite name.
	/// </summary>
	public void SetData(int num, string type)
	{
		icon.spriteName = type;
		icon.MakePixelPerfect();
		count.text = "X" + num;
	}
}
