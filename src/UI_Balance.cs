/*
 * End-of-run results screen. OnShow reads a string-to-int results dictionary, fills the labels,
 * shows models at the pet and player positions, spawns two effects and sends a distance-bucket
 * event. Update then counts the score label up from current toward the final score, and a tap
 * finishes it at once. The menu and again buttons open the rank screen first when the last state
 * was endless mode and the rank went up. OnHide reports to task tracking, resets the counter and
 * removes the models.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCommon;

/// <summary>
/// UI_Balance.cs 
/// 游戏结算界面
/// </summary>
public class UI_Balance : UIBase {
	
	public UILabel Score;
	public UILabel Meter;
	public UILabel HighScore;
	public UILabel Coin;
	public UILabel GetNum1;
	public UILabel GetNum2;
	public GameObject BalancePanel;
	public UISprite GrayBG;
	public GameObject AgainButton;
	/// <summary>
	/// 上次分数current；本次分数：score
	/// </summary>
	private int score;
	/// <summary>
	/// Starts at 1 and is set back to 1 in OnHide, so each count-up begins at 1.
	/// </summary>
	private float current = 1;
	/// <summary>
	/// 进度条的速度
	/// </summary>
	private float speed = 5;
	
	public UI_Position[]    mPositionPets;      //宠物展示位置
	public UI_Position[]    mPositionPlayers;   //主角展示位置
	
	private void ShowMenu()
	{
		UIManager.Instance.ShowUI(typeof(UI_Menu).Name);
		UIManager.Instance.CloseUI(typeof(UI_Balance).Name, true);
		GameFlow.Instance.SetState(StateType.Wait);
	}

	private void ShowAgain()
	{
		JavaCommunication.Instance.OnTDEvent("死亡后点击“再来一次”的人数", string.Empty);
		UIManager.Instance.ShowUI(typeof(UI_Ready).Name);
		UIManager.Instance.ShowUI(typeof(UI_Coin).Name);
		UIManager.Instance.CloseUI(typeof(UI_Balance).Name, true);
		GameFlow.Instance.SetState(StateType.Wait);
	}

	private void ShowRank()
	{
		UIManager.Instance.CloseUI(typeof(UI_Balance).Name, true);
		UIManager.Instance.ShowUI(typeof(UI_Rank_Result).Name);
		
	}

	public override void OnClickEventEntry(GameObject clickedObj)
	{
		base.OnClickEventEntry(clickedObj);
		
		if (clickedObj.name == "MenuButton")
		{
			// On a rank-up in endless mode both buttons open the rank screen and return early,
			// skipping the menu or again path.
			if (GameFlow.Instance.GetLastState()==StateType.EndlessMode)
			{
				if (gameObject.GetComponent<UI_Rank_ResultData>().IsRankUp())
				{
					ShowRank();
					return;
				}
			}
			ShowMenu();
		}
		if (clickedObj.name == "AgainButton")
		{
			if (GameFlow.Instance.GetLastState()==StateType.EndlessMode)
			{
				if (gameObject.GetComponent<UI_Rank_ResultData>().IsRankUp())
				{
					ShowRank();
					return;
				}
			}
			ShowAgain();
		}
	}
	
	protected override void OnShow ()
	{
		base.OnShow ();
		ShowModel(mPositionPets);
		ShowModel(mPositionPlayers);

		if (transform.GetComponent<UIScaleControl>() == null) { transform.gameObject.AddComponent<UIScaleControl>();}

		// Activated first so a hide from an earlier showing doesn't carry over; it stays hidden
		// when GuideProgress is 9.
		AgainButton.SetActive(true);
		if (SaveDataManager.GuideProgress==9) 
		{
			AgainButton.SetActive(false);
		}
		NGUITools.SetActive(BalancePanel, true);
		// Gray background is 20 pixels larger than the screen each way, e.g. 1280x720 becomes
		// 1300x740.
		GrayBG.width =(int)NGUITools.screenSize.x+20;
		GrayBG.height = (int)NGUITools.screenSize.y+20;
		// Every renderer in each spawned effect gets particleRenderQ as its render queue.
		EffectAssetManager.CreateEffect("jiesuan_effect_01",gameObject.transform, o =>
		                                {
			foreach(Renderer renderer in o.GetComponentsInChildren<Renderer>())
			{
				renderer.material.renderQueue = particleRenderQ;
			}
		});
		EffectAssetManager.CreateEffect("UI_jiesuan_lihua_3",gameObject.transform, o =>
		                                {
			foreach(Renderer renderer in o.GetComponentsInChildren<Renderer>())
			{
				renderer.material.renderQueue = particleRenderQ;
			}
		});
		// _parameterExtend must be a Dictionary<string, int> holding finalScore, finalMeter,
		// highScore, goldCoin, petChip and luckyCoin; a missing key throws KeyNotFoundException.
		Dictionary<string, int> dicData = (Dictionary<string, int>)_parameterExtend;
		score = int.Parse(dicData["finalScore"].ToString());
		// Integer division, so the count-up to the final score takes about 3 seconds. For example,
		// a score of 900 gives a speed of 300 per second; at least 1, so a score of 0 to 2 is reached.
		speed = Mathf.Max(score / 3, 1);
		Meter.text = dicData["finalMeter"].ToString();
		HighScore.text = dicData["highScore"].ToString();
		Coin.text = dicData["goldCoin"].ToString();
		GetNum1.text = dicData["petChip"].ToString();
		GetNum2.text = dicData["luckyCoin"].ToString();
		// Only the first matching upper bound reports: 150 m sends the 200 bucket alone, and
		// anything over 1600 sends nothing.
		if(dicData["finalMeter"]<=100)
		{
			JavaCommunication.Instance.OnTDEvent("奔跑100米内死亡的人数", string.Empty);
		}
		else if(dicData["finalMeter"]<=200)
		{
			JavaCommunication.Instance.OnTDEvent("奔跑200米内死亡的人数", string.Empty);
		}
		else if(dicData["finalMeter"]<=500)
		{
			JavaCommunication.Instance.OnTDEvent("奔跑500米内死亡的人数", string.Empty);
		}
		else if(dicData["finalMeter"]<=800)
		{
			JavaCommunication.Instance.OnTDEvent("奔跑800米内死亡的人数", string.Empty);
		}
		else if(dicData["finalMeter"]<=1200)
		{
			JavaCommunication.Instance.OnTDEvent("奔跑1200米内死亡的人数", string.Empty);
		}
		else if(dicData["finalMeter"]<=1600)
		{
			JavaCommunication.Instance.OnTDEvent("奔跑1600米内死亡的人数", string.Empty);
		}
	}
	
	protected override void OnHide()
	{
		NGUITools.SetActive(BalancePanel, false);
		GameFlow.Instance.SetState(StateType.Wait);
		_parameterExtend = null;
		// Takes the last digit of the score as currently shown, e.g. 1234 gives 4; if the screen
		// hides mid count-up, it is the partial value.
		SaveDataManager.SettlementPoint = int.Parse(Score.text.Substring(Score.text.Length - 1, 1));
		GlobalEvent.NotyfyTaskChangedOther(TaskData.eTaskConditionType_Other.SettlementPoint,int.Parse(Score.text.Substring(Score.text.Length - 1, 1)));
		// Task tracking gets the full final score here, not the shown count.
		GlobalEvent.NotyfyTaskChangedOther(TaskData.eTaskConditionType_Other.RunOverHighscore, score);
		current = 1;
		DestoryModel(mPositionPets);
		DestoryModel(mPositionPlayers);
		base.OnHide();
	}

	private void  ShowModel(UI_Position[] mModels)
	{
		// A null position array is skipped; each entry shows its model on the UI layer.
		if(mModels!=null)
		{
			for (int i = 0, length = mModels.Length; i < length; i++)
			{
				mModels[i].ShowModel(UI_Position.LAYER_UI);
			}
		}			
		
	}
	private void DestoryModel(UI_Position[] mModels)
	{
		if(mModels!=null)
		{
			for (int i = 0, length = mModels.Length; i < length; i++)
			{
				mModels[i].DestoryModel();
			}
		}
		
	}
	
	private void Update()
	{
		// The count keeps its fraction, so a step under one point per frame still adds up.
		current = Mathf.MoveTowards(current, score, speed * Time.deltaTime);
		AudioController.Instance.Play(SoundID.Points,true,1);
		// A left click or tap, or reaching the target, snaps current to the score and stops audio
		// channel 1.
		if (Input.GetMouseButtonDown(0) || Mathf.Approximately(current, score))
		{
			current = score;
			AudioController.Instance.Stop(1);
		}
		Score.text = ((int)current).ToString();
	}
}
