using GameCommon;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 模式选择界面
/// </summary>
public class UI_SelectMode : UIBase
{
    public UILabel levelInfo;   // 关卡模式信息：章节、关卡
    public UILabel endlessInfo; // 无尽模式信息：排名、最高分值
    public GameObject EndlessmodeLock;//无尽关卡锁
    public List<GameObject> ClickEffects = new List<GameObject>();

    protected override void Init()
    {
        base.Init();

    }

    protected override void OnShow()
    {
        base.OnShow();

        if (SaveDataManager.GuideProgress > 3 && SaveDataManager.UnlockSelmode == 2)
        {
            if (EndlessmodeLock != null)
                EndlessmodeLock.gameObject.SetActive(false);
        }
        int curChapter = SaveDataManager.LevelProgress / 15 + 1;
        int curLevel = SaveDataManager.LevelProgress + 1;
        this.levelInfo.text = string.Format("章节：第{0}章\n关卡：{1}关", curChapter, curLevel);
        this.endlessInfo.text = string.Format("排名：{0}\n得分：{1}", SaveDataManager.HistoryHighestRank, SaveDataManager.HighScoreInEndless);
    }

    public void Playunlock()
    {
        if (EndlessmodeLock != null)
        {
            SaveDataManager.UnlockSelmode = 2;
            EndlessmodeLock.gameObject.SetActive(true);
            Animation a = EndlessmodeLock.GetComponentInChildren<Animation>();
            if (a != null)
            {
                a["sui"].wrapMode = WrapMode.Once;
                a.CrossFade("sui");
            }

            AudioController.Instance.Play(SoundID.Unlock, false, 2);
            GameObject.Destroy(EndlessmodeLock, 0.7f);
        }
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);

        // 返回
        if (clickedObj.name == "ReturnButton")
        {
            AudioController.Instance.Play(SoundID.ReturnKey, false, 6);

            Hide();

            return;
        }
        else if (clickedObj.name == "EndlessModeLock")
        {
            UIManager.Instance.ShowUI(typeof(UI_LockTip).Name, "UI_LockTip_font3", UIManager.UIRootType.Normal);
            return;
        }

        base.StopCoroutine("OnClickMode");
        base.StartCoroutine("OnClickMode", clickedObj);
    }

    
    private IEnumerator OnClickMode(GameObject clickedObj)
    {
        // 进入：关卡模式
        if (clickedObj.name == "LevelMode")
        {
            PlayClickEffect(0);
            yield return new WaitForSeconds(0.6f);

            UIManager.UIEventNotify(UIEventType.UIMenuPart, false);
            
            UIManager.Instance.CloseUI("UI_Set",false);
            UIManager.Instance.CloseUI("UI_TaskAndAchieve", false);

            UIManager.Instance.ShowUI(typeof(UI_LevelMode).Name, UI_LevelMode.EnterMode.OpenCurrent, UIManager.UIRootType.Normal);

            UIManager.Instance.CloseUI("UI_SelectMode", true);
        }

        // 进入：无尽模式
        if (clickedObj.name == "EndlessMode")
        {
            PlayClickEffect(1);
            yield return new WaitForSeconds(0.6f);

            if (string.IsNullOrEmpty(SaveDataManager.EndLessModePlayerName))
            {
                string[] names = new string[] 
                {
                    "Neo",
                    "Shadow",
                    "Roller",
                    "King",
                    "Sandy",
                    "Don",
                    "Martin",
                    "Mikey",
                    "Winston",
                    "Alex",
                    "米小涛",
                    "小跟班",
                    "随风如云",
                    "柏拉图图",
                    "路人甲",
                    "泷泽",
                    "萱萱",
                    "绯色琉璃",
                    "牛奶糖",
                    "荷包蛋",
                    "肉小瘦",
                    "棉花糖",
                    "向乞丐求面包",
                    "桐少",
                    "南笙几梦",
                    "锅大侠",
                    "战神",
                    "小海绵哟",
                    "倔强的小草",
                    "苍月",
                };
                UI_Name4Sex.ShowName("你的名字", names, delegate(string x)
                {
                    if (UI_Name.IsSensitiveTxt(x))
                    {
                        UI_TipFrame.ShowTip("提示", "不能包含敏感词汇");
                    }
                    else
                    {
                        SaveDataManager.EndLessModePlayerName = x;
                        if (!string.IsNullOrEmpty(x) && x.Length > 0)
                        {
                            EnterEndlessGame();
                        }
                    }
                });
            }
            else
            {
                EnterEndlessGame();
            }
        }

        yield return null;
    }

    private void PlayClickEffect(int idx)
    {
        if (idx >= 0 && idx < ClickEffects.Count)
        {
            ClickEffects[idx].GetComponent<ParticleSystem>().Play();
        }
    }

    private void EnterEndlessGame()
    {

        UIManager.UIEventNotify(UIEventType.UIMenuPart, false);

        UIManager.Instance.CloseUI("UI_Set",false);
        UIManager.Instance.CloseUI("UI_TaskAndAchieve", false);

        UIManager.Instance.ShowUI(typeof(UI_Ready).Name, null, UIManager.UIRootType.Normal);

        UIManager.Instance.CloseUI("UI_SelectMode", true);
    }
}

