/*
 * Shows the coin and diamond totals from SaveDataManager and rereads them whenever UpdataCoinData
 * is raised, for example by UI_BuySuccess and UI_EveryDayLogin. It turns decorative effect objects
 * on or off when quality changes, and shows and closes UI_Blood together with itself. Its plus
 * buttons open the matching shop tab, but only while RuntimeGlobalValue.IsGo is true.
 */
using UnityEngine;
using GameCommon;

/// <summary>
/// 金币和钻石UI界面
/// </summary>
public class UI_Coin : UIBase
{
    /// <summary>
    /// 金币数量Label
    /// </summary>
    public UILabel CoinCount;

    /// <summary>
    /// 钻石数量Label
    /// </summary>
    public UILabel DiamondCount;

    /// <summary>
    /// Effect objects switched off on "Low" quality and on for any other quality value.
    /// </summary>
    public GameObject[] Effectmanager;
    protected override void Init()
    {
        base.Init();
        // Registered in Init and removed in Dispose, so the handlers live exactly as long as this
        // UI.
        UIManager.RegisterUIEventHander(UIEventType.QualityChanged, OnQualityEvent);
        UIManager.RegisterUIEventHander(UIEventType.UpdataCoinData, OnEvent);
        // Fills the labels once at creation, before any event arrives.
        GetCoinData();
    }

    protected override void Dispose()
    {
        base.Dispose();
        UIManager.UnregisterUIEventHander(UIEventType.QualityChanged, OnQualityEvent);
        UIManager.UnregisterUIEventHander(UIEventType.UpdataCoinData, OnEvent);
    }

    void OnQualityEvent(UIEventType eventType, object parma)
    {
        if (eventType == UIEventType.QualityChanged)
        {
            // Compares the parameter's string form; any value other than "Low" turns the effects
            // on. The first object's shared material gets particleRenderQ, which changes every
            // renderer using that material.
            if (parma.ToString() == "Low")
            {
                for (int i = 0; i < Effectmanager.Length; ++i)
                {
                    Effectmanager[i].active = false;
                }
            }
            else
            {
                Effectmanager[0].renderer.sharedMaterial.renderQueue = particleRenderQ;
                for (int i = 0; i < Effectmanager.Length; ++i)
                {
                    Effectmanager[i].active = true;
                }

            }
        }
    }

    /// <summary>
    /// Ignores the event type and parameter and always rereads both totals.
    /// </summary>
    void OnEvent(UIEventType eventType, object parma)
    {
        GetCoinData();
    }

    protected override void OnShow()
    {
        base.OnShow();
        // UI_Blood is shown and closed together with this UI.
        UIManager.Instance.ShowUI(typeof(UI_Blood).Name, null, UIManager.UIRootType.Normal);
    }

    protected override void OnHide()
    {
        base.OnHide();
        UIManager.Instance.CloseUI(typeof(UI_Blood).Name, false);
    }



    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        // When IsGo is false, the plus buttons do nothing.
        if (RuntimeGlobalValue.IsGo)
        {
            if (clickedObj.name.Equals("UI_Menu_CoinBtn+"))
            {
                UI_Shop.Show(UI_Shop.UI_Shop2_Type.Coin);
            }
            else if (clickedObj.name.Equals("UI_Menu_DiamondBtn+"))
            {
                UI_Shop.Show(UI_Shop.UI_Shop2_Type.Diamond);
            }


        }
    }

    /// <summary>
    /// 获取金币和钻石数量
    /// </summary>
    public void GetCoinData()
    {
        CoinCount.text = SaveDataManager.CoinCount.ToString();
        DiamondCount.text = SaveDataManager.DiamondCount.ToString();
    }

}
