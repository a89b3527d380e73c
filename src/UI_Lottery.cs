/*
 * Runs a lucky-wheel draw. A click spends lucky coins, picks a weighted random prize index and
 * starts the dial turning from Update. After three seconds of spinning, each frame checks which
 * prize sprite is nearest the stop marker. Once that sprite matches the chosen index, the spin
 * stops and GetResult adds that prize to the save data. Showing the screen closes the main menu,
 * and hiding it reopens the menu, settings and coin bars. The enum order, the weight table and the
 * sprite names must line up, because one index ties them together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class UI_Lottery : UIBase
{
	public UISprite[] DrawItems;//物品集合
	public UILabel RemainTimes;//剩余次数
	public UILabel LuckycoinCount;// 幸运金币数量
	public GameObject DialObj;// 转盘
	public GameObject DrawPoint;// 停止坐标
	
	public Vector3 Minscale= new Vector3 (0.8f,0.8f,0.8f);//最小尺寸
	public Vector3 Maxscale = new Vector3(1.1f,1.1f,1.1f);//最大尺寸
	
	//权重
	static  int[] PropsWeights = new int[] 
	{
	6,7,18,28,37,48,54,65,75,85,91,100
	};

	/// <summary>
	/// Member order matches PropsWeights, so weight band i maps to member i; member names must
	/// equal the DrawItems object names that Check parses.
	/// </summary>
	enum eLotteryType
	{
		Diamond1,
		Diamond5,
		Petchip1,
		Petchip5,
		Petchip10,
		Lockycoin3,
		Ghostdrug1 ,
		Coin100,
		Coin300,
		Coin500,
		Relaydrug1,
		Shielddrug5,
	}
	
	private int expendCount = 1;//消耗的幸运金币

	private eLotteryType  type = eLotteryType.Coin100;// 最终所属类型
	
	private bool isBegin;// 是否开始旋转
	
	private float speed;// 自转速度
	
	private float amountTime = 3f;// 转的时间

	/// <summary>
	/// Filled and cleared within each Check call, mapping item index to distance from the stop
	/// marker.
	/// </summary>
	private Dictionary<int,float> DistanceList;// 位置集
	
	/// <summary>
	/// Lets Check stop the spin only once per draw; Reset sets it again.
	/// </summary>
	private bool bufferTime = true;// 允许指针转动一圈 +图标对准停止位置
	
	private  bool isStop;
	
	private int result;// 抽中的数字

	protected override void Init ()
	{
		base.Init ();
		DistanceList = new Dictionary<int, float>();
	}

	protected override void OnShow ()
	{
		base.OnShow ();

		if(transform.GetComponent<UIScaleControl>()==null)
		{
			transform.gameObject.AddComponent<UIScaleControl>();
		}
		// 让图标消失 保持最初状态
		UI_Menu_PreShow.Instance.DesCurrentMount ();

		// 关闭主界面防止点击出错 并隐藏 剩余UI
		UIManager.Instance.CloseUI("UI_Menu",false);

		// 刷新数据
		ShowUpdate ();
	} 
	
	protected override void OnHide ()
	{
		base.OnHide ();
//  隐藏舞台 显示主界面 和 其余UI		
		UIManager.Instance.ShowUI ("UI_Menu");
		UIManager.UIEventNotify(UIEventType.UIMenuPart,true);
		UIManager.Instance.ShowUI ("UI_Set");
		UIManager.Instance.ShowUI ("UI_Coin");
	}
	
	public override void OnClickEventEntry (GameObject clickedObj)
	{
		base.OnClickEventEntry (clickedObj);
		// 开始抽取
		if(clickedObj.name=="Lottery_StartButton")
		{
			// 在幸运金币大于等于消耗时
			if(SaveDataManager.LuckyCoinCount>=expendCount)
			{

				JavaCommunication.Instance.OnTDEvent("点击“幸运大轮盘”次数",string.Empty);

				// A click during a spin does nothing further, so no second coin is spent.
				if(!isBegin)
				{
					//广播事件
					GlobalEvent.NotyfyTaskChangedOther(GameCommon.TaskData.eTaskConditionType_Other.LuckyDraw,1);

					// 取得随机中奖物品
					int roll=		UnityEngine.Random.Range(0,100);
					
					// PropsWeights holds cumulative upper bounds over a roll of 0 to 99, so band
					// widths give the odds, e.g. Diamond1 is 6 in 100; roll 20 lands in 18 to 28,
					// giving result 3, Petchip5.
					for(int i=0;i<PropsWeights.Length;i++)
					{
						if (i == 0)
						{
							if (roll >= 0 && roll < PropsWeights[i])
							{
								result = i;
								break;
							}
						}
						else
						{
							if (roll >= PropsWeights[i - 1] && roll < PropsWeights[i])
							{
								result = i;
								break;
							}
						}
					}

					Debuger.LogError(result.ToString());

					// Setting isBegin here is what starts Update turning the dial.
					Reset();

					// 消耗幸运金币
					SaveDataManager.LuckyCoinCount -= expendCount;
					// 刷新幸运金币显示
					ShowUpdate();
					AudioController.Instance.Play(GameCommon.SoundID.LuckyWheelStart, true, AudioType.Sound);

				}
			}
			else
				UI_TipFrame.ShowTip("提示", "幸运金币不足");
		}
		// 返回
		else if(clickedObj.name=="Lottery_ReturnButton")
		{
			StopCoroutine("Changescale");
			// Restarting avoids two shrink sequences running at once.
			StartCoroutine("Changescale");
		}
	}
	
	//按钮按下 收缩
	IEnumerator Changescale ()
	{
		AudioController.Instance.Play(GameCommon.SoundID.UI_Back, false, AudioType.Sound);

		// Pops to Maxscale, then shrinks and fades, hiding 0.17s after the click.
		TweenScale.Begin(gameObject,0.07f,Maxscale);
		yield return new WaitForSeconds(0.07f);
		TweenScale.Begin(gameObject,0.1f,Minscale);
		TweenAlpha.Begin(gameObject,0.15f,0);
		yield return new WaitForSeconds(0.1f);
		Hide();
	}
	
	

	/// <summary>
	/// 重置
	/// </summary>
	void Reset()
	{
		// Restores the spin state for a new draw: zero speed, a three second minimum spin and a
		// fresh stop check.
		speed = 0;

		amountTime = 3f;

		isStop = false;
		
		isBegin = true;
		
		bufferTime =true;
	}

	/// <summary>
	/// 刷新显示
	/// </summary>
	void ShowUpdate()
	{
		LuckycoinCount.text = SaveDataManager.LuckyCoinCount.ToString();

		// Integer division gives whole draws left, e.g. 7 coins at cost 1 gives 7.
		RemainTimes.text = (SaveDataManager.LuckyCoinCount/expendCount).ToString();
	}
	
	/// <summary>
	/// 最终结果
	/// </summary>
	/// <returns></returns>
	IEnumerator GetResult()
	{
		// 停止缓冲
		StopCoroutine("RotateBuffer");

		AudioController.Instance.Play(GameCommon.SoundID.LuckyWheelStop, false, AudioType.Sound);
		// 开始匀速转动 几秒回来 显示结果

		yield return new WaitForSeconds(0.5f);
			 // The prize is granted half a second after the stop sound.
			 AudioController.Instance.Play(GameCommon.SoundID.ShowProps, false, AudioType.Sound);

			// 根据物品给予玩家奖励
			switch((eLotteryType)result)
			{

			// Each case adds a fixed amount to one saved counter, e.g. Coin300 adds 300 to
			// CoinCount.
			case eLotteryType.Diamond1:
				SaveDataManager.DiamondCount+=1;
				UI_TipFrame.ShowTip ("提醒", "获得：钻石1个");
				break; 
			case eLotteryType.Diamond5:
				SaveDataManager.DiamondCount+=5;
				UI_TipFrame.ShowTip ("提醒", "获得：钻石5个");
				break; 
			case eLotteryType.Petchip1:
				SaveDataManager.CollectPetchip+=1;
				UI_TipFrame.ShowTip ("提醒", "获得：宠物碎片1个");
				break;
			case eLotteryType.Petchip5:
				SaveDataManager.CollectPetchip+=5;
				UI_TipFrame.ShowTip ("提醒", "获得：宠物碎片5个");
				break;
			case eLotteryType.Petchip10:
				SaveDataManager.CollectPetchip+=10;
				UI_TipFrame.ShowTip ("提醒", "获得：宠物碎片10个");
				break;
			case eLotteryType.Lockycoin3:
				SaveDataManager.LuckyCoinCount+=3;
				UI_TipFrame.ShowTip ("提醒", "获得：幸运金币3个");
				break;
			case eLotteryType.Ghostdrug1:
				SaveDataManager.GhostDrugProCount+=1;
				UI_TipFrame.ShowTip ("提醒", "获得：幽灵药剂1个");
				break;
			case eLotteryType.Coin100:
				SaveDataManager.CoinCount+=100;
				UI_TipFrame.ShowTip ("提醒", "获得：金币100个");
				break;
			case eLotteryType.Coin300:
				SaveDataManager.CoinCount+=300;
				UI_TipFrame.ShowTip ("提醒", "获得：金币300个");
				break;
			case eLotteryType.Coin500:
				SaveDataManager.CoinCount+=500;
				UI_TipFrame.ShowTip ("提醒", "获得：金币500个");
				break;
			case eLotteryType.Relaydrug1:
				SaveDataManager.RolerelayProCount+=1;
				UI_TipFrame.ShowTip ("提醒", "获得：接力道具1个");
				break;
			case eLotteryType.Shielddrug5:
				SaveDataManager.ProtectionProCount+=5;
				UI_TipFrame.ShowTip ("提醒", "获得：护盾道具5个");
				break;

			}
	}
	
	/// <summary>
	/// 根据距离判断是否相等
	/// </summary>
	/// <returns></returns>
	bool Check()
	{
		//得到停止位置相对物品的距离
		for(int i=0;i<DrawItems.Length;i++)
		{
			// Measures to each item's first child, so every DrawItems entry needs at least one
			// child.
			DistanceList.Add(i,Vector3.Distance(DrawPoint.transform.position,DrawItems[i].transform.GetChild(0).position));
		}
		
		//升序排序
		var sortList = DistanceList.OrderBy(c => c.Value).ToList();
		
		
		//得到最近的物品位置
		KeyValuePair<int,float> minKey = sortList[0];
		
		
		//得到物品名字
		string ItemName = DrawItems[minKey.Key].name;
		
		// Turns the nearest item's object name into a prize type, with Coin100 when the name does
		// not parse; the dictionary is then cleared so the next frame starts empty.
		type = GameCommon.Utility.StringToEnum<eLotteryType>(ItemName, eLotteryType.Coin100);
	 
		// 清除数据 为下一次使用
		DistanceList.Clear();
	
		// Only a match with the rolled index ends the spin, so the dial keeps turning until the
		// chosen prize reaches the marker.
		if((int)type == result)
		{
			Debuger.LogError("true");
			return true;
		}
		
		
		return false;
	}
	
	
	void Update()
	{
		// Speed falls by 0.6 per second, so after three seconds it is -1.8 and is passed on as the
		// iTween time value.
		if(isBegin)
		{
			//匀速加速 模拟真实
			speed += -Time.deltaTime *0.6f;

			amountTime -= Time.deltaTime;

			// Aims 30 degrees clockwise past the current angle each frame, so the dial keeps
			// turning.
			iTween.RotateUpdate(DialObj,DialObj.transform.eulerAngles+new Vector3(0,0,-30),speed);
			
			// Check runs only after amountTime has passed and while bufferTime is set, so it is
			// skipped during the first three seconds.
			if(amountTime<0 && bufferTime && Check())
			{
				bufferTime = false;
				
				isBegin = false;
				
				//缓慢加速 回来
				StopCoroutine("GetResult");
				StartCoroutine("GetResult");
			}
		}
	}
	 
	 
}