/// <summary>
/// 设置界面
/// </summary>
public class UI_Set : UIBase
{
    public Transform[] ParticalForUI;
    protected override void Init()
    {
        base.Init();
        UIManager.RegisterUIEventHander(UIEventType.QualityChanged, OnEvent);
        if(RuntimeGlobalValue.QALevel == RuntimeGlobalValue.QualityLevel.Low)
        {
            UIManager.UIEventNotify(UIEventType.QualityChanged, "Low");
        }
        else
        {
            UIManager.UIEventNotify(UIEventType.QualityChanged, "Normal");
        }
    }

    void OnEvent(UIEventType eventType, object parma)
    {
        if(eventType == UIEventType.QualityChanged)
        {
            if(parma.ToString() == "Low")
            {
                for (int i = 0; i < ParticalForUI.Length; i++)
                {
                    ParticalForUI[i].active=false;
                }
            }
            else
            {
                for (int i = 0; i < ParticalForUI.Length; i++)
                {
                    ParticalForUI[i].active=true;
                }
            }
        }
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);

        if (clickedObj.name == "UI_Menu_Set")
        {
            UIManager.Instance.ShowUI(typeof(UI_Quality).Name, null, UIManager.UIRootType.Normal);
            return;
        }

        if (clickedObj.name == "UI_Menu_LiBao1")
        {
            UIManager.Instance.ShowUI(typeof(UI_TestPage).Name, null, UIManager.UIRootType.Normal);    
            return;
        }
        if (clickedObj.name == "UI_Menu_LiBao2")
        {
            SaveDataManager.DiamondCount += 99999;
            SaveDataManager.CoinCount += 99999;
            for (int i = 1; i < 8; i++)
            {
                SaveDataManager.SetFoodCount(i, SaveDataManager.GetFoodCount(i) + 999);
            }
            UI_TipFrame.ShowTip("提示", "领取99999钻和99999金币以及食物各999");
            
            return;
        }
        if (clickedObj.name == "UI_Menu_Lottery")
        {
            UIManager.Instance.CloseAllUI(false);
            UIManager.Instance.ShowUI(typeof(UI_Lottery).Name, null, UIManager.UIRootType.Normal);
            return;
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    protected override void Dispose()
    {
        base.Dispose();

        UIManager.UnregisterUIEventHander(UIEventType.QualityChanged, OnEvent);
    }
}

/// <summary>
/// 礼包界面。
/// </summary>
public class UI_Shop : UIBase
{
    public enum UI_Shop2_Type
    {
        Coin,
        Diamond,
        Blood,
        Food
    }

    [SerializeField]
    private UIToggle[] mToggle;
    [SerializeField]
    private GameObject[] mParticleFire;

    private UI_Shop2_Type mShopType;
    private int LAYER_PARTICLE_BACK = 3004;
    private int LAYER_PARTICLE_FRONT = 3017;

