/*
 * Stamina display and spending. Init registers three UI event handlers and Dispose unregisters
 * them. GetCoinData, run on show and on each UpdataCoinData event, shows small icons for counts of
 * 1 to 5 and a big icon with a number above 5. A PlayTilieffect event spends one stamina and
 * tweens a helper object from the "Tili"-tagged object to the passed target over one second; on
 * arrival it stops background audio, plays a sound, spawns an effect and sets IsGameGo. With no
 * stamina it shows a tip instead.
 */
using UnityEngine;
using GameCommon;

public class UI_Blood : UIBase {

	public UILabel BloodCount;
	public GameObject[] SmallTili;
	public GameObject BigTili;
	public UILabel Recoverbloodtime;
	public GameObject Effect;

	private GameObject Tiliobj;
	private TweenPosition tp;
	private GameObject TiliGame;
	private GameObject tilitarget;
	 public static bool IsGameGo = false;
	protected override void Init ()
	{
		base.Init ();
		UIManager.RegisterUIEventHander(UIEventType.QualityChanged, OnQualityEvent);
		UIManager.RegisterUIEventHander(UIEventType.PlayTilieffect, OnTilieffectEvent);
		UIManager.RegisterUIEventHander(UIEventType.UpdataCoinData, OnEvent);
	}
	
	protected override void Dispose ()
	{
		base.Dispose ();
		UIManager.UnregisterUIEventHander(UIEventType.QualityChanged, OnQualityEvent);
		UIManager.UnregisterUIEventHander(UIEventType.PlayTilieffect, OnTilieffectEvent);
		UIManager.UnregisterUIEventHander(UIEventType.UpdataCoinData, OnEvent);
	}
	/// <summary>
	/// 响应体力特效事件的处理函数
	/// </summary>
	private void OnTilieffectEvent(UIEventType eventType, object parma){
		if (eventType == UIEventType.PlayTilieffect) {
			if(SaveDataManager.BloodCount>=1)
			{
			SaveDataManager.BloodCount-=1;
			UIManager.UIEventNotify(UIEventType.UpdataCoinData,true);
			// IsGo stays false from here on, and OnClickEventEntry only opens the shop while IsGo
			// is true.
			RuntimeGlobalValue.IsGo = false;
				// The event parameter must be a GameObject; its position is the tween's end point.
				tilitarget = (parma as GameObject);
				Tiliobj=GameObject.FindGameObjectWithTag("Tili");
				// TiliGame is created in OnShow, so the screen must have been shown before this
				// event; each event adds another TweenPosition to it.
				tp=TiliGame.AddComponent<TweenPosition>();
				tp.duration = 1;
				tp.from = Tiliobj.transform.position;
				tp.to = tilitarget.transform.position;
				tp.Play(true);			
				tp.SetOnFinished(()=>{
					if(AudioController.Instance.BackgroundAS!=null)
					{
						AudioController.Instance.BackgroundAS.Stop();
					}
					AudioController.Instance.Play(SoundID.HeartBoom,-1,false,AudioType.Sound);
					EffectAssetManager.CreateEffect("UI_tili_xiaohao",tilitarget.transform.position,o =>
					                                {
						if(o.renderer!=null&&o.renderer.sharedMaterial!=null)
						{
							o.renderer.sharedMaterial.renderQueue = particleRenderQ;
						}
						EffectAssetManager.DestroyEffect(o,1);
					});
					IsGameGo = true;
				});
				EffectAssetManager.CreateEffect("UI_tilizhi",TiliGame.transform,o =>
				                                {
					o.layer = GlobalEnumDefine.LayerIdFor2DUI;
				});
				
			}else{
				UI_TipFrame.ShowTip("体力","没有体力了,快去商店购买吧");
			}
			
		}
	}
	//处理特效品质修改
	private void OnQualityEvent(UIEventType eventType, object parma){
		if (eventType == UIEventType.QualityChanged) {
			// "Low" hides Effect; any other value shows it on particleRenderQ.
			if(parma.ToString()=="Low"){
				Effect.SetActive(false);
			}else{
				Effect.renderer.sharedMaterial.renderQueue = particleRenderQ;
				Effect.SetActive(true);
			}
			
		}
	}

	protected override void OnShow ()
	{
		base.OnShow ();
		if (TiliGame==null)
		{
			TiliGame=new GameObject("TiliEffect");
		}
		GetCoinData();
	}
	protected override void OnHide ()
	{
		base.OnHide ();
	}

	public override void OnClickEventEntry(GameObject clickedObj)
	{
		base.OnClickEventEntry(clickedObj);
		if (RuntimeGlobalValue.IsGo)
		{
			if(clickedObj.name.Equals("UI_Menu_BloodBtn+"))
			{
				UI_Shop.Show(UI_Shop.UI_Shop2_Type.Blood);
			}
		}
	}

	private void OnEvent(UIEventType eventType, object parma)
	{
		GetCoinData();
	}
	
	public void GetCoinData()
	{
		BloodCount.text = SaveDataManager.BloodCount.ToString();
		// With 0 or fewer every small icon is hidden; at 1 to 5 the label and big icon are hidden.
		if(SaveDataManager.BloodCount<=5)
		{
			BloodCount.active=false;
			BigTili.active = false;
			if(SaveDataManager.BloodCount==0)
			{
				for(int i = 0; i<SmallTili.Length; i++)
					SmallTili[i].active=false;
			}
			else
			{
				// Assumes SmallTili has at least five entries: a count of 3 turns on indices 0 to
				// 2, and the second loop turns off 4 down to 3.
				for (int i=0;i<SaveDataManager.BloodCount;i++)
					SmallTili[i].active=true;
				for(int i=4; i>=SaveDataManager.BloodCount; i--)
					
					SmallTili[i].active=false;
			}
			
		}
		else if (SaveDataManager.BloodCount > 5) {
			for(int i = 0; i<SmallTili.Length; i++)
				SmallTili[i].active=false;
			
			BigTili.active = true;
			BloodCount.active=true;
		}
	}

	void Update ()
	{
		// The timer shows only below 5; at exactly 5 it hides while the small icons still show.
		if(SaveDataManager.BloodCount < 5)
		{
			Recoverbloodtime.gameObject.SetActive(true);
			Recoverbloodtime.text = GameFlow.Instance.Gettimetolabel();
		}
		else{
			Recoverbloodtime.gameObject.SetActive(false);
		}

	}
}
