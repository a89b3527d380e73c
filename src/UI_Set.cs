/*
 * Settings bar that opens the quality, test-page and lottery screens, hands out a currency and
 * food grant, and shows or hides its ParticalForUI effects by quality level. Init registers
 * OnEvent for QualityChanged and then sends that event for the current QALevel, so the effects
 * match the saved level when the bar is first set up. UI_Quality later sends the same event when
 * the player picks a level, and Dispose removes the handler.
 */
using UnityEngine;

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
            // Only the exact string "Low" hides the effects; any other value, such as "Normal",
            // shows them again.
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
            // Adds 99999 to both currencies and 999 to each food type from 1 through 7 (the bound
            // 8 is exclusive), then shows a tip saying so.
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
            // Every open screen is closed first, so the lottery shows on its own.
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