    public static void Show(UI_Shop2_Type type)
    {
        if (UIManager.Instance.IsShowing(typeof(UI_Shop).Name))
        {
            UI_Shop mUI_Shop2 = UIManager.Instance.GetUI(typeof(UI_Shop).Name) as UI_Shop;
            mUI_Shop2.mShopType = type;
            mUI_Shop2.EnableToggle();
        }
        else
        {
            UIManager.Instance.CloseAllUI(false);
            UIManager.Instance.ShowUI(typeof(UI_Shop).Name, type, UIManager.UIRootType.Normal);
        }
    }

    protected override void Init()
    {
        base.Init();
    }

    protected override void OnShow()
    {
        base.OnShow();
        InitParams();
        EnableToggle();
        SetParticleFireVisible(true);

        UIManager.Instance.ShowUI(typeof(UI_Coin).Name, null, UIManager.UIRootType.Normal);
    }

    protected override void OnHide()
    {
        base.OnHide();
        RestartUI();
        Clear();
    }

    protected override void Dispose()
    {
        base.Dispose();
    }

    public void SetParticleFireVisible(bool isVisible)
    {
        if (isVisible)
        {
            for (int i = 0, l = mParticleFire.Length; i < l; i++)
            {
                mParticleFire[i].SetActive(isVisible);
                mParticleFire[i].gameObject.renderer.sharedMaterial.renderQueue = LAYER_PARTICLE_BACK;
            }
        }
        else
        {
            for (int i = 0, l = mParticleFire.Length; i < l; i++)
            {
                mParticleFire[i].SetActive(isVisible);
            }
        }
    }

    private void Clear()
    {
    }

    private void EnableToggle()
    {
        mToggle[(int)mShopType].startsActive = true;
        mToggle[(int)mShopType].value = true;
    }

    // 重启上一个UI。
    private void RestartUI()
    {
        if (mShopType == UI_Shop2_Type.Food)
        {
            UIManager.Instance.ShowUI(typeof(UI_Pets).Name, null, UIManager.UIRootType.Normal);
        }
        else
        {
            UIManager.UIEventNotify(UIEventType.UIMenuPart, true);
            UIManager.Instance.ShowUI(typeof(UI_Menu).Name, null, UIManager.UIRootType.Normal);
        }
        UIManager.Instance.ShowUI(typeof(UI_Set).Name, null, UIManager.UIRootType.Normal);
        UIManager.Instance.ShowUI(typeof(UI_Coin).Name,null,UIManager.UIRootType.Normal);
    }

    private void InitParams()
    {
        if (this._parameterExtend != null)
        {
            mShopType = (UI_Shop2_Type)(int)this._parameterExtend;
        }
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);

        if (clickedObj.name.Equals("ReturnButton"))
        {
            AudioController.Instance.Play(SoundID.ReturnKey, false, 6);
            UIManager.Instance.CloseUI(typeof(UI_Shop).Name, true);
        }
    }
}

/// <summary>
/// UI_Shop分发器。
/// </summary>
public class UI_Shop_Dispatcher : MonoBehaviour
{
    // 网格组件。
    [SerializeField]
    private UIGrid mGrid;
    // 预制实体。
    [SerializeField]
    private GameObject mItem;
    // 数据。
    [SerializeField]
    private UI_Shop_Item.UI_Shop2_ItemData[] mItemData;

