/*
 * Handles one pop-up that shows a single gift or treasure panel and turns its button clicks into
 * paid purchases, paid draws and rewards written to SaveDataManager. Gift buttons call
 * JavaCommunication.Purchase. Rewards are granted only when the callback reports 1, and the pop-up
 * closes after either result. Treasure buttons spend through GameFlow.Pay, roll 1 to 1000 against
 * a cumulative weight table and store the chosen index in TreasureNum or RareTreasureNum before
 * calling the matching reward switch. The rare purchase runs MustPet for one guaranteed pet or
 * chip payout, then a coroutine makes nine weighted draws, each waiting for the static IsContinue
 * flag before the next. The _parameterExtend string chooses which panel Giftshow activates and
 * which screen OnHide opens next.
 */
using UnityEngine;
using System.Collections;
public class UI_GiftSend : UIBase
{

    #region 类中的成员
    /// <summary>
    /// Panels indexed by gift type as Giftshow reads them: 0 experience gift, 1 big gift, 2 luxury
    /// gift, 3 treasure. The treasure branch indexes element 3, so the array needs at least four
    /// elements for it.
    /// </summary>
    public GameObject[] GiftSend;
    /// <summary>
    /// Static, so every instance shares it. ShowThing clears it before each of its nine draws, then
    /// polls it every 0.3 seconds and moves on only once it is true again. While it stays false the
    /// coroutine keeps waiting.
    /// </summary>
    public static bool IsContinue = false;
    /// <summary>
    /// Index picked by the single weighted draw. BuyTreasure takes no parameter and reads its
    /// reward from this field, so it must be written just before each call.
    /// </summary>
    private int TreasureNum;
    /// <summary>
    /// Index picked by each rare weighted draw in ShowThing and read by BuyRareTreasure, which
    /// takes no parameter, so it is written just before each call.
    /// </summary>
    private int RareTreasureNum;

    /// <summary>
    /// Reward kinds for the single draw. Each value equals the TreasureWight index that selects it
    /// and the case label in BuyTreasure, so reordering one without the others changes which reward
    /// a roll gives.
    /// </summary>
    private enum Treasure
    {
        MoutLong = 0,//飞龙坐骑50%
        Protection = 1, //护盾
        GhostDrug = 2,//幽灵药水
        StartAddSpeed = 3,//开局加速
        Rolerelay = 4,//角色援助
        Diamond10 = 5,
        Diamond20 = 6,
        Diamond30 = 7,//钻石
        Coin500 = 8,
        Coin1000 = 9,
        Coin3000 = 10,//金币
        Petchip3 = 11,
        Petchip5 = 12,
        Petchip10 = 13,//宠物碎片
        LuckyCoin3 = 14,
        LuckyCoin5 = 15,
        LuckyCoin10 = 16,//幸运金币
        Yang = 17,
        TaiDiXiong = 18,
        XueLaBi = 19,
        YinSu = 20,
        PuPu = 21,
        XiaoHuangji = 22,
        GuNiuniu = 23,
        MaLiao = 24,
        Pingu = 25,
        XiangMaoshu = 26,
        XueNa = 27,
    }

    /// <summary>
    /// Reward kinds for the rare draw, kept in step by index with RareTreasureWight and with the
    /// cases in BuyRareTreasure. Values 0 to 16 match Treasure; the pet, character and costume
    /// entries after them differ.
    /// </summary>
    private enum RareTreasure
    {
        MoutLong = 0,//飞龙坐骑
        Protection = 1, //护盾
        GhostDrug = 2,//幽灵药水
        StartAddSpeed = 3,//开局加速
        Rolerelay = 4,//角色援助
        Diamond10 = 5,
        Diamond20 = 6,
        Diamond30 = 7,//钻石
        Coin500 = 8,
        Coin1000 = 9,
        Coin3000 = 10,//金币
        Petchip3 = 11,
        Petchip5 = 12,
        Petchip10 = 13,//宠物碎片
        LuckyCoin3 = 14,
        LuckyCoin5 = 15,
        LuckyCoin10 = 16,//幸运金币
        BoBoweiqi= 17,//波波维奇
        XueNa= 18,//雪娜
        Yang = 19,
        TaiDiXiong = 20,
        XueLaBi = 21,
        XiaoHuangji = 22,
        GuNiuniu = 23,
        MaLiao = 24,
        Pingu = 25,
        Huren = 26,
        GraceClo = 27,
        JoeClo = 28,
        Maonv = 29,
    }

    /// <summary>
    /// Cumulative upper bounds out of 1000 for the single draw. Index i wins when the roll lies in
    /// (previous bound, this bound], so its chance is the difference divided by 1000. Example: a
    /// roll of 90 falls in (88, 126] and picks index 2, GhostDrug, a 38 in 1000 chance. Bounds must
    /// stay strictly increasing and end at 1000 so that every roll from 1 to 1000 matches exactly
    /// one index.
    /// </summary>
    private int[] TreasureWight = {
                                     1,
                                     //坐骑率0.1%
                                     88,
                                     //护盾率8.7%
                                     126,
                                     //幽灵药水率3.8%
                                     164,
                                     //开局加速率3.8%
                                     192,
                                     //角色援助率2.8%
                                     249,
                                     //钻石*10率5.7%
                                     297,
                                     //钻石*20率4.8%
                                     335,
                                     //钻石*30率3.8%
                                     422,
                                     //金币8.7%
                                     499,
                                     //金币7.7%
                                     556,
                                     //金币5.7%
                                     643,
                                     //碎片8.7%
                                     710,
                                     //碎片6.7%
                                     767,
                                     //碎片5.7%
                                     844,
                                     //幸运金币7.7%
                                     912,
                                     //幸运金币6.8%
                                     950,
                                     //幸运金币3.8%
                                     955,
                                     //羊羊羊0.5%
                                     960,
                                     //泰迪熊0.5%
                                     965,
                                     //雪拉比0.5%
                                     970,
                                     //音速0.5%
                                     975,
                                     //噗噗0.5%
                                     980,
                                     //小黄鸡0.5%
                                     985,
                                     //咕妞妞0.5%
                                     990,
                                     //马里奥0.5%
                                     995,
                                     //船长0.5%
                                     1000
                                     //橡帽鼠0.5%
    };

