/*
 * Shop screen with one toggle per UI_Shop2_Type tab, picked by using the enum's integer value as
 * the index into mToggle. Show switches the tab in place when the shop is already up; otherwise it
 * closes every screen and opens the shop with the type as its parameter. On show it reads the
 * type, checks that tab's toggle, turns the mParticleFire effects on and opens UI_Coin. On hide it
 * reopens the screens the shop came from, chosen by the current tab.
 */
using GameCommon;
using UnityEngine;

/// <summary>
/// 礼包界面。
/// </summary>
public class UI_Shop : UIBase
{
    /// <summary>
    /// The member order must match the order of mToggle, since EnableToggle indexes that array by
    /// these values, for example Food (3) selects mToggle[3].
    /// </summary>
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
    /// <summary>
    /// Render queue given to each fire effect's material when the effects are shown.
    /// </summary>
    private int RENDER_QUEUE_PARTICLE_BACK = 3004;
    private int RENDER_QUEUE_PARTICLE_FRONT = 3017;

    public static void Show(UI_Shop2_Type type)
    {
        if (UIManager.Instance.IsShowing(typeof(UI_Shop).Name))
        {
            UI_Shop shop = UIManager.Instance.GetUI(typeof(UI_Shop).Name) as UI_Shop;
            shop.mShopType = type;
            shop.EnableToggle();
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
                // Because this sets sharedMaterial, the queue change reaches every renderer that
                // uses the same material.
                mParticleFire[i].gameObject.renderer.sharedMaterial.renderQueue = RENDER_QUEUE_PARTICLE_BACK;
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
        // The Food tab leads back to the pets screen; every other tab leads back to the menu, with
        // the menu part turned on again. Both paths then reopen UI_Set and UI_Coin.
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
            // With no parameter the tab from the previous show is kept, which is Coin on the first
            // show. The object is unboxed as int before the cast to the enum.
            mShopType = (UI_Shop2_Type)(int)this._parameterExtend;
        }
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);

        if (clickedObj.name.Equals("ReturnButton"))
        {
            AudioController.Instance.Play(SoundID.ReturnKey, false, AudioType.Button);
            UIManager.Instance.CloseUI(typeof(UI_Shop).Name, true);
        }
    }
}
