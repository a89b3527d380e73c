/*
 * Drives the game's startup and its top-level flow as the owner of a state machine. Start either
 * shows the intro CG and waits for an IsPlayCartoon event carrying true, or runs the OnStart
 * coroutine at once. OnStart loads assets, data tables and audio, enables this object's
 * behaviours, picks the first state and then checks the login date. Update handles tap effects,
 * the quit prompt and the stamina countdown of one point per 600 seconds, capped at five.
 * OnApplicationQuit stores the quit time, which the next new-day login uses to credit stamina
 * earned while away. The remaining methods build the player, pet, mount and boss objects and spend
 * currencies.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GameCommon;

public class GameFlow : FSMOwner<GameFlow>
{
    public static GameFlow Instance;
    /// <summary>
    /// Static, so the experience-gift prompt is raised at most once per run of the process, however
    /// often GetLogDate is called.
    /// </summary>
    private static int ExperienceGift = 0;

    public int[] loadQueue;

    public enum GameMode
    {
        Endless,
        Level,
    }

    public GameFlow.GameMode mode;
    public GameObject LocalPlayerObj { get; private set; }

    public string RecoverbloodShowtime;
    public SettlementData OneTurnData = new SettlementData();

    //秒
    private bool isover = false;
    private int starttime;
    private int nowtime;
    /// <summary>
    /// Seconds left until the next stamina point. CountDown decrements it once a second, and
    /// Recovering resets it to 600.
    /// </summary>
    private int fixedtime = 600;
    private int cutdowntime;

    /// <summary>
    /// Null when the current state's object is not a G_BaseMode.
    /// </summary>
    public G_BaseMode CurrentMode
    {
        get { return GetState(CurrentState) as G_BaseMode; }
    }

    /// <summary>
    /// Gates the start of the countdown in Update. It is cleared once the countdown starts and set
    /// again by Recovering, so the next frame restarts the countdown for the following point.
    /// </summary>
    private static bool firsttiming = true;
    public override void Awake()
    {
        Instance = this;
        base.Awake();
    }

    private void OnEvent(UIEventType eventType, object para)
    {
        // The cast throws if the event carries anything other than a bool, and a false value is
        // ignored.
        if (eventType == UIEventType.IsPlayCartoon && (bool)para)
        {
            StartCoroutine("OnStart");
            Debuger.Log("GameFlow Start...");
        }
    }

    /// <summary>
    /// With IsFirstGame 0, loading waits for the CG UI to raise IsPlayCartoon. Otherwise loading
    /// starts at once, with the handler still registered.
    /// </summary>
    public void Start()
    {
        UIManager.RegisterUIEventHander(UIEventType.IsPlayCartoon, OnEvent);
        //第一次加动画
        if (SaveDataManager.IsFirstGame == 0)
        {
            UIManager.Instance.ShowUI("UI_ShowCG", null, UIManager.UIRootType.Normal);
        }
        else
        {
            StartCoroutine("OnStart");
        }
    }

    public void GetLogDate()
    {
        // Dates are compared as DateTime.Now.Date.ToString() strings, so the stored value only
        // matches if the culture's date format is the same between runs.
        if (SaveDataManager.LastLoginDate != null)
        {
            if (SaveDataManager.LastLoginDate != DateTime.Now.Date.ToString())
            {
                SaveDataManager.LastLoginDate = DateTime.Now.Date.ToString();
                SaveDataManager.IsRecReward = 0;
                TaskAssetManager.Instance.RestartCondition();
                UI_Menu.IsloadEveryLogin = true;
                // On a new day, the stamina earned while away is credited from the saved quit
                // time.
                this.Intervaltime(false);
            }
            else
            {
                if (SaveDataManager.IsRecReward == 0)
                {
                    UI_Menu.IsloadEveryLogin = true;
                }
                if (SaveDataManager.IsBuyExperienceGift == 0 && ExperienceGift == 0)
                {
                    UI_Menu.IsloadExgift = true;
                    ExperienceGift++;
                }
                this.Intervaltime();
            }
        }
        else
        {
            // No saved date means a first launch: tasks are reset and the login reward is shown,
            // but no offline stamina is credited.
            TaskAssetManager.Instance.RestartCondition();
            SaveDataManager.LastLoginDate = DateTime.Now.Date.ToString();
            UI_Menu.IsloadEveryLogin = true;
        }
    }

    IEnumerator OnStart()
    {
        RuntimeGlobalValue.GlbDirLit = GameObject.Find("_MainLight");
        RuntimeGlobalValue.MainUICamera = FindObjectOfType<UICamera>();

        // Set before any GetData call below, so that tables are read through FileAssets.
        DataFileManager.Instance.LoadFileFunc = LoadFileFunc;
        //upgrade 
        yield return StartCoroutine(UpgradeManager.instance.Checking());
        #region Assets prepare

        // Each step waits for the previous coroutine to finish before it starts.
        yield return StartCoroutine(FileAssets.PreloadAsset());
        yield return StartCoroutine(LMAssets.PreloadAsset());
        yield return StartCoroutine(WeatherAssets.PreloadAsset());
        #endregion

        //loading
        UI_LoadingStart.OnProgress("加载中..", 0);

        //datafiles
        DataFileManager.Instance.GetData<SceneData>("SceneList");
        // Return values are not kept here; each call only requests its table in turn.
        DataFileManager.Instance.GetData<InteractConfig>("InteractConfig");
        DataFileManager.Instance.GetData<SoundData>("SoundList");
        DataFileManager.Instance.GetData<RoleData>("Role");
        DataFileManager.Instance.GetData<RoleLevelProData>("RoleLevelData");
        DataFileManager.Instance.GetData<TaskData>("TaskList");
        DataFileManager.Instance.GetData<AchieveData>("AchieveList");
        DataFileManager.Instance.GetData<MountData>("MountList");
        DataFileManager.Instance.GetData<ItemsData>("ItemsData");
        DataFileManager.Instance.GetData<PetData>("Pet");
        DataFileManager.Instance.GetData<RewardData>("RewardList");
        DataFileManager.Instance.GetData<MountData>("MountList");
        DataFileManager.Instance.GetData<LevelData>("LevelData");
        Debuger.Log("datafile ok...");

        yield return StartCoroutine(AudioAssetManager.Instance.PreLoadAsset());

        // Enables every Behaviour on this object, this one included, once loading has finished.
        Behaviour[] coms = this.gameObject.GetComponents<Behaviour>();
        foreach (Behaviour com in coms)
        {
            com.enabled = true;
        }
        // Waits one frame before the loading UI shows full progress and closes.
        yield return null;
        UI_LoadingStart.OnProgress("加载中..", 1);
        UI_LoadingStart.Close();
        EasyTouch.SetEnabled(true);

        //==========================================
        if (SaveDataManager.StoryProgress == 0)
        {
            // A StoryProgress of 0 sends a new player into the guide: level mode is set, the guide
            // is told to run before the level, and RunReady starts. Otherwise the menu opens in
            // the Wait state.
            SaveDataManager.GuideProgress = 1;
            this.mode = GameFlow.GameMode.Level;
            (GetState(StateType.GuideMode) as G_GuideMode).SetParam(G_GuideMode.EnterMode.BeforeLevel);
            SetState(StateType.RunReady);
        }
        else
        {
            UIManager.Instance.ShowUI("UI_Menu", null, UIManager.UIRootType.Normal);
            Instance.SetState(StateType.Wait);
        }




        // 登陆日期判断
        this.GetLogDate();

    }

    /// <summary>
    /// For DataFile Manager to read assetbundle file
    /// </summary>
    /// <param name="name">file name</param>
    /// <returns></returns>
    string LoadFileFunc(string name)
    {
        // Any exception while reading turns into an empty string, so a missing config reaches
        // DataFileManager as empty text.
        try { return FileAssets.LoadFile(name); }
        catch { Debuger.Log("Not Find ConfigFile=" + name); return string.Empty; }
    }

    public override void Update()
    {
        base.Update();

        //触屏特效
        if (UnityEngine.Input.GetMouseButtonDown(0))
        {
            // The tap effect appears only in the Wait state and when QALevel is nonzero.
            if (GameFlow.Instance.CurrentState != StateType.Wait || RuntimeGlobalValue.QALevel == 0) { return; }
            //屏幕坐标转化为世界坐标
            Vector3 mousePos = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
            // The effect is placed at the tap's world x and y, with z forced to 0.
            EffectAssetManager.CreateEffect("pingmu_dianji", new Vector3(mousePos.x, mousePos.y, 0), (o) =>
            {
                // An effect with no renderer on its root is destroyed at once. Otherwise every
                // renderer in it, the root included, gets render queue 3333 on its shared
                // material, which affects all objects sharing that material, and the effect is
                // removed after 0.3 s.
                if (!o.renderer)
                {
                    EffectAssetManager.DestroyEffect(o, 0);
                    return;
                }
                Renderer[] rendererarray = o.GetComponentsInChildren<Renderer>();
                foreach (Renderer item in rendererarray)
                {
                    item.renderer.sharedMaterial.renderQueue = 3333;
                }
                o.renderer.sharedMaterial.renderQueue = 3333;
                EffectAssetManager.DestroyEffect(o, 0.3f);
            });

        }

        //QUit Game
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        {
            UI_TipFrame.ShowTip("提示", "是否退出游戏?", 2, (b) =>
            {
                if (b)
                {
                    // The game quits only if the platform side answers "1".
                    JavaCommunication.Instance.Exit((x) =>
                    {
                        if (x.Equals("1"))
                        {
                            UnityEngine.Application.Quit();
                        }
                    });
                }
                else
                {
                    UIManager.Instance.CloseUI("UI_TipFrame");
                }
            });
        }

        //体力恢复时间
        if (SaveDataManager.BloodCount < 5 && firsttiming)
        {
            // Runs once per countdown: it resets to 600 s, clears the label and calls CountDown
            // every second with no initial delay. Clearing firsttiming then keeps later frames
            // from restarting it.
            fixedtime = 600; //10分钟回复一次
            RecoverbloodShowtime = null;
            CancelInvoke("CountDown");
            InvokeRepeating("CountDown", 0, 1f);
            firsttiming = false;
        }
    }

    protected override void SetUpFSM()
    {
        // Registers ten states, each under its StateType, after the base setup.
        base.SetUpFSM();
        _FSM.AddState(new G_StartState(StateType.Start));
        _FSM.AddState(new G_RunReadyState(StateType.RunReady));
        _FSM.AddState(new G_RunEndState(StateType.RunEnd));
        _FSM.AddState(new G_EndlessMode(StateType.EndlessMode));
        _FSM.AddState(new G_LevelMode(StateType.LevelMode));
        _FSM.AddState(new G_TravelMode(StateType.TravelMode));
        _FSM.AddState(new G_RewardMode(StateType.RewardMode));
        _FSM.AddState(new G_WaitState(StateType.Wait));
        _FSM.AddState(new G_GuideMode(StateType.GuideMode));
        _FSM.AddState(new G_BossMode(StateType.BossMode));
    }

    public GameObject CreateLocalPlayer(string name, int id)
    {
        // The player persists across scene loads and gets a behaviour chosen by name from the id;
        // for example, id 2 adds P2_Behaviour. The object is also kept as LocalPlayerObj.
        GameObject playerObj = PlayerAssetManager.CreatePlayer(name, ModelLoadType.Local);
        GameObject.DontDestroyOnLoad(playerObj);
        playerObj.AddComponent<PlayerAnimationController>();
        playerObj.AddComponent<Pawn>();
        playerObj.AddComponent<PathFinding>();
        playerObj.AddComponent(string.Format("P{0}_Behaviour", id));
        playerObj.AddComponent<ScenceInteractPlayerReceive>();
        Debuger.Log("进游戏时为对象添加组件");
        LocalPlayerObj = playerObj;
        return playerObj;
    }

    public GameObject CreatePetByID(int petID, Dictionary<PetEvolveData.EvolveSkill, float> skills = null)
    {
        GameObject petObj = PetAssetManager.CreatPet(PetAssetManager.Instance.GetModel(petID), ModelLoadType.LocalPet, true);
        DontDestroyOnLoad(petObj);
        PetBehaviour pb = petObj.AddComponent<PetBehaviour>();
        pb.PetID = petID;
        pb.PType = PetAssetManager.Instance.GetPetType(petID);
        pb.SkillType = PetAssetManager.Instance.GetSkillType(petID);
        pb.SkillData = PetAssetManager.Instance.GetSkillData(petID);
        pb.SkillCoolDown = PetAssetManager.Instance.GetSkillCoolDown(petID);
        pb.SkillDuration = PetAssetManager.Instance.GetSkillDuration(petID);
        // Skills passed in replace the pet's evolve skills from PetAssetManager rather than adding
        // to them.
        if (skills != null)
        {
            pb.ExtraSkills = skills;
        }
        else
        {
            pb.ExtraSkills = PetAssetManager.Instance.GetEvolveSkills(petID);
        }
        pb.IsGrounded = PetAssetManager.Instance.IsGround(petID);
        return petObj;
    }

    public GameObject CreateMountByID(int mountID, Transform parent = null)
    {
        GameObject mountObj = MountAssetManager.CreateMount(MountAssetManager.Instance.GetMountModel(mountID), ModelLoadType.Local);
        // The mount sits at its parent's origin, unrotated and at half scale. GetMountSkill must
        // return at least two entries to fill the two skill slots.
        mountObj.transform.parent = parent;
        mountObj.transform.localPosition = Vector3.zero;
        mountObj.transform.localEulerAngles = Vector3.zero;
        mountObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        mountObj.AddComponent<MountBehaviour>();
        mountObj.GetComponent<MountBehaviour>().SkillOne = MountAssetManager.Instance.GetMountSkill(mountID)[0];
        mountObj.GetComponent<MountBehaviour>().SkillTwo = MountAssetManager.Instance.GetMountSkill(mountID)[1];
        DontDestroyOnLoad(mountObj);
        return mountObj;
    }

    public GameObject CreateBoss(float posY = 3000, int id = 0, Transform parent = null)
    {
        // The boss is created at x -4, z -5 and the given height. Its collider is zero-sized and
        // offset to (0, 1.08, 0.29).
        ScenceInteractItem bossItem = ScenceInteractObjectManager.Instance.CreatItem(InteractItemType.Boss, new Vector3(-4, posY, -5), -1);
        BoxCollider bc = bossItem.GetComponent<BoxCollider>();
        bc.size = new Vector3(0, 0, 0);
        bc.center = new Vector3(0, 1.08f, 0.29f);
        bossItem.gameObject.AddComponent<BossBehaviour>();
        return bossItem.gameObject;
    }

    public static bool Pay(int PayType, int PayNum)
    {
        bool ispay = false;

        // Type 1 spends coins, 2 spends diamonds and 3 spends pet chips; any other type pays
        // nothing and returns false without a tip. Example: with 100 coins, Pay(1, 30) leaves 70
        // and returns true, while Pay(1, 150) shows the shortage tip and returns false.
        if (PayType == 1)
        {
            if (SaveDataManager.CoinCount >= PayNum)
            {
                SaveDataManager.CoinCount -= PayNum;
                ispay = true;
            }
            else
            {
                UI_TipFrame.ShowTip("余额提醒", "您的金币数量不足，请去商店购买哦！", 1, null);
            }


        }
        else if (PayType == 2)
        {
            if (SaveDataManager.DiamondCount >= PayNum)
            {
                SaveDataManager.DiamondCount -= PayNum;
                ispay = true;
            }
            else
            {
                UI_TipFrame.ShowTip("余额提醒", "您的钻石数量不足，请去商店购买哦！", 1, null);
            }
        }
        else if (PayType == 3)
        {
            if (SaveDataManager.CollectPetchip >= PayNum)
            {
                SaveDataManager.CollectPetchip -= PayNum;
                ispay = true;
            }
            else
            {
                UI_TipFrame.ShowTip("温馨提示", "您的碎片不足，努力收集吧", 1, null);
            }

        }

        // The coin display update is sent whether or not the payment went through.
        UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);

        return ispay;
    }

    public void Intervaltime(bool isonedate = true)
    {
        if (isonedate)
        {
            this.starttime = (int)DateTime.Now.TimeOfDay.TotalSeconds; //今天已过的秒数

        }
        else
        {
            // Lasttime must parse as a date, or DateTime.Parse throws. Each whole fixedtime period
            // since the quit is credited, up to the cap of 5: 2500 s away with fixedtime 600 gives
            // 4 points, taking a count of 2 to 5, not 6.
            DateTime lasttime = DateTime.Parse(SaveDataManager.Lasttime);
            TimeSpan span = (DateTime.Now - lasttime);
            if (SaveDataManager.BloodCount < 5)
            {
                int recovertime = (int)(span.TotalSeconds / fixedtime);
                SaveDataManager.BloodCount = Math.Min(5, SaveDataManager.BloodCount + recovertime);
            }
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
        }

    }

    public string Gettimetolabel()
    {
        // Null from a countdown reset until the next CountDown tick fills it.
        return this.RecoverbloodShowtime;
    }

    private void CountDown()
    {
        fixedtime--;
        // Shows minutes and seconds without zero padding: 545 s gives 9 and 5, shown as 9:5.
        this.RecoverbloodShowtime = (fixedtime / 60 % 60).ToString() + ":" + (fixedtime % 60).ToString();
        if (fixedtime <= 0)
        {
            Recovering();
        }
    }

    void Recovering()
    {
        // Below the cap, one point is added and the countdown is reset. Setting firsttiming lets
        // Update restart the timer on the next frame if stamina is still below five.
        if (SaveDataManager.BloodCount < 5)
        {
            fixedtime = 600; //10分钟回复一次
            RecoverbloodShowtime = null;
            SaveDataManager.BloodCount += 1;
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
            firsttiming = true;
        }
        else
        {
           
        }
    }

    void OnApplicationQuit()
    {
        // Written with DateTime.Now.ToString() and read back by DateTime.Parse in Intervaltime, so
        // both rely on the same culture format.
        SaveDataManager.Lasttime = DateTime.Now.ToString();
    }
}
