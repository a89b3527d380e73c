/*
 * Achievement list screen. Init loads the row prefab once. OnShow, and every reward claim from a
 * row, calls instantiateItem, which destroys existing rows and calls UpdateItem to add one row per
 * achievement, name it by progress and fill it in. Showing sends UIMenuPart false and hiding sends
 * it true. The return button plays a grow, shrink and fade coroutine, then hides this screen and
 * shows the menu, settings and coin screens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameCommon;

public class UI_Achievement : UIBase {
	public GameObject achieveGrid;
	List<GameObject> achieveItem = new List<GameObject>();
	GameObject goAch;

	float progress;
	public Vector3 Minscale = new Vector3 (0.8f,0.8f,0.8f);
	public Vector3 Maxscale = new Vector3 (1.1f,1.1f,1.1f);
	protected override void Init()
	{
		base.Init();
		goAch = AssetLoader.Instance.LoadPreAsset("AchieveItems");
	}

	protected override void OnShow()
	{
		base.OnShow();
		if (transform.GetComponent<UIScaleControl>() == null) { transform.gameObject.AddComponent<UIScaleControl>();}
		instantiateItem();	
		UIManager.UIEventNotify (UIEventType.UIMenuPart, false);
	}
	public override void OnClickEventEntry(GameObject clickedObj)
	{
		base.OnClickEventEntry(clickedObj);

		if (clickedObj.name == "ReturnButton") 
		{
			AudioController.Instance.Play(SoundID.ReturnKey, false, AudioType.Button);
			// Stopping by name first makes a second click restart the animation instead of running
			// two copies.
			StopCoroutine("Changescale");
			StartCoroutine("Changescale");
		}
	}
	IEnumerator Changescale()
	{
		AudioController.Instance.Play(SoundID.UI_Back, false, AudioType.Sound);	
		// Grows to Maxscale over 0.07 s, then shrinks toward Minscale over 0.1 s while alpha fades
		// to 0 over 0.15 s; Hide runs after the 0.1 s wait, before the fade's full length.
		TweenScale.Begin(base.gameObject, 0.07f, Maxscale);
		yield return new WaitForSeconds(0.07f);
		TweenScale.Begin(base.gameObject, 0.1f, Minscale);
		TweenAlpha.Begin(base.gameObject,0.15f,0f);
		yield return new WaitForSeconds(0.1f);	
		Hide();
		UIManager.Instance.ShowUI(typeof(UI_Menu).Name);
		UIManager.Instance.ShowUI(typeof(UI_Set).Name);
		UIManager.Instance.ShowUI(typeof(UI_Coin).Name);
	}
	protected override void OnHide()
	{
		base.OnHide();
		UIManager.UIEventNotify (UIEventType.UIMenuPart, true);
	}
	public void instantiateItem()
	{
		// UpdateItem indexes achieveItem[i] with its loop index, so the list must be empty before
		// it runs; the else branch clears it and destroys the old rows first.
		if (achieveItem.Count == 0) 
		{
			UpdateItem ();
		} 
		else 
		{
			achieveItem.Clear();
			for (int i = 0; i < achieveGrid.transform.GetChildCount(); i++) {
				Destroy (achieveGrid.transform.GetChild(i).gameObject);
			}
			UpdateItem();
		}
	}
	public void UpdateItem()
	{
		for (int i = 0; i < AchieveAssetManager.Instance.GetListCount(); i++) 
		{

			UI_Achieve_Item ach = NGUITools.AddChild(achieveGrid,goAch).GetComponent<UI_Achieve_Item>();

			progress = AchieveAssetManager.Instance.GetProgress(i);
			if(progress>=1)
			{
				achieveItem.Add(ach.gameObject);
				// Rows at progress 1 or more are named "0", others by one-based index: achievement
				// 2 at 0.4 is named "3".
				achieveItem[i].name="0";
			}
			else
			{
				achieveItem.Add(ach.gameObject);
				achieveItem[i].name = (i+1).ToString();
			}


			ach.ID=i;
			ach.AchieveName.text = AchieveAssetManager.Instance.GetName(i);
			ach.AchieveDetial.text =AchieveAssetManager.Instance.GetDetails(i) ;
			int type = AchieveAssetManager.Instance.GetType(i);
			// Enables type-1 level sprites: type 3 turns on AchieveLevel[0] and [1]; type 1 or
			// below turns on none.
			for(int j=0;j<type-1;j++)
			{
				ach.AchieveLevel[j].enabled =true;	
			}

			Dictionary<RewardData.eRewardType,int> rewardList = RewardAssetManager.Instance.GetRewardList(AchieveAssetManager.Instance.GetRewardID(i));
				// With several reward entries, the last one iterated sets both the count and the
				// sprite.
				foreach(KeyValuePair<RewardData.eRewardType,int> item in rewardList)
				{
						ach.RewardCount.text = item.Value.ToString();
						ach.Reward.spriteName=item.Key.ToString();		
				}
		

			// Percent is clamped to 0..100 and rounded up, e.g. 0.423 gives 43 and -1 gives 0,
			// while the fill bar gets the raw value.
			ach.CurProgress.text=Mathf.CeilToInt(Mathf.Clamp01(progress) * 100).ToString();
		
			ach.Spritevalue.fillAmount = progress;

			ach.BtnState();
		}
		achieveGrid.GetComponent<UIGrid>().Reposition();
		achieveGrid.GetComponent<UIGrid>().repositionNow = true;
	}

}
