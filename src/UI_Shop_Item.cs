/*
 * Drives one NGUI shop tile. The shop fills it through the Set methods (title, icon sprite or
 * model, count, price badge, price and currency, food type, SDK purchase id), and a click on its
 * background sprite runs the purchase. Tiles with an SDK id above -1 buy coins or diamonds through
 * JavaCommunication.Purchase and credit SaveDataManager in its callback. Other tiles pay in game
 * currency through GameFlow.Pay for blood or food. Each Do method checks mShopType first, so at
 * most one of a branch's calls acts, and on success it updates saved counts, raises UpdataCoinData
 * and shows UI_BuySuccess.
 */
using GameCommon;
using System;
using UnityEngine;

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
        /// <summary>
        /// Serialized inspector data for one tile; the HideConditional attributes tie the inspector
        /// visibility of mImgIcon and mImgIconObj to mIsImg, and of mFoodType to mShopType being
        /// Food.
        /// </summary>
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
        /// <summary>
        /// -1 means no SDK product; OnClickEvent sends any value above -1 to the SDK purchase
        /// branch.
        /// </summary>
        public int mSDKBuyID = -1;

        [HeavyDutyInspector.HideConditional("mShopType",new int[] { (int)UI_Shop.UI_Shop2_Type.Food })]
        public GameCommon.PetFoodData.FoodType mFoodType = GameCommon.PetFoodData.FoodType.Apple;
    }

    /// <summary>
    /// Compared with the code JavaCommunication.Purchase passes to its callback; any other code
    /// credits nothing.
    /// </summary>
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

    /// <summary>
    /// Stays -1 unless SetSDKBuyID is called, and it picks the branch in OnClickEvent.
    /// </summary>
    private int mSDKBuyID = -1;//购买代码

    /// <summary>
    /// Write-only: shows or hides the model SetGameObject placed as the icon's first child, and
    /// does nothing when the icon has no child.
    /// </summary>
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
        // Only clicks on the background sprite buy, and its name must match exactly.
        if (obj.name.Equals("0_Sprite_Bg"))
        {
            if (mSDKBuyID > -1)
            {
                // Both are called, but each returns at once unless mShopType matches, so a Coin
                // tile ignores DoBuyDiamond.
                DoBuyCoin();
                DoBuyDiamond();
            }
            else
            {
                // As above, only the method matching mShopType (Blood or Food) does anything.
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
            // Removes a model left by SetGameObject so sprite and model do not both show; Destroy
            // takes effect at the end of the frame, so childCount still counts the model until
            // then.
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
            // Parenting to the icon makes the model follow the tile; position is zeroed in local
            // space, while rotation is reset in world space.
            mWeapons.transform.parent = mSpriteIcon.transform;
            mWeapons.transform.localPosition = Vector3.zero;
            mWeapons.transform.rotation = Quaternion.identity;
            mWeapons.transform.localScale = new Vector3(360f, 360f, 360f);
            // The source's name, not the clone's, is kept for UI_BuySuccess.ShowGameObject in
            // DoBuyBlood.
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
        // The badge shows only for offsets above 0, so 0 or -1 hide it; the label text is set
        // either way.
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
        // Needs a UI_Shop_Dispatcher above this item in the hierarchy; the dispatcher, not this
        // item, applies the visibility.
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

            // Coin pays with currency code 1 and Diamond with 2; RMB matches no case, so mIsDone
            // stays false and nothing is bought.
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
                // Adds the bought amount to the stock of mFoodType, which stays Apple unless
                // SetFoodType was called.
                PetAssetManager.Instance.FoodCountChanged(mFoodType, mMoneyBuyNum, false);
                UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
            }
        }
    }

    private void DoBuyBlood()
    {
        if (mShopType == UI_Shop.UI_Shop2_Type.Blood)
        {
            // Blood always charges through code 2, the same code Diamond uses in DoBuyFood,
            // whatever mMoneyType holds.
            bool isSuccess = GameFlow.Pay(2, mMoneyPayNum);
            if (isSuccess)
            {
                // Models are hidden before the success display and shown again only in its
                // completion callback.
                SetGameObjectVisible(false);
                SaveDataManager.BloodCount += mMoneyBuyNum;
                // GetIndexInParent is 0-based, so the third tile in the grid reports 3 in the
                // analytics event.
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
        // Only direct children of the grid are checked; an item nested deeper, or not found, gives
        // 0, the same as the first slot.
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
            // The credit happens in the callback, whenever the SDK answers, and mMoneyBuyNum is
            // read at that time, not at click time.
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
                    // Same flow as DoBuyDiamond, but it credits coins instead of diamonds.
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
