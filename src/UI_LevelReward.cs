/*
 * Plays a chest-opening sequence after a level is cleared, then reveals that level's rewards.
 * OnShow hides every reward slot and effect and restarts the OnOpenBox coroutine. OnOpenBox looks
 * up the reward list for the current level id. It plays the open animation and sounds over timed
 * waits, then fills the slots. Continue returns to the Wait state and opens level mode at the last
 * level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_LevelReward : UIBase
{
	private const string openAnim = "kaixaing";
	public Animation boxObj;
	public GameObject[] Coineffect;

	public List<UI_RewardItem> rewards = new List<UI_RewardItem>();
	#region 奖励
	
	private Dictionary<GameCommon.RewardData.eRewardType, int> Rewarddict = new Dictionary<GameCommon.RewardData.eRewardType, int>();
	#endregion
	
	protected override void OnShow()
	{
		base.OnShow();
		
		for(int i = 0; i < rewards.Count; i++)
			rewards[i].gameObject.SetActive(false);
		
		for(int i=0;i<Coineffect.Length;i++)
		{
			
			Coineffect[i].SetActive(false);

		}
		
		StopCoroutine("OnOpenBox");
		StartCoroutine("OnOpenBox");
	}
	
	IEnumerator OnOpenBox()
	{
		int levelid=(GameFlow.Instance.GetState(StateType.LevelMode) as G_LevelMode).NowLevelId;
		
		
		int rewardid=RewardAssetManager.Instance.GetLevelReward(levelid);

		Rewarddict = RewardAssetManager.Instance.GetRewardList(rewardid);

		AudioController.Instance.Play(GameCommon.SoundID.OpenBox, false, 1);
		// Coineffect must hold at least three entries; only index 2 is switched on.
		Coineffect[2].SetActive(true);
		
		if(boxObj)
		{
			// ClampForever holds the box on its final open frame instead of looping or snapping
			// back.
			boxObj[openAnim].wrapMode = WrapMode.ClampForever;
			boxObj.CrossFade(openAnim,0f);
		}
		
		// The waits add up to 3.2s (0.5 + 1.7 + 1) before any reward slot appears.
		yield return new WaitForSeconds(0.5f);
		
		AudioController.Instance.Play(GameCommon.SoundID.UpCoin, true, 1);
		
		yield return new WaitForSeconds(1.7f);
		
		AudioController.Instance.Play(GameCommon.SoundID.DownCoin, true, 1);
		
		yield return new WaitForSeconds(1f);

		List<GameCommon.RewardData.eRewardType> keys = new List<GameCommon.RewardData.eRewardType>(Rewarddict.Keys);

		for(int i =0;i<rewards.Count;i++)
		{
			// Slots past the reward count stay hidden from OnShow.
			if(i<Rewarddict.Count){
				rewards[i].gameObject.SetActive(true);
				GameCommon.RewardData.eRewardType key = keys[i];
				rewards[i].SetData(Rewarddict[key], key.ToString());
			}
		}

		// Re-lays out the grid that holds the first slot, so rewards must be non-empty and
		// parented under a UIGrid.
		rewards[0].transform.parent.GetComponent<UIGrid>().Reposition();
		
		AudioController.Instance.Play(GameCommon.SoundID.ShowProps, false, AudioType.Sound);
	}
	
	public override void OnClickEventEntry(GameObject clickedObj)
	{
		base.OnClickEventEntry(clickedObj);
		
		if (clickedObj.name == "Continue")
		{
			Hide();
			GameFlow.Instance.SetState(StateType.Wait);
			UIManager.Instance.ShowUI("UI_LevelMode", UI_LevelMode.EnterMode.OpenLast);
		}
	}
}
