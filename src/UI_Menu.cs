/*
 * Runs the main menu. Each show starts OnLoadUILevel, which loads the "UI_xuanren" scene if no
 * "Zhuantai"-tagged object exists, shows the loading screen meanwhile, then opens coin and
 * settings panels and any one-off popups. After that it sets up the role preview, reward badges
 * and pet models. UIManager events toggle the menu part, switch effects and lights on quality
 * changes, and update the timed-task icon. Static flags carry login-popup requests, the guide role
 * id and the timed-task state across menu instances.
 */
using System.Collections;
using UnityEngine;

public class UI_Menu : UIBase
{
	private GameObject player;
	private GameObject PreviewCamera;
	public GameObject UI_Menu_Part;
	public GameObject XunbaoLG;
	public Transform[] Effectmanage;
	public GameObject StartButton;
	private Animation _animation;
	/// <summary>
	/// One-shot requests. OnLoadUILevel shows the matching popup once the scene is loaded and
	/// clears the flag.
	/// </summary>
	public static bool IsloadEveryLogin = false;
	public static bool IsloadExgift = false;
	public GameObject[] mask;
	public GameObject mButtonRank;
	public GameObject PetLockobj;
	public GameObject TimetaskIconbtn;
	private static bool Isshowtimeiconbtn;
	public UISprite Taskhasreward;
	public UISprite Achieventhasreward;
	/// <summary>
	/// 0 shows the default role. Any other value is passed to RoleShow as the role id.
	/// </summary>
	public static int roleidtoGuide = 0;
	public GameObject mPetModelPosition;
	public UI_Menu()
	{
	}