    private void OnEnable()
    {
        int mItemIndex = 0;

        // 实例化UI_Shop_Item
        foreach (UI_Shop_Item.UI_Shop2_ItemData mData in mItemData)
        {
            GameObject mEntity = NGUITools.AddChild(mGrid.gameObject, mItem);
            mEntity.name = (mItemIndex++).ToString();
            // UI_Shop_Item：设置
            UI_Shop_Item mItemEntity = mEntity.GetComponent<UI_Shop_Item>();
            mItemEntity.SetShopType(mData.mShopType);
            mItemEntity.SetFoodType(mData.mFoodType);
            mItemEntity.SetSDKBuyID(mData.mSDKBuyID);
            mItemEntity.SetCount(mData.mImgNum);
            if (mData.mIsImg)
            {
                mItemEntity.SetIcon(mData.mImgIcon);
            }
            else
            {
                mItemEntity.SetGameObject(mData.mImgIconObj);
            }
            mItemEntity.SetMoney(mData.mImgMoney, mData.mMoneyPayNum, mData.mMoneyBuyNum, mData.mMoneyType);
            mItemEntity.SetPriceOffset(mData.mPriceOffset);
            mItemEntity.SetTitle(mData.mImgTitle);
        }

        // UI排列。
        mGrid.Reposition();
    }

    private void OnDisable()
    {
        Clear();
    }

    private void OnDestroy()
    {
        Clear();
    }

    public void SetGameObjectVisible(bool isVisible)
    {
        for (int i = 0, l = mGrid.transform.childCount; i < l; i++)
        {
            UI_Shop_Item mItem = mGrid.GetChild(i).GetComponent<UI_Shop_Item>();
            mItem.mGameObjectVisible = isVisible;
        }
    }

    /// <summary>
    ///  清理所有实体。
    /// </summary>
    private void Clear()
    {
        for (int i = 0, l = mGrid.transform.childCount; i < l; i++)
        {
            Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }
}

/// <summary>
/// UI_Shop_Item。
/// </summary>
public class UI_Shop_Item : MonoBehaviour
{
    /// <summary>
    /// 预设UI_Shop_Item的数据。
    /// </summary>
    [Serializable]
    public class UI_Shop2_ItemData
    {
        public enum MoneyType
        {
            RMB,
            Diamond,
            Coin
        }
        public string mImgTitle;
        public bool mIsImg;
        [HeavyDutyInspector.HideConditional("mIsImg", true)]
        public string mImgIcon;
        [HeavyDutyInspector.HideConditional("mIsImg", false)]
        public GameObject mImgIconObj;
        public UI_Shop.UI_Shop2_Type mShopType;
        public string mImgNum;
        public float mPriceOffset;
        public string mImgMoney;
        public MoneyType mMoneyType;
        public int mMoneyPayNum;
        public int mMoneyBuyNum;
        public int mSDKBuyID = -1;

        [HeavyDutyInspector.HideConditional("mShopType",new int[] { (int)UI_Shop.UI_Shop2_Type.Food })]
        public GameCommon.PetFoodData.FoodType mFoodType = GameCommon.PetFoodData.FoodType.Apple;
    }

    private const int RESULT_BUY_SUCCESS = 1;

    [SerializeField]
    private UISprite mSpriteTitle;
    [SerializeField]
    private UISprite mSpriteIcon;
    [SerializeField]
    private UISprite mSpriteCount;
    [SerializeField]
    private UISprite mSpritePriceOffset;
    [SerializeField]
    private UILabel mLabelPriceOffset;
    [SerializeField]
    private UISprite mSpriteMoney;

    // 价格。
    private int mMoneyPayNum;
    // 购买数量。
    private int mMoneyBuyNum;
    // 抵价。
    private float mBuyOffset;
    // 金额类型。
    private UI_Shop_Item.UI_Shop2_ItemData.MoneyType mMoneyType;

    // UI_Shop的类型。
    private UI_Shop.UI_Shop2_Type mShopType;
    private GameCommon.PetFoodData.FoodType mFoodType = GameCommon.PetFoodData.FoodType.Apple;

    private string mGameObjectName;

    private int mSDKBuyID = -1;//购买代码

    public bool mGameObjectVisible
    {
        set
        {
            if (mSpriteIcon.transform.childCount > 0)
            {
                mSpriteIcon.transform.GetChild(0).gameObject.SetActive(value);
            }
        }
    }

    /// <summary>
    /// 点击事件。
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        if (obj.name.Equals("0_Sprite_Bg"))
        {
            if (mSDKBuyID > -1)
            {
                DoBuyCoin();
                DoBuyDiamond();
            }
            else
            {
                DoBuyBlood();
                DoBuyFood();
            }
        }
    }