    /// <summary>
    /// Same cumulative scheme for the rare draw, one bound per RareTreasure value. Example: a roll
    /// of 985 lies in (984, 986] and picks index 26, Huren, a 2 in 1000 chance; any roll of 17 or
    /// less picks MoutLong.
    /// </summary>
    private int[] RareTreasureWight = {
                                     17,//飞龙坐骑1.7%

                                     69,//护盾5.2%
                                     108,//幽灵药水3.9%
                                     147,//开局加速3.9%
                                     186,//角色援助3.9%
                                     236,//钻石5%
                                     280,//钻石4.4%
                                     319,//钻石3.9%
                                     371,//金币5.2%
                                     421,//金币5%
                                     468,//金币4.7%
                                     520,//碎片5.2%
                                     570,//碎片5%
                                     617,//碎片4.7%
                                     669,//幸运金币5.2%
                                     719,//幸运金币5%
                                     766,//幸运金币4.7%
                                     793,//波波维奇2.7%
                                     820,//雪娜2.7%
                                     847,//羊羊羊2.7%
                                     874,//泰迪熊2.7%
                                     896,//雪拉比2.2%
                                     918,//小黄鸡2.2%
                                     940,//咕妞妞2.2%
                                     962,//马里奥2.2%
                                     984,//船长2.2%
                                     986,//虎人0.2%
                                     992,//Grace时装0.6%
                                     998,//Joe时装0.6%
                                     1000,//猫女0.2%
    };

    /// <summary>
    /// Pet ids that MustPet checks in this order and that the luxury gift picks from at random.
    /// Entries line up one to one with RareTreasureMustPetName, so both arrays must keep the same
    /// length and order.
    /// </summary>
    private int[] RareTreasureMustPet = { 7,8,13,14,15,16};
    /// <summary>
    /// Names used in the reward tips, matched by index to the pet ids above.
    /// </summary>
    private string[] RareTreasureMustPetName = { "音速","噗噗","橡帽鼠","胖丁","昆布猫","晴天小猪"};
    #endregion


    #region 类中的公有属性或方法
    public UI_GiftSend()
        : base()
    {
    }
    #endregion
    #region 类中的保护属性或方法
    protected override void OnShow()
    {
        base.OnShow();
        UIManager.Instance.CloseUI("UI_GiftSend");
    }