	protected override void Init()
	{
		base.Init();
		UIManager.RegisterUIEventHander(UIEventType.UIMenuPart, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.RegisterUIEventHander(UIEventType.UITaskPart, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.RegisterUIEventHander(UIEventType.QualityChanged, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.RegisterUIEventHander(UIEventType.NotifyTimeTaskChanged, new System.Action<UIEventType, object>(this.Onchangetimetask));
	}

	protected override void Dispose()
	{
		base.Dispose();
		UIManager.UnregisterUIEventHander(UIEventType.UIMenuPart, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.UnregisterUIEventHander(UIEventType.UITaskPart, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.UnregisterUIEventHander(UIEventType.QualityChanged, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.UnregisterUIEventHander(UIEventType.NotifyTimeTaskChanged, new System.Action<UIEventType, object>(this.Onchangetimetask));
	}

	private void Onchangetimetask(UIEventType eventType, object parma)
	{
		if (eventType == UIEventType.NotifyTimeTaskChanged)
		{
			this.SetTimebtn();
		}
	}

	private void SetTimebtn()
	{
		// -1 means no timed task. The icon only changes while the menu is showing; the flag keeps
		// the state for OnLoadUILevel.
		UI_Menu.Isshowtimeiconbtn = TmpSaveData.currentTimeNum != -1;
		// Because the flag is set before the check, OnLoadUILevel can apply the icon state even
		// when the change came while the menu was hidden.
		if (TmpSaveData.currentTimeNum != -1)
		{
			if (UIManager.Instance.IsShowing(typeof(UI_Menu).Name))
			{
				this.TimetaskIconbtn.gameObject.SetActive(true);
			}
		}
		else if (UIManager.Instance.IsShowing(typeof(UI_Menu).Name))
		{
			this.TimetaskIconbtn.gameObject.SetActive(false);
		}
	}

	private void ShowModel()
	{
		UI_Position[] components = this.mPetModelPosition.GetComponents<UI_Position>();
		for (int i = 0; i < components.Length; i++)
		{
			UI_Position position = components[i];
			// Only positions without a pet model get one, so calling this again does not create
			// duplicates.
			if (!position.IsExistModel4Pet())
			{
				position.ShowModel(UI_Position.LAYER_DEFAULT);
			}
		}
	}

	private void DestoryModel()
	{
		UI_Position[] components = this.mPetModelPosition.GetComponents<UI_Position>();
		for (int i = 0; i < components.Length; i++)
		{
			UI_Position position = components[i];
			position.DestoryModel();
		}
	}

	private void OnEvent(UIEventType eventType, object parma)
	{
		if (eventType == UIEventType.UIMenuPart && this.UI_Menu_Part != null)
		{
			// The parameter is a boxed bool and is parsed from its string form ("True" or
			// "False").
			this.UI_Menu_Part.active = bool.Parse(parma.ToString());
		}
		if (eventType == UIEventType.QualityChanged)
		{
			// Low quality hides every listed effect, the XunbaoLG object and all lights. Any other
			// value restores the effects with the particleRenderQ render queue and turns the
			// lights back on.
			if (parma.ToString() == "Low")
			{
				for (int i = 0; i < this.Effectmanage.Length; i++)
				{
					if (this.Effectmanage[i])
					{
						this.Effectmanage[i].active = false;
					}
				}
				this.XunbaoLG.active = false;
				this.EnableAllLight(false);
			}
			else
			{
				for (int j = 0; j < this.Effectmanage.Length; j++)
				{
					if (this.Effectmanage[j])
					{
						this.Effectmanage[j].renderer.material.renderQueue = this.particleRenderQ;
						this.Effectmanage[j].active = true;
					}
				}
				this.XunbaoLG.active = true;
				this.EnableAllLight(true);
			}
		}
	}

	public override void OnClickEventEntry(GameObject clickedObj)
	{
		base.OnClickEventEntry(clickedObj);
		if (clickedObj.name == "UI_Menu_StartButton")
		{
			UIManager.Instance.ShowUI("UI_SelectMode", null, UIManager.UIRootType.Normal);
		}
		else if (clickedObj.name == "UI_Menu_SelRole")
		{
			// Buttons that open another screen remove the pet models first, so the models do not
			// show over that screen. OnLoadUILevel rebuilds them when the menu shows again.
			this.DestoryModel();
			UIManager.Instance.ShowUI("UI_GiftSend", "BigGift", UIManager.UIRootType.Normal);
		}
		else if (clickedObj.name == "UI_Menu_Pets")
		{
			this.DestoryModel();
			UIManager.Instance.ShowUI("UI_GiftSend", "luxuryGift", UIManager.UIRootType.Normal);
		}
		else if (clickedObj.name == "UI_Menu_Rank")
		{
			UIManager.Instance.ShowUI("UI_Rank", null, UIManager.UIRootType.Normal);
		}
		else if (clickedObj.name == "UI_Menu_Task")
		{
			this.DestoryModel();
			UIManager.Instance.ShowUI("UI_TaskAndAchieve", "task", UIManager.UIRootType.Normal);
			JavaCommunication.Instance.OnTDEvent("点击“任务”按钮的人数", string.Empty);
		}
		else if (clickedObj.name == "UI_Menu_ChengJiu")
		{
			this.DestoryModel();
			UIManager.Instance.ShowUI("UI_Achievement", null, UIManager.UIRootType.Normal);
			JavaCommunication.Instance.OnTDEvent("点击“成就”按钮的人数", string.Empty);
		}
		else if (clickedObj.name == "UI_Menu_xunbao")
		{
			this.DestoryModel();
			UIManager.Instance.ShowUI("UI_GiftSend", "Treasure", UIManager.UIRootType.Normal);
		}
		else if (clickedObj.name == "TimetaskIconbutton")
		{
			this.DestoryModel();
			UIManager.Instance.ShowUI("UI_TaskAndAchieve", null, UIManager.UIRootType.Normal);
		}
	}

	protected override void OnShow()
	{
		base.OnShow();
		base.StartCoroutine("OnLoadUILevel");
		this.ShowBtnRank();
		this.SetTimebtn();
	}

	protected override void OnHide()
	{
		base.OnHide();
		// Pet models and the settings panel belong to the menu view, so both are removed when it
		// hides.
		this.DestoryModel();
		UIManager.Instance.CloseUI("UI_Set", false);
	}

	private void ShowBtnRank()
	{
		if (this.mButtonRank != null)
		{
			// The rank button appears only when a player name is stored and the high score is
			// above 0.
			bool active = !string.IsNullOrEmpty(SaveDataManager.EndLessModePlayerName) && SaveDataManager.HighScore > 0;
			NGUITools.SetActive(this.mButtonRank, active);
		}
	}

	private IEnumerator OnLoadUILevel()
	{
		// The "Zhuantai" tag marks an already loaded menu scene. If it is present, loading is
		// skipped and only the setup below runs.
		if (GameObject.FindGameObjectWithTag("Zhuantai") == null)
		{
			UIManager.UIEventNotify(UIEventType.UIMenuPart, false);
			UIManager.Instance.ShowUI("UI_Loading", null, UIManager.UIRootType.Normal);
            // Yielding once lets the loading screen draw before the async scene load starts.
            yield return null;
			AsyncOperation load = Application.LoadLevelAsync("UI_xuanren");
			while (true)
			{
				// The load is polled once per frame. Either isDone or full progress ends the wait.
				yield return null;
				if (load.isDone || load.progress == 1f)
				{
					UIManager.Instance.CloseUI("UI_Loading", true);
                    this.mask[0].SetActive(true);
					this.mask[1].SetActive(true);
					UIManager.UIEventNotify(UIEventType.UIMenuPart, true);
					UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
					UIManager.Instance.ShowUI("UI_Coin", null, UIManager.UIRootType.Normal);
					UIManager.Instance.ShowUI("UI_Set", null, UIManager.UIRootType.Normal);
					// The daily login popup has priority. The experience gift shows only when that
					// popup is not already open. Both need guide progress above 4.
					if (UI_Menu.IsloadEveryLogin && SaveDataManager.GuideProgress > 4)
					{
						UIManager.Instance.ShowUI("UI_EveryDayLogin", null, UIManager.UIRootType.Normal);
						UI_Menu.IsloadEveryLogin = false;
					}
					else if (UI_Menu.IsloadExgift && SaveDataManager.GuideProgress > 4 && !UIManager.Instance.IsShowing("UI_EveryDayLogin"))
					{
						UIManager.Instance.ShowUI("UI_GiftSend", "ExperienceGift", UIManager.UIRootType.Normal);
						UI_Menu.IsloadExgift = false;
					}
					break;
				}
			}
		}
		GameObject.FindGameObjectWithTag("MainCamera").transform.localPosition = new Vector3(0f, 0.45f, -2.2f);
		if (UI_Menu.roleidtoGuide == 0)
		{
			UI_Menu_PreShow.Instance.RoleShow();
		}
		else
		{
			UI_Menu_PreShow.Instance.RoleShow(UI_Menu.roleidtoGuide, 0, GlobalEnumDefine.LayerIdForPreVew);
		}
		// The pet lock overlay is hidden once guide progress is above 3 and the mode is unlocked.
		if (SaveDataManager.GuideProgress > 3 && SaveDataManager.UnlockSelmode >= 1 && this.PetLockobj != null)
		{
			this.PetLockobj.SetActive(false);
		}
		this.Taskhasreward.gameObject.SetActive(TaskAssetManager.Instance.HasRewardAllItem);
		this.Achieventhasreward.gameObject.SetActive(AchieveAssetManager.Instance.HasRewardAllItem);
		this.TimetaskIconbtn.gameObject.SetActive(UI_Menu.Isshowtimeiconbtn);
		if (RuntimeGlobalValue.QALevel == RuntimeGlobalValue.QualityLevel.Fuck)
		{
			this.EnableAllLight(false);
		}
		// The models are destroyed and then shown again, so each menu show starts with a fresh
		// set.
		this.DestoryModel();
		this.ShowModel();
		yield break;
	}

	public void Playunlock()
	{
		if (this.PetLockobj != null)
		{
			// The unlock is recorded before the animation plays. The lock object plays its "sui"
			// clip once and is destroyed after 0.7 seconds. From then on it compares equal to
			// null, so later null checks on PetLockobj skip it.
			SaveDataManager.UnlockSelmode = 1;
			this.PetLockobj.SetActive(true);
			Animation unlockAnimation = this.PetLockobj.GetComponentInChildren<Animation>();
			if (unlockAnimation["sui"] != null)
			{
				unlockAnimation["sui"].wrapMode = WrapMode.Once;
				unlockAnimation.Play("sui");
			}
			AudioController.Instance.Play(GameCommon.SoundID.Unlock, false, AudioType.Sound);
			UnityEngine.Object.Destroy(this.PetLockobj, 0.7f);
		}
	}

	private void EnableAllLight(bool enable)
	{
		// FindObjectsOfType returns lights from all loaded scenes, so this switches every active
		// light, not just the menu's own.
		Light[] lights = UnityEngine.Object.FindObjectsOfType<Light>();
		for (int i = 0; i < lights.Length; i++)
		{
			Light light = lights[i];
			light.enabled = enable;
		}
	}
}
