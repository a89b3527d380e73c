/*
 * Fills mGrid with one UI_Shop_Item per mItemData entry each time the object is enabled, and
 * destroys the grid's children when it is disabled or destroyed, so each enable builds a fresh
 * list. Items are named by their index from 0, and each takes its shop type, food type, purchase
 * id, count, picture, price and title from its data entry.
 */
using UnityEngine;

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
            // mIsImg picks between a sprite icon and a GameObject as the item's picture.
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
        // Sets the flag on every grid child, so each child needs a UI_Shop_Item component.
        for (int i = 0, l = mGrid.transform.childCount; i < l; i++)
        {
            UI_Shop_Item item = mGrid.GetChild(i).GetComponent<UI_Shop_Item>();
            item.mGameObjectVisible = isVisible;
        }
    }

    /// <summary>
    ///  清理所有实体。
    /// </summary>
    private void Clear()
    {
        for (int i = 0, l = mGrid.transform.childCount; i < l; i++)
        {
            // Destroy takes effect at the end of the frame, so the child count and the indexes
            // stay stable during this loop.
            Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }
}