    /// <summary>
    /// Dispatches on the clicked object's name, one branch per button. The coin-data notification
    /// at the end runs after every click, whether or not a branch matched.
    /// </summary>
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        if (clickedObj.name == "UI_ExperienceGift_BuyBtn")
        {
            // The experience gift can be bought only while this flag is 0. After a successful
            // purchase it becomes 1, and later clicks on this button only reach the final
            // notification.
            if (SaveDataManager.IsBuyExperienceGift == 0)
            {
                // Purchase reports its result through the callback. Only 1 counts as success, and
                // anything else shows the payment-failed tip. Every reward is granted inside the
                // callback, so nothing is added before the result arrives.
                JavaCommunication.Instance.Purchase(13, delegate (int o)
                {
                    if (o == 1)
                    {
                        JavaCommunication.Instance.OnTDEvent("“体验礼包”推送页购买次数", string.Empty);
                        // Fixed bundle on success: 3000 coins plus 5 each to UseGhostDrug,
                        // ProtectionProCount, CollectPetchip, DiamondCount and BloodCount, as the
                        // tip below lists.
                        SaveDataManager.CoinCount += 3000;
                        SaveDataManager.UseGhostDrug += 5;
                        SaveDataManager.ProtectionProCount += 5;
                        SaveDataManager.CollectPetchip += 5;
                        SaveDataManager.DiamondCount += 5;
                        SaveDataManager.BloodCount += 5;
                        // Set after the rewards, so the guard above blocks any further purchase of
                        // this gift.
                        SaveDataManager.IsBuyExperienceGift = 1;
                        UI_TipFrame.ShowTip("体验礼包", "获得金币*3000,获得幽灵药剂*5\n获得护盾*5，获得宠物碎片*5\n获得钻石*5，体力*5\n", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    else
                    {
                        UI_TipFrame.ShowTip("支付", "支付失败", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    // Runs for both success and failure, so the pop-up closes after any payment
                    // result.
                    UIManager.Instance.CloseUI("UI_GiftSend");
                });
            }
        }
        else if (clickedObj.name == "UI_BigGift_BuyBtn")
        {
            // Unlike the experience gift, there is no guard before purchasing here. The
            // first-purchase flag only changes what the callback grants.
            JavaCommunication.Instance.Purchase(13, delegate (int o)
            {
                if (o == 1)
                {
                    JavaCommunication.Instance.OnTDEvent("“超值礼包”推送页购买次数", string.Empty);
                    // The first successful purchase adds the base bundle plus a Joe unlock. If
                    // JoeLevel is already non-zero, it gives 30 extra diamonds instead. Example: a
                    // first purchase with Joe owned gives 580 + 30 = 610 diamonds, and any later
                    // purchase gives 580.
                    if (SaveDataManager.IsBuyBiyGift == 0)
                    {
                        SaveDataManager.DiamondCount += 580;
                        SaveDataManager.CoinCount += 50000;
                        SaveDataManager.CollectPetchip += 50;
                        SaveDataManager.BloodCount += 20;
                        if (SaveDataManager.JoeLevel == 0)
                        {
                            SaveDataManager.JoeLevel = 1;
                            UI_TipFrame.ShowTip("超值礼包", "解锁人物Joe,获得钻石*580\n获得金币*50000，宠物碎片*50\n体力*20", UI_TipFrame.Type.GetOnlyBtn);
                        }
                        else
                        {
                            // Payout for an already unlocked Joe, on top of the 580 added above.
                            SaveDataManager.DiamondCount += 30;
                            UI_TipFrame.ShowTip("超值礼包", "人物Joe已拥有，兑换为钻石*30\n获得钻石*580,获得金币*50000\n宠物碎片*50,体力*20\n", UI_TipFrame.Type.GetOnlyBtn);

                        }
                    }
                    else
                    {
                        // Repeat purchases get the same base bundle without the character check.
                        SaveDataManager.DiamondCount += 580;
                        SaveDataManager.CoinCount += 50000;
                        SaveDataManager.CollectPetchip += 50;
                        SaveDataManager.BloodCount += 20;
                        UI_TipFrame.ShowTip("超值礼包", "获得钻石*580,获得金币*50000\n宠物碎片*50,体力*20\n", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    // Set on every success, so only the first successful purchase reaches the Joe
                    // branch.
                    SaveDataManager.IsBuyBiyGift = 1;
                }
                else
                {
                    UI_TipFrame.ShowTip("支付", "支付失败", UI_TipFrame.Type.GetOnlyBtn);
                }
                // Closes the pop-up after success or failure alike.
                UIManager.Instance.CloseUI("UI_GiftSend");
            });
        }
        else if (clickedObj.name == "UI_luxuryGift_BuyBtn")
        {
            // Each success gives 400 diamonds plus one pet drawn uniformly from the six in
            // RareTreasureMustPet, or 20 pet chips if that pet is already owned.
            JavaCommunication.Instance.Purchase(13, delegate (int o)
            {
                if (o == 1)
                {
                    JavaCommunication.Instance.OnTDEvent("“豪华礼包”推送页购买次数", string.Empty);
                    SaveDataManager.DiamondCount += 400;
                    // Integer Random.Range excludes its upper bound, so Rid is 0 to 5 and indexes
                    // both six-entry arrays. Example: Rid 2 tests pet id 13 and takes its name
                    // from entry 2 of the name array.
                    int Rid = UnityEngine.Random.Range(0, 6);
                    Debuger.Log("随机宠物ID为：" + Rid);
                    // A pet level of 0 means not owned, and granting sets the level to 1.
                    if (SaveDataManager.getPetLevel(RareTreasureMustPet[Rid]) == 0)
                    {
                        SaveDataManager.setPetLevel(RareTreasureMustPet[Rid], 1);
                        UI_TipFrame.ShowTip("豪华礼包", "获得钻石*400\n恭喜您获得宠物"+ RareTreasureMustPetName[Rid], UI_TipFrame.Type.GetOnlyBtn);
                    }
                    else
                    {
                        // Payout for an owned pet; the 400 diamonds above are added either way.
                        SaveDataManager.CollectPetchip += 20;
                        UI_TipFrame.ShowTip("豪华礼包", "获得钻石*400\n宠物" + RareTreasureMustPetName[Rid] + "已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                    }
                }
                else
                {
                    UI_TipFrame.ShowTip("支付", "支付失败", UI_TipFrame.Type.GetOnlyBtn);
                }
                UIManager.Instance.CloseUI("UI_GiftSend");
            });
        } 
        else if (clickedObj.name == "UI_Treasure_BuyTreaBtn")
        {
            // Pay's result gates the draw: when it returns false nothing is rolled, but the
            // notification at the end still runs.
            if (GameFlow.Pay(2, 30))
            {
                JavaCommunication.Instance.OnTDEvent("寻宝点击抽“一次”次数", string.Empty);
                // Integer Random.Range excludes the upper bound, so rad is 1 to 1000, matching the
                // final bound of 1000 in TreasureWight.
                int rad = UnityEngine.Random.Range(1, 1001);
                // Linear scan over the cumulative bounds. Because they strictly increase, exactly
                // one index passes its range test, so BuyTreasure runs once per paid draw even
                // though the loop keeps scanning after the match.
                for (int i = 0; i < TreasureWight.Length; i++)
                {
                    if (i == 0)
                    {
                        // Index 0 has no previous bound, so its range is 1 up to TreasureWight[0].
                        // The rad > 0 test always holds for rolls starting at 1.
                        if (rad > 0 && rad <= TreasureWight[i])
                        {
                            TreasureNum = i;
                            BuyTreasure();
                        }
                    }
                    else
                    {
                        // For i of 1 or more the range is (TreasureWight[i-1], TreasureWight[i]].
                        // Example: rad 1000 fails every earlier range and matches i 26, whose
                        // bound is 1000.
                        if (rad > TreasureWight[i - 1] && rad <= TreasureWight[i])
                        {
                            TreasureNum = i;
                            BuyTreasure();
                        }
                    }
                }
            }
        }
        else if (clickedObj.name == "UI_Treasure_BuyRareTreaBtn")
        {

            // The rare purchase costs 270 with the same first argument, nine times the single
            // draw's 30. MustPet then gives one guaranteed reward and starts nine weighted draws,
            // ten rewards in all.
            if (GameFlow.Pay(2, 270))
            {
                MustPet();
            }
        }
        else if (clickedObj.name == "ReturnButton")
        {
            // Plays the return-key sound before closing this pop-up.
            AudioController.Instance.Play(GameCommon.SoundID.ReturnKey, false, AudioType.Button);
            UIManager.Instance.CloseUI("UI_GiftSend", false);
        }
        else if (clickedObj.name == string.Empty)
        {
            UIManager.Instance.ShowUI("GiftSend", "luxuryGift", UIManager.UIRootType.Normal);
        }
        else if (clickedObj.name == "UI_Left")
        {
            // Moves the first scroll bar under the button's parent down by a quarter of its range,
            // so four clicks go from 1 to 0. The check below then clamps the scroll bar found
            // under the grandparent at 0.
            clickedObj.transform.parent.GetComponentInChildren<UIScrollBar>().value -= 0.25f;
            if (clickedObj.transform.parent.parent.GetComponentInChildren<UIScrollBar>().value <= 0)
            {
                clickedObj.transform.parent.parent.GetComponentInChildren<UIScrollBar>().value = 0;
            }
        }
        else if (clickedObj.name == "UI_Right")
        {
            // Mirror of UI_Left: steps the value up by 0.25, then clamps the grandparent's scroll
            // bar at 1.
            clickedObj.transform.parent.GetComponentInChildren<UIScrollBar>().value += 0.25f;
           
            if (clickedObj.transform.parent.parent.GetComponentInChildren<UIScrollBar>().value >= 1)
            {
           
                clickedObj.transform.parent.parent.GetComponentInChildren<UIScrollBar>().value = 1;
            }

        }

        // Runs even when no branch matched. The purchase callbacks add currency later and do not
        // send this notification themselves.
        UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
    }


    /// <summary>
    /// 连续抽取9次高级寻宝奖励
    /// </summary>
    IEnumerator ShowThing()
    {
        // One-second pause, so the first draw's tip follows MustPet's tip a second later.
        yield return new WaitForSeconds(1);
        // Nine draws. With MustPet's guaranteed reward, one 270 purchase yields ten rewards.
        for (int draw = 0; draw < 9; draw++)
        {
            // Cleared before each draw so the wait below holds until IsContinue is set true again
            // after this draw's reward.
            IsContinue = false;
            // Roll from 1 to 1000, matched against RareTreasureWight the same way as the single
            // draw. Exactly one index matches, so BuyRareTreasure runs once per iteration.
            int rad = UnityEngine.Random.Range(1, 1001);
            for (int i = 0; i < RareTreasureWight.Length; i++)
            {
                if (i == 0)
                {
                    if (rad > 0 && rad <= RareTreasureWight[i])
                    {
                        RareTreasureNum = i;
                        BuyRareTreasure();

                    }
                }
                else
                {
                    // Example: rad 800 lies in (793, 820] and picks index 18, XueNa, which grants
                    // pet 3 or 20 chips.
                    if (rad > RareTreasureWight[i - 1] && rad <= RareTreasureWight[i])
                    {
                        RareTreasureNum = i;
                        BuyRareTreasure();

                    }
                }
            }

            Debuger.Log(IsContinue);
            // Polls every 0.3 seconds. If IsContinue never becomes true, the remaining draws never
            // run and the coroutine stays suspended.
            while (true)
            {
                if (IsContinue)
                {
                    break;
                }
                yield return new WaitForSeconds(0.3f);
            }
        }
    }

    /// <summary>
    /// 寻宝抽一次
    /// </summary>
    void BuyTreasure()
    {
        // The very first single draw ignores TreasureNum. It always gives pet 3, or 20 chips if
        // owned, and sets IsBuyTreasure, so the weighted result applies from the second draw on.
        if (SaveDataManager.IsBuyTreasure == 0)
        {
            SaveDataManager.IsBuyTreasure = 1;
            if (SaveDataManager.getPetLevel(3) == 0)
            {
                SaveDataManager.setPetLevel(3, 1);
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物雪娜", UI_TipFrame.Type.GetOnlyBtn);
            }
            else
            {
                SaveDataManager.CollectPetchip += 20;
                UI_TipFrame.ShowTip("宝藏", "宠物雪娜已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
            }
        }
        else
        {
            // Maps the index chosen in OnClickEventEntry to a reward. Each case label is the
            // Treasure value equal to that index.
            Debuger.Log((int)TreasureNum + "奖励内容ID为：");
            switch (TreasureNum)
            {
                // The mount reward calls ChangeLockState with 2 instead of adding to a counter.
                case (int)Treasure.MoutLong:
                    MountAssetManager.Instance.ChangeLockState(2);
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得坐骑飞龙50%", UI_TipFrame.Type.GetOnlyBtn);
                    break;
                // Consumable items are added five at a time.
                case (int)Treasure.Protection:
                    SaveDataManager.ProtectionProCount += 5;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得护盾*5", UI_TipFrame.Type.GetOnlyBtn);
                    break;
                case (int)Treasure.GhostDrug:
                    SaveDataManager.GhostDrugProCount += 5;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得幽灵药剂*5", UI_TipFrame.Type.GetOnlyBtn);
                    break;
                case (int)Treasure.StartAddSpeed:
                    SaveDataManager.StartAddSpeedProCount += 5;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得开局加速*5", UI_TipFrame.Type.GetOnlyBtn);
                    break;
                case (int)Treasure.Rolerelay:
                    SaveDataManager.RolerelayProCount += 5;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得角色接力*5", UI_TipFrame.Type.GetOnlyBtn);
                    break;
                // Diamond, coin, pet chip and lucky coin cases add a fixed amount to one
                // SaveDataManager counter and show the matching tip. They have no ownership check,
                // so repeats simply add again.
                case (int)Treasure.Diamond10:
                    SaveDataManager.DiamondCount += 10;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得钻石*10", UI_TipFrame.Type.GetOnlyBtn);
                    break;
                case (int)Treasure.Diamond20:
                    SaveDataManager.DiamondCount += 20;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得钻石*20", UI_TipFrame.Type.GetOnlyBtn);
                    break;
                case (int)Treasure.Diamond30:
                    SaveDataManager.DiamondCount += 30;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得钻石*30", UI_TipFrame.Type.GetOnlyBtn);
                    break;
                case (int)Treasure.Coin500:
                    SaveDataManager.CoinCount += 500;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得金币*500", UI_TipFrame.Type.GetOnlyBtn);
                    break;
                case (int)Treasure.Coin1000:
                    SaveDataManager.CoinCount += 1000;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获金币*1000", UI_TipFrame.Type.GetOnlyBtn);
                    break;
                case (int)Treasure.Coin3000:
                    SaveDataManager.CoinCount += 3000;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得金币*3000", UI_TipFrame.Type.GetOnlyBtn);
                    break;
                case (int)Treasure.Petchip3:
                    SaveDataManager.CollectPetchip += 3;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物碎片*3", UI_TipFrame.Type.GetOnlyBtn);
                    break;
                case (int)Treasure.Petchip5:
                    SaveDataManager.CollectPetchip += 5;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物碎片*5", UI_TipFrame.Type.GetOnlyBtn);
                    break;
                case (int)Treasure.Petchip10:
                    SaveDataManager.CollectPetchip += 10;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物碎片*10", UI_TipFrame.Type.GetOnlyBtn);
                    break;
                case (int)Treasure.LuckyCoin3:
                    SaveDataManager.LuckyCoinCount += 3;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得幸运金币*3", UI_TipFrame.Type.GetOnlyBtn);
                    break;
                case (int)Treasure.LuckyCoin5:
                    SaveDataManager.LuckyCoinCount += 5;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得幸运金币*5", UI_TipFrame.Type.GetOnlyBtn);
                    break;
                case (int)Treasure.LuckyCoin10:
                    SaveDataManager.LuckyCoinCount += 10;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得幸运金币*10", UI_TipFrame.Type.GetOnlyBtn);
                    break;
                // Pet rewards set the pet's level from 0 to 1, or add 20 pet chips if the level is
                // already non-zero. Index 17, Yang, uses pet id 4, and each following case uses
                // the next id, up to 13.
                case (int)Treasure.Yang:
                    if (SaveDataManager.getPetLevel(4) == 0)
                    {
                        SaveDataManager.setPetLevel(4, 1);
                        UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物羊羊羊", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    else
                    {
                        SaveDataManager.CollectPetchip += 20;
                        UI_TipFrame.ShowTip("宝藏", "宠物羊羊羊已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    break;
                case (int)Treasure.TaiDiXiong:
                    if (SaveDataManager.getPetLevel(5) == 0)
                    {
                        SaveDataManager.setPetLevel(5, 1);
                        UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物泰迪熊", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    else
                    {
                        SaveDataManager.CollectPetchip += 20;
                        UI_TipFrame.ShowTip("宝藏", "宠物泰迪熊已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    break;
                case (int)Treasure.XueLaBi:
                    if (SaveDataManager.getPetLevel(6) == 0)
                    {
                        SaveDataManager.setPetLevel(6, 1);
                        UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物雪拉比", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    else
                    {
                        SaveDataManager.CollectPetchip += 20;
                        UI_TipFrame.ShowTip("宝藏", "宠物雪拉比已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    break;
                case (int)Treasure.YinSu:
                    if (SaveDataManager.getPetLevel(7) == 0)
                    {
                        SaveDataManager.setPetLevel(7, 1);
                        UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物音速", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    else
                    {
                        SaveDataManager.CollectPetchip += 20;
                        UI_TipFrame.ShowTip("宝藏", "宠物音速已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    break;
                case (int)Treasure.PuPu:
                    if (SaveDataManager.getPetLevel(8) == 0)
                    {
                        SaveDataManager.setPetLevel(8, 1);
                        UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物噗噗", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    else
                    {
                        SaveDataManager.CollectPetchip += 20;
                        UI_TipFrame.ShowTip("宝藏", "宠物噗噗已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    break;
                case (int)Treasure.XiaoHuangji:
                    if (SaveDataManager.getPetLevel(9) == 0)
                    {
                        SaveDataManager.setPetLevel(9, 1);
                        UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物小黄鸡", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    else
                    {
                        SaveDataManager.CollectPetchip += 20;
                        UI_TipFrame.ShowTip("宝藏", "宠物小黄鸡已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    break;
                case (int)Treasure.GuNiuniu:
                    if (SaveDataManager.getPetLevel(10) == 0)
                    {
                        SaveDataManager.setPetLevel(10, 1);
                        UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物咕妞妞", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    else
                    {
                        SaveDataManager.CollectPetchip += 20;
                        UI_TipFrame.ShowTip("宝藏", "宠物咕妞妞已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    break;
                case (int)Treasure.MaLiao:
                    if (SaveDataManager.getPetLevel(11) == 0)
                    {
                        SaveDataManager.setPetLevel(11, 1);
                        UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物马里奥", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    else
                    {
                        SaveDataManager.CollectPetchip += 20;
                        UI_TipFrame.ShowTip("宝藏", "宠物马里奥已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    break;
                case (int)Treasure.Pingu:
                    if (SaveDataManager.getPetLevel(12) == 0)
                    {
                        SaveDataManager.setPetLevel(12, 1);
                        UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物Pingu船长", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    else
                    {
                        SaveDataManager.CollectPetchip += 20;
                        UI_TipFrame.ShowTip("宝藏", "宠物Pingu船长已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    break;
                case (int)Treasure.XiangMaoshu:
                    if (SaveDataManager.getPetLevel(13) == 0)
                    {
                        SaveDataManager.setPetLevel(13, 1);
                        UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物橡帽鼠", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    else
                    {
                        SaveDataManager.CollectPetchip += 20;
                        UI_TipFrame.ShowTip("宝藏", "宠物橡帽鼠已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                    }
                    break;
                // An index with no case gives nothing and shows no tip.
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 高级寻宝抽一次
    /// </summary>
    void BuyRareTreasure()
    {
        // Same pattern as BuyTreasure's switch but without a first-draw override, driven by
        // RareTreasureNum. ShowThing calls it once per draw.
        Debuger.Log((int)RareTreasureNum + "奖励内容ID为：");
        switch (RareTreasureNum)
        {
            case (int)RareTreasure.MoutLong:
                MountAssetManager.Instance.ChangeLockState(2);
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得坐骑飞龙", UI_TipFrame.Type.GetOnlyBtn);
                break;
            case (int)RareTreasure.Protection:
                SaveDataManager.ProtectionProCount += 5;
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得护盾*5", UI_TipFrame.Type.GetOnlyBtn);
                break;
            case (int)RareTreasure.GhostDrug:
                SaveDataManager.GhostDrugProCount += 5;
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得幽灵药剂*5", UI_TipFrame.Type.GetOnlyBtn);
                break;
            case (int)RareTreasure.StartAddSpeed:
                SaveDataManager.StartAddSpeedProCount += 5;
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得开局加速*5", UI_TipFrame.Type.GetOnlyBtn);
                break;
            case (int)RareTreasure.Rolerelay:
                SaveDataManager.RolerelayProCount += 5;
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得角色接力*5", UI_TipFrame.Type.GetOnlyBtn);
                break;
            case (int)RareTreasure.Diamond10:
                SaveDataManager.DiamondCount += 10;
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得钻石*10", UI_TipFrame.Type.GetOnlyBtn);
                break;
            case (int)RareTreasure.Diamond20:
                SaveDataManager.DiamondCount += 20;
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得钻石*20", UI_TipFrame.Type.GetOnlyBtn);
                break;

            case (int)RareTreasure.Diamond30:
                SaveDataManager.DiamondCount += 30;
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得钻石*30", UI_TipFrame.Type.GetOnlyBtn);
                break;

            case (int)RareTreasure.Coin500:
                SaveDataManager.CoinCount += 500;
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得金币*500", UI_TipFrame.Type.GetOnlyBtn);
                break;
            case (int)RareTreasure.Coin1000:
                SaveDataManager.CoinCount += 1000;
                UI_TipFrame.ShowTip("宝藏", "恭喜您获金币*1000", UI_TipFrame.Type.GetOnlyBtn);
                break;
            case (int)RareTreasure.Coin3000:
                SaveDataManager.CoinCount += 3000;
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得金币*3000", UI_TipFrame.Type.GetOnlyBtn);
                break;
            case (int)RareTreasure.Petchip3:
                SaveDataManager.CollectPetchip += 3;
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物碎片*3", UI_TipFrame.Type.GetOnlyBtn);
                break;
            case (int)RareTreasure.Petchip5:
                SaveDataManager.CollectPetchip += 5;
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物碎片*5", UI_TipFrame.Type.GetOnlyBtn);
                break;
            case (int)RareTreasure.Petchip10:
                SaveDataManager.CollectPetchip += 10;
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物碎片*10", UI_TipFrame.Type.GetOnlyBtn);
                break;
            case (int)RareTreasure.LuckyCoin3:
                SaveDataManager.LuckyCoinCount += 3;
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得幸运金币*3", UI_TipFrame.Type.GetOnlyBtn);
                break;
            case (int)RareTreasure.LuckyCoin5:
                SaveDataManager.LuckyCoinCount += 5;
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得幸运金币*5", UI_TipFrame.Type.GetOnlyBtn);
                break;
            case (int)RareTreasure.LuckyCoin10:
                SaveDataManager.LuckyCoinCount += 10;
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得幸运金币*10", UI_TipFrame.Type.GetOnlyBtn);
                break;
            // Here pet ids do not follow the index. BoBoweiqi uses pet 2 and XueNa 3, Yang to
            // XueLaBi use 4 to 6, and XiaoHuangji to Pingu use 9 to 12; an owned pet still pays 20
            // chips.
            case (int)RareTreasure.BoBoweiqi:
                if (SaveDataManager.getPetLevel(2) == 0)
                {
                    SaveDataManager.setPetLevel(2, 1);
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物波波维奇", UI_TipFrame.Type.GetOnlyBtn);
                }
                else
                {
                    SaveDataManager.CollectPetchip += 20;
                    UI_TipFrame.ShowTip("宝藏", "宠物波波维奇已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                }
                break;
            case (int)RareTreasure.XueNa:
                if (SaveDataManager.getPetLevel(3) == 0)
                {
                    SaveDataManager.setPetLevel(3, 1);
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物雪娜", UI_TipFrame.Type.GetOnlyBtn);
                }
                else
                {
                    SaveDataManager.CollectPetchip += 20;
                    UI_TipFrame.ShowTip("宝藏", "宠物雪娜已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                }
                break;
            case (int)RareTreasure.Yang:
                if (SaveDataManager.getPetLevel(4) == 0)
                {
                    SaveDataManager.setPetLevel(4, 1);
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物羊羊羊", UI_TipFrame.Type.GetOnlyBtn);
                }
                else
                {
                    SaveDataManager.CollectPetchip += 20;
                    UI_TipFrame.ShowTip("宝藏", "宠物羊羊羊已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                }
                break;
            case (int)RareTreasure.TaiDiXiong:
                if (SaveDataManager.getPetLevel(5) == 0)
                {
                    SaveDataManager.setPetLevel(5, 1);
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物泰迪熊", UI_TipFrame.Type.GetOnlyBtn);
                }
                else
                {
                    SaveDataManager.CollectPetchip += 20;
                    UI_TipFrame.ShowTip("宝藏", "宠物泰迪熊已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                }
                break;
            case (int)RareTreasure.XueLaBi:
                if (SaveDataManager.getPetLevel(6) == 0)
                {
                    SaveDataManager.setPetLevel(6, 1);
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物雪拉比", UI_TipFrame.Type.GetOnlyBtn);
                }
                else
                {
                    SaveDataManager.CollectPetchip += 20;
                    UI_TipFrame.ShowTip("宝藏", "宠物雪拉比已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                }
                break;
            case (int)RareTreasure.XiaoHuangji:
                if (SaveDataManager.getPetLevel(9) == 0)
                {
                    SaveDataManager.setPetLevel(9, 1);
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物小黄鸡", UI_TipFrame.Type.GetOnlyBtn);
                }
                else
                {
                    SaveDataManager.CollectPetchip += 20;
                    UI_TipFrame.ShowTip("宝藏", "宠物小黄鸡已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                }
                break;
            case (int)RareTreasure.GuNiuniu:
                if (SaveDataManager.getPetLevel(10) == 0)
                {
                    SaveDataManager.setPetLevel(10, 1);
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物咕妞妞", UI_TipFrame.Type.GetOnlyBtn);
                }
                else
                {
                    SaveDataManager.CollectPetchip += 20;
                    UI_TipFrame.ShowTip("宝藏", "宠物咕妞妞已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                }
                break;
            case (int)RareTreasure.MaLiao:
                if (SaveDataManager.getPetLevel(11) == 0)
                {
                    SaveDataManager.setPetLevel(11, 1);
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物马里奥", UI_TipFrame.Type.GetOnlyBtn);
                }
                else
                {
                    SaveDataManager.CollectPetchip += 20;
                    UI_TipFrame.ShowTip("宝藏", "宠物马里奥已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                }
                break;
            case (int)RareTreasure.Pingu:
                if (SaveDataManager.getPetLevel(12) == 0)
                {
                    SaveDataManager.setPetLevel(12, 1);
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物Pingu船长", UI_TipFrame.Type.GetOnlyBtn);
                }
                else
                {
                    SaveDataManager.CollectPetchip += 20;
                    UI_TipFrame.ShowTip("宝藏", "宠物Pingu船长已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                }
                break;
            // Characters and costumes pay 30 diamonds when already owned, not pet chips. Huren
            // unlocks by setting YeShouLevel from 0 to 1.
            case (int)RareTreasure.Huren:
                if (SaveDataManager.YeShouLevel == 0)
                {
                    SaveDataManager.YeShouLevel = 1;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得虎人", UI_TipFrame.Type.GetOnlyBtn);
                }
                else
                {
                    SaveDataManager.DiamondCount += 30;
                    UI_TipFrame.ShowTip("宝藏", "人物虎人已拥有，恭喜您获得钻石*30", UI_TipFrame.Type.GetOnlyBtn);
                }
                break;
            // Costume ownership is checked with GethasClothers and granted with SetHasClothers;
            // Grace uses id 5 and Joe id 8.
            case (int)RareTreasure.GraceClo:
                if (SaveDataManager.GethasClothers(5) == false)
                {
                    SaveDataManager.SetHasClothers(5);
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得Grace时装", UI_TipFrame.Type.GetOnlyBtn);
                }
                else
                {
                    SaveDataManager.DiamondCount += 30;
                    UI_TipFrame.ShowTip("宝藏", "Grace时装已拥有，恭喜您获得钻石*30", UI_TipFrame.Type.GetOnlyBtn);
                }
                break;
            case (int)RareTreasure.JoeClo:
                if (SaveDataManager.GethasClothers(8) == false)
                {
                    SaveDataManager.SetHasClothers(8);
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得Joe时装", UI_TipFrame.Type.GetOnlyBtn);
                }
                else
                {
                    SaveDataManager.DiamondCount += 30;
                    UI_TipFrame.ShowTip("宝藏", "Joe时装已拥有，恭喜您获得钻石*30", UI_TipFrame.Type.GetOnlyBtn);
                }
                break;
            // Maonv unlocks through AiJiLevel, with the same 0-to-1 pattern as Huren.
            case (int)RareTreasure.Maonv:
                if (SaveDataManager.AiJiLevel == 0)
                {
                    SaveDataManager.AiJiLevel = 1;
                    UI_TipFrame.ShowTip("宝藏", "恭喜您获得人物猫女", UI_TipFrame.Type.GetOnlyBtn);
                }
                else
                {
                    SaveDataManager.DiamondCount += 30;
                    UI_TipFrame.ShowTip("宝藏", "人物猫女已拥有，恭喜您获得钻石*30", UI_TipFrame.Type.GetOnlyBtn);
                }
                break;
            default:
                break;
        }
    }

    ///   <summary>
    ///   高级寻宝必得一只未拥有的稀有宠物，然后开始连续抽取
    ///   </summary>
    void MustPet()
    {
        // Walks the pet list in order and grants the first one whose level is 0, so repeated rare
        // purchases hand these pets out one by one in array order. Example: with pets 7 and 8
        // owned, the scan grants pet 13.
        for (int i = 0; i < RareTreasureMustPet.Length; i++)
        {
            if (SaveDataManager.getPetLevel(RareTreasureMustPet[i]) == 0)
            {
                // After the grant the coroutine starts and the break stops the scan, so ShowThing
                // starts once per purchase.
                SaveDataManager.setPetLevel(RareTreasureMustPet[i], 1);
                UI_TipFrame.ShowTip("宝藏", "恭喜您获得宠物"+ RareTreasureMustPetName[i], UI_TipFrame.Type.GetOnlyBtn);
                base.StartCoroutine("ShowThing");
                break;
            }
            else if (i == 5)
            {
                // Reached only when index 5, the last of the six entries, is also owned, so all
                // six are owned and 20 chips are paid. The loop then ends by itself, so the
                // coroutine still starts once. The literal 5 must track the array length, or this
                // payout and the draws are skipped when every pet is owned.
                SaveDataManager.CollectPetchip += 20;
                UI_TipFrame.ShowTip("宝藏", "宠物" + RareTreasureMustPetName[i] + "已拥有，恭喜您获得宠物碎片*20", UI_TipFrame.Type.GetOnlyBtn);
                // Started by name, so the string must match the coroutine method's name exactly.
                base.StartCoroutine("ShowThing");
            }
        }
    }

    /// <summary>
    /// After the pop-up hides, _parameterExtend picks a follow-up screen. The big gift opens
    /// UI_SelRole and the luxury gift opens UI_Pets, each only while UI_Menu is showing; any other
    /// value opens nothing.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        // A null parameter skips both follow-ups.
        if (_parameterExtend != null)
        {
            if (_parameterExtend == "BigGift")
            {
                if (UIManager.Instance.IsShowing("UI_Menu"))
                {
                    UIManager.Instance.ShowUI("UI_SelRole", null, UIManager.UIRootType.Normal);
                }
            }
            else if (_parameterExtend == "luxuryGift")
            {
                if (UIManager.Instance.IsShowing("UI_Menu"))
                {
                    UIManager.Instance.ShowUI("UI_Pets", null, UIManager.UIRootType.Normal);
                }
            }
        }
    }

    /// <summary>
    /// Shows exactly one GiftSend panel for the current _parameterExtend and deactivates every
    /// other element. A null or unrecognised value leaves all panels as they were.
    /// </summary>
    void Giftshow()
    {
        if (_parameterExtend != null)
        {
            if (_parameterExtend == "ExperienceGift")
            {
                for (int i = 0; i < GiftSend.Length; i++)
                {
                    if (i == 0)
                    {
                        GiftSend[0].SetActive(true);
                    }
                    else
                    {
                        GiftSend[i].SetActive(false);
                    }
                }
                // The null check adds UIScaleControl only once, so showing the same panel again
                // does not stack duplicate components.
                if (GiftSend[0].GetComponent<UIScaleControl>() == null)
                {
                    GiftSend[0].AddComponent<UIScaleControl>();
                }
            }
            else if (_parameterExtend == "BigGift")
            {
                // The big-gift panel's scale is set to half before activation, on every show.
                GiftSend[1].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                for (int i = 0; i < GiftSend.Length; i++)
                {
                    if (i == 1)
                    {
                        GiftSend[1].SetActive(true);
                    }
                    else
                    {
                        GiftSend[i].SetActive(false);
                    }
                }
                if (GiftSend[1].GetComponent<UIScaleControl>() == null)
                {
                    GiftSend[1].AddComponent<UIScaleControl>();
                }
            }
            else if (_parameterExtend == "luxuryGift")
            {
                // Same pattern for the luxury-gift panel at index 2.
                for (int i = 0; i < GiftSend.Length; i++)
                {
                    if (i == 2)
                    {
                        GiftSend[2].SetActive(true);
                    }
                    else
                    {
                        GiftSend[i].SetActive(false);
                    }
                }
                if (GiftSend[2].GetComponent<UIScaleControl>() == null)
                {
                    GiftSend[2].AddComponent<UIScaleControl>();
                }
            }
            else if (_parameterExtend == "Treasure")
            {
                // Same pattern for the treasure panel at index 3, the highest index Giftshow
                // reads.
                for (int i = 0; i < GiftSend.Length; i++)
                {
                    if (i == 3)
                    {
                        GiftSend[3].SetActive(true);
                    }
                    else
                    {
                        GiftSend[i].SetActive(false);
                    }
                }
                if (GiftSend[3].GetComponent<UIScaleControl>() == null)
                {
                    GiftSend[3].AddComponent<UIScaleControl>();
                }
            }
        }

    }
    #endregion
}
