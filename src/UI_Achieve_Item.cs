/*
 * One achievement row. UI_Achievement.UpdateItem fills its labels and sprites, sets ID and calls
 * BtnState, which shows one of the AchieveState buttons based on AchieveAssetManager's progress
 * for ID. Clickit claims the reward for ID, shows the reward popup, raises a coin refresh event
 * and has the list screen rebuild every row.
 */
using UnityEngine;
using GameCommon;

public class UI_Achieve_Item : MonoBehaviour {

	public UILabel AchieveName;
	public UISprite[] AchieveLevel;
	public UILabel AchieveDetial;
	public UISprite Reward;
	public int rewardid;
	public UILabel RewardCount;
	public UILabel CurProgress;
	public UISprite Spritevalue;
	public UIButton[] AchieveState;
	[HideInInspector]
	public int ID;
	float progress ;
	
	void OnDisable()
	{
		
	}
	void OnEnable()
	{
	}
	void ReadData()
	{
	
	}
	/// <summary>
	/// Shows exactly one of the AchieveState buttons: index 1 while progress is below 1, index 0
	/// once progress reaches 1, index 2 at -1 (every stage drawn).
	/// </summary>
	public void BtnState()
	{
	
		progress = AchieveAssetManager.Instance.GetProgress(ID);
		// Because -1 is also below 1, the != -1 test sends it to the third branch; any other
		// negative value still lands here.
		if(progress < 1f && progress != -1)
		{		

			for(int i=0;i<AchieveState.Length;i++)
			{
				if(i!=1)
				{
					AchieveState[i].gameObject.SetActive(false);
				}

			}
			AchieveState[1].gameObject.SetActive(true);
		}
		else if(progress>=1)
		{
			for(int i=0;i<AchieveState.Length;i++)
			{
				if(i!=0)
				{
					AchieveState[i].gameObject.SetActive(false);
				}

			}
			AchieveState[0].gameObject.SetActive(true);
		}
		else if(progress == -1)
		{
			for(int i=0;i<AchieveState.Length;i++)
			{
				if(i!=2)
				{
					AchieveState[i].gameObject.SetActive(false);
				}
			}
			AchieveState[2].gameObject.SetActive(true);	
		}

	}
	public void Clickit()
	{
		AudioController.Instance.Play(SoundID.PressKey, false, AudioType.Button);
		ReadData();	
		// DrawReward runs before BtnState so the progress BtnState reads afterwards reflects the
		// claim; the rebuild after that replaces this row anyway.
		AchieveAssetManager.Instance.DrawReward(ID);

		// RewardCount.text holds the amount UpdateItem wrote from the reward list, parsed back to
		// an int for the popup.
		UI_BuySuccess.ShowImg(Reward.spriteName,int.Parse(RewardCount.text),Reward.atlas);
		UIManager.UIEventNotify(UIEventType.UpdataCoinData,true);
		BtnState();
		UIManager.Instance.GetUI("UI_Achievement").GetComponent<UI_Achievement>().instantiateItem();		
	}
}