    #region SetFunction
    /// <summary>
    /// 设置UI_Shop的类型。
    /// </summary>
    /// <param name="mShopType">UI_Shop的类型。</param>
    public void SetShopType(UI_Shop.UI_Shop2_Type mShopType)
    {
        this.mShopType = mShopType;
    }

    /// <summary>
    /// 设置标题。
    /// </summary>
    /// <param name="img"></param>
    public void SetTitle(string img)
    {
        mSpriteTitle.spriteName = img;
        mSpriteTitle.MakePixelPerfect();
    }

    /// <summary>
    /// 设置图标。
    /// </summary>
    /// <param name="img"></param>
    public void SetIcon(string img)
    {
        mSpriteIcon.spriteName = img;
        mSpriteIcon.MakePixelPerfect();
        if (mSpriteIcon.transform.childCount > 0)
        {
            Destroy(mSpriteIcon.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// 设置图标，使用资源obj，隐藏mSpriteIcon。
    /// </summary>
    /// <param name="obj"></param>
    public void SetGameObject(GameObject obj)
    {
        // 设置mWeapons
        if (obj != null)
        {
            // 隐藏精灵组件
            mSpriteIcon.spriteName = null;
            // 实例化实体
            GameObject mWeapons = Instantiate(obj) as GameObject;
            mWeapons.transform.parent = mSpriteIcon.transform;
            mWeapons.transform.localPosition = Vector3.zero;
            mWeapons.transform.rotation = Quaternion.identity;
            mWeapons.transform.localScale = new Vector3(360f, 360f, 360f);
            mGameObjectName = obj.name;
        }
    }

    /// <summary>
    /// 设置食物类型
    /// </summary>
    /// <param name="type"></param>
    public void SetFoodType(GameCommon.PetFoodData.FoodType type)
    {
        mFoodType = type;
    }

    /// <summary>
    /// 设置数量。
    /// </summary>
    /// <param name="img"></param>
    public void SetCount(string img)
    {
        mSpriteCount.spriteName = img;
        mSpriteCount.MakePixelPerfect();
    }

    /// <summary>
    /// 设置抵价。
    /// </summary>
    /// <param name="offset"></param>
    public void SetPriceOffset(float offset)
    {
        NGUITools.SetActive(mSpritePriceOffset.gameObject, offset > 0);
        mLabelPriceOffset.text = offset.ToString();
        mBuyOffset = offset;
    }

    /// <summary>
    /// 设置金额。
    /// </summary>
    /// <param name="img"></param>
    /// <param name="pay">价格。</param>
    /// <param name="buycount">购买数量。</param>
    public void SetMoney(string img,int pay, int buycount, UI_Shop_Item.UI_Shop2_ItemData.MoneyType mMoneyType)
    {
        // 设置图标
        mSpriteMoney.spriteName = img;
        // 按原图像素对 UISprite 的大小进行调整。
        mSpriteMoney.MakePixelPerfect();
        // 设置购买数量。
        mMoneyBuyNum = buycount;
        // 设置实价。
        mMoneyPayNum = pay;
        // 设置货币类型。
        this.mMoneyType = mMoneyType;
    }

    /// <summary>
    /// 设置购买代码。
    /// </summary>
    /// <param name="mBuyID"></param>
    public void SetSDKBuyID(int mBuyID)
    {
        mSDKBuyID = mBuyID;
    }
    #endregion

    #region Method
    /// <summary>
    /// 设置所有商品实体的显示状态。
    /// </summary>
    private void SetGameObjectVisible(bool isVisible)
    {
        UI_Shop_Dispatcher dispatcher = NGUITools.FindInParents<UI_Shop_Dispatcher>(gameObject);
        dispatcher.SetGameObjectVisible(isVisible);
    }

    /// <summary>
    /// 购买食物。
    /// </summary>
    private void DoBuyFood()
    {
        if (mShopType == UI_Shop.UI_Shop2_Type.Food)
        {
            bool mIsDone = false;

            switch (mMoneyType)
            {
                case UI_Shop_Item.UI_Shop2_ItemData.MoneyType.Coin:
                    mIsDone = GameFlow.Pay(1, mMoneyPayNum);
                    break;
                case UI_Shop_Item.UI_Shop2_ItemData.MoneyType.Diamond:
                    mIsDone = GameFlow.Pay(2, mMoneyPayNum);
                    break;
            }

            if (mIsDone)
            {
                UI_BuySuccess.ShowImg(mSpriteIcon.spriteName, mMoneyBuyNum);
                PetAssetManager.Instance.FoodCountChanged(mFoodType, mMoneyBuyNum, false);
                UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
            }
        }
    }

    private void DoBuyBlood()
    {
        if (mShopType == UI_Shop.UI_Shop2_Type.Blood)
        {
            bool isSuccess = GameFlow.Pay(2, mMoneyPayNum);
            if (isSuccess)
            {
                SetGameObjectVisible(false);
                SaveDataManager.BloodCount += mMoneyBuyNum;
                int index = GetIndexInParent() + 1;
                JavaCommunication.Instance.OnTDEvent("商城内购买第" + index + "个体力商品的次数");
                UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);

                UI_BuySuccess.ShowGameObject(mMoneyBuyNum, mGameObjectName, delegate()
                {
                    SetGameObjectVisible(true);
                });
            }
        }
    }

    //获取商品属于父节点下的第几个位置
    private int GetIndexInParent()
    {
        UIGrid grid = NGUITools.FindInParents<UIGrid>(gameObject);
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            if (grid.transform.GetChild(i).gameObject == this.gameObject)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// 购买钻石。
    /// </summary>
    private void DoBuyDiamond()
    {
        if (mShopType == UI_Shop.UI_Shop2_Type.Diamond)
        {
            JavaCommunication.Instance.Purchase(mSDKBuyID, delegate(int o)
            {
                if (o == RESULT_BUY_SUCCESS)
                {
                    SaveDataManager.DiamondCount += mMoneyBuyNum;
                    UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);

                    // 显示动画
                    UI_BuySuccess.ShowImg(mSpriteIcon.spriteName, mMoneyBuyNum);
                }
            });
        }
    }

    /// <summary>
    /// 购买金币。
    /// </summary>
    private void DoBuyCoin()
    {
        if (mShopType == UI_Shop.UI_Shop2_Type.Coin)
        {
            JavaCommunication.Instance.Purchase(mSDKBuyID, delegate(int o)
            {
                if (o == RESULT_BUY_SUCCESS)
                {
                    SaveDataManager.CoinCount += mMoneyBuyNum;
                    UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);

                    // 显示动画
                    UI_BuySuccess.ShowImg(mSpriteIcon.spriteName, mMoneyBuyNum);
                }
            });
        }
    }
    #endregion
}

/// <summary>
/// CG界面
/// </summary>
public class UI_ShowCG : UIBase
{
    public UITexture CGPhoto;
    private TweenAlpha ta;
    private int SoftCg;
    public List<Texture2D> CGPhotoNameList = new List<Texture2D>();
    public UISprite Aside;
    public UISprite RefeshWhite;
    public UILabel AsideOne;
    public UILabel AsideTwo;
    public UILabel AsideThree;
    private int index;

