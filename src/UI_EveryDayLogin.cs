/*
 * Seven-day login reward panel driven by SaveDataManager.RewarDays (1–7) and the IsRecReward flag.
 * OnShow marks earlier days as received, the current day as current, and hides later days.
 * Clicking the reward button grants that day's reward if IsRecReward is 0, shows it with
 * UI_BuySuccess, records an analytics event, and refreshes the coin display. It then advances the
 * day, wrapping from 7 back to 1, sets IsRecReward to 1, closes the panel, and adds one to the
 * LoginDays achievement.
 */
using UnityEngine;

public class UI_EveryDayLogin : UIBase
{
    public UIButton RewardBtns;
    /// <summary>
    /// 当天奖励响应对号
    /// </summary>
    public UISprite[] Curdays;
    /// <summary>
    /// Recdays marks a received day and Days is each day's base sprite; all three arrays are
    /// indexed by day minus 1.
    /// </summary>
    public UISprite[] Recdays;
    public UISprite[] Days;
    
    int i;
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        if (clickedObj.name == "UI_EveryDayLogin_RewardBtn")
        {
  
            // RewarDays must be between 1 and 7 here, or the array index is out of range.
            Curdays[SaveDataManager.RewarDays-1].active = false;
            Recdays[SaveDataManager.RewarDays - 1].active = true;

            // The reward is granted only while IsRecReward is 0, but the marks, day advance and
            // flag update below run either way.
            if (SaveDataManager.IsRecReward == 0)
            {
                if (SaveDataManager.RewarDays == 1)
                {
                    // Day 1 gives 3 blood and, unlike the other days, sends no analytics event.
                    SaveDataManager.BloodCount += 3;
                    UI_BuySuccess.ShowImg("UI_BuyScu_Blood", 3);
                }
                else if (SaveDataManager.RewarDays == 2)
                {

                    SaveDataManager.RolerelayProCount += 3;
                    UI_BuySuccess.ShowImg("UI_BuyScu_Rolerelay", 3);
                    // Records a named event through JavaCommunication with an empty value.
                    JavaCommunication.Instance.OnTDEvent("领取次日登陆奖励的人数", string.Empty);
                }

                else if (SaveDataManager.RewarDays == 3)
                {
                    SaveDataManager.CoinCount += 8000;
                    UI_BuySuccess.ShowImg("UI_BuyScu_Coin", 8000);
                    JavaCommunication.Instance.OnTDEvent("领取三日登陆奖励的人数", string.Empty);
                }
                else if (SaveDataManager.RewarDays == 4)
                {
                    SaveDataManager.StartAddSpeedProCount += 3;
                    UI_BuySuccess.ShowImg("UI_BuyScu_Startadnspeed", 3);
                    JavaCommunication.Instance.OnTDEvent("领取四日登陆奖励的人数", string.Empty);
                }
                else if (SaveDataManager.RewarDays == 5)
                {
                    SaveDataManager.DiamondCount += 20;
                    UI_BuySuccess.ShowImg("UI_BuyScu_Diamond", 20);
                    JavaCommunication.Instance.OnTDEvent("领取五日登陆奖励的人数", string.Empty);
                }
                else if (SaveDataManager.RewarDays == 6)
                {
                    SaveDataManager.LuckyCoinCount += 5;
                    UI_BuySuccess.ShowImg("UI_BuyScu_LuckyCoin", 5);
                    JavaCommunication.Instance.OnTDEvent("领取六日登陆奖励的人数", string.Empty);
                }

                else if (SaveDataManager.RewarDays == 7)
                {
                    SaveDataManager.DiamondCount += 80;
                    UI_BuySuccess.ShowImg("UI_BuyScu_Diamond", 80);
                    JavaCommunication.Instance.OnTDEvent("领取七日登陆奖励的人数", string.Empty);
                }
            }
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
            // For example, claiming on day 7 raises RewarDays to 8, which wraps back to 1.
            SaveDataManager.RewarDays++;
            if (SaveDataManager.RewarDays>7)
            {
                SaveDataManager.RewarDays = 1;
 
            }
            SaveDataManager.IsRecReward = 1;

            UIManager.Instance.CloseUI("UI_EveryDayLogin", true);

            // Adds one to login-day achievement progress per claim.
            GlobalEvent.NotifyAchieveChanged(GameCommon.AchieveData.eAchieveConditionType.LoginDays, 1);
        }
        else if (clickedObj.name == "UI_EveryDayLogin_RightBtn")
        {

        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        // For example, with RewarDays = 3, days 1 and 2 show as received, day 3 is current, and
        // days 4–7 are hidden.
        for (int i = 1; i < 8; ++i)
        {

            if (SaveDataManager.RewarDays == i)
            {
                Days[i-1].active = true;
                Curdays[i - 1].active = true;
            }

            if (i < SaveDataManager.RewarDays)
            {
                Recdays[i - 1].active = true;
                Days[i - 1].active = true;
            }
            if (i > SaveDataManager.RewarDays)
            {
               Days[i - 1].active = false;
                Recdays[i - 1].active = false;
                Curdays[i - 1].active = false;
            }


        }
       
    }

    protected override void OnHide()
    {
        base.OnHide();
    }
    void Start()
    {

    }
    void Update()
    {
    }
}