    private const string firstStr = "哥哥说，书中的世界里，有一个神奇的娃娃。";
    private const string secondStr = "对着娃娃许愿，就可以实现美好的愿望。";
    private const string thirdStr = "可愿望，那是什么呢。。。";

    protected override void OnShow()
    {
        base.OnShow();
        StartCoroutine("ControlAlpha");
    }


    IEnumerator ControlAlpha()
    {
        while (SoftCg < 3)
        {
            CGPhoto.mainTexture = CGPhotoNameList[SoftCg];
            ta = TweenAlpha.Begin(CGPhoto.gameObject, 1.0f, 1.0f);
            yield return new WaitForSeconds(2.5f);
            TweenAlpha.Begin(CGPhoto.gameObject, 2.0f, 0.0f);
            yield return new WaitForSeconds(2);
            SoftCg += 1;
        }
        if (SoftCg >= 3)
        {
            CGPhoto.gameObject.SetActive(false);
            StartCoroutine("WaitForAside");
        }
    }




    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if (clickedObj.name == "ReturnButton")
        {
            StopCoroutine("WaitForAside");
            StopCoroutine("ControlAlpha");
            UIManager.Instance.CloseUI("UI_ShowCG", true);
        }
        if (clickedObj.name == "Background")
        {
            if (SoftCg < 3)
            {
                StopCoroutine("ControlAlpha");
                CGPhoto.alpha = 0;
                SoftCg++;
                StartCoroutine("ControlAlpha");
            }
            else
            {
                UIManager.Instance.CloseUI("UI_ShowCG", true);
            }


        }
    }

    IEnumerator WaitForAside()
    {
        float alphaDuration = 1.0f;
        TweenAlpha.Begin(Aside.gameObject, 0.25f, 1.0f);
        TweenAlpha.Begin(AsideOne.gameObject, 0, 0);
        TweenAlpha.Begin(AsideTwo.gameObject, 0, 0);
        TweenAlpha.Begin(AsideThree.gameObject, 0, 0);
        yield return new WaitForSeconds(0.25f);
        TweenAlpha.Begin(AsideOne.gameObject, alphaDuration, 1.0f);
        yield return new WaitForSeconds(1);
        TweenAlpha.Begin(AsideTwo.gameObject, alphaDuration, 1.0f);
        yield return new WaitForSeconds(1);
        TweenAlpha.Begin(AsideThree.gameObject, alphaDuration, 1.0f);
        yield return new WaitForSeconds(1.6f);
        TweenAlpha.Begin(AsideOne.gameObject, alphaDuration, 0.0f);
        yield return new WaitForSeconds(1);
        TweenAlpha.Begin(AsideTwo.gameObject, alphaDuration, 0.0f);
        yield return new WaitForSeconds(1);
        TweenAlpha.Begin(AsideThree.gameObject, alphaDuration, 0.0f);
        yield return new WaitForSeconds(1);
        RefeshWhite.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        UIManager.Instance.CloseUI("UI_ShowCG", true);
    }

    IEnumerator WaitForAside_Tmp()
    {
        TweenAlpha.Begin(Aside.gameObject, 1f, 1.0f);
        
        yield return new WaitForSeconds(0.5f);

        UILabel label_first = Aside.transform.GetChild(0).GetComponent<UILabel>();
        UILabel label_second = Aside.transform.GetChild(1).GetComponent<UILabel>();
        UILabel label_third = Aside.transform.GetChild(2).GetComponent<UILabel>();

        index = 0;
        while (index < firstStr.Length)
        {
            yield return new WaitForSeconds(0.1f);
            label_first.text = getStrByIndex(label_first.text, firstStr, index);
            index += 1;
        }

        index = 0;
        while (index < secondStr.Length)
        {
            yield return new WaitForSeconds(0.1f);
            label_second.text = getStrByIndex(label_second.text, secondStr, index);
            index += 1;
        }

        index = 0;
        while (index < thirdStr.Length)
        {
            yield return new WaitForSeconds(0.1f);
            label_third.text = getStrByIndex(label_third.text, thirdStr, index);
            index += 1;
        }

        yield return new WaitForSeconds(1.0f);
        RefeshWhite.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        UIManager.Instance.CloseUI("UI_ShowCG", true);
    }

    private string getStrByIndex(string curStr, string str, int index)
    { 
        if(str.Length <= 0)
            return string.Empty;

        return curStr + str.Substring(index, 1);
    }

    protected override void OnHide()
    {
        base.OnHide();
        StopCoroutine("WaitForAside");
        if (SaveDataManager.IsFirstGame == 0)
        {
            UIManager.UIEventNotify(UIEventType.IsPlayCartoon, true);
            SaveDataManager.IsFirstGame = 1;
        }

    }
}
