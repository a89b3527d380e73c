using Xunit;

/// <summary>
/// Tasks and achievements (JOBS.md J16, J17): the menu's "UI_Menu_Task" opens UI_TaskAndAchieve (main,
/// daily and timed tasks), "UI_Menu_ChengJiu" opens UI_Achievement. Progress comes from the run and the
/// other screens through GlobalEvent; a done task or a reached achievement shows "GetReward".
/// </summary>
public class TaskAchieveTests
{
    static string Prefs(string extra)
    {
        // Past the tutorial, today's login reward already taken (no popup); today's four daily tasks
        // are the table's four in order, so the coin task (收集金币) is daily slot 0.
        return GameSession.MenuPrefs(GameSession.LoginTakenToday + ",\"Key_IsBuyExperienceGift\":1,"
            + "\"key_daily0\":0,\"key_daily1\":1,\"key_daily2\":2,\"key_daily3\":3,\"key_time0\":0,\"key_time1\":1," + extra);
    }

    [Fact]
    public void CoinsTakenInARunCompleteTheDailyCoinTaskWhoseRewardIsClaimedOnce()
    {
        using (var game = new GameSession(Prefs("\"Key_Daily\":2,\"Key_DiamondCount\":0")))
        {
            game.WaitFor("click UI_Menu_StartButton", 20, 1);
            // Level 1: past the tutorial's track the runner takes the coins on the way until it falls, then
            // back to the menu.
            game.Do("click UI_Menu_StartButton", "wait 1", "click LevelMode", "wait 3", "click Go", "wait 4");
            game.PassTheTutorialTrack();
            game.Do("wait 20", "click UI_Retrun_Btn", "wait 3", "click ReturnButton", "wait 1", "click ReturnButton", "wait 3");
            Assert.Contains("sprite Taskhasreward", game.Screen());

            game.Do("click UI_Menu_Task", "wait 1");
            string tasks = game.Screen();
            Assert.Contains("label Details: 收集10个金币", tasks);
            Assert.Contains("click GetReward", tasks);

            game.Do("click GetReward", "wait 1");
            Assert.Equal("10", game.Pref("Key_DiamondCount"));
            Assert.Equal("-1.0", game.Pref("key_dailyProgress0"));
            string after = game.Screen();
            Assert.Contains("label Complete: 已完成", after);
            Assert.DoesNotContain("click GetReward", after);
            Assert.Contains("no clickable object", game.Do("click GetReward"));
            Assert.Equal("10", game.Pref("Key_DiamondCount"));
        }
    }

    [Fact]
    public void DailyTasksStayLockedUntilTheGuideUnlocksThem()
    {
        using (var game = new GameSession(Prefs("\"Key_Daily\":0")))
        {
            game.WaitFor("click UI_Menu_StartButton", 20, 1);
            game.Do("click UI_Menu_Task", "wait 1");
            Assert.DoesNotContain("label Name: 收集金币", game.Screen());
            game.Do("click LockCollider", "wait 1");
            Assert.Contains("sprite Tip: UI_LockTip_font4", game.Screen());
        }
    }

    [Fact]
    public void AReachedAchievementIsClaimedOnce()
    {
        using (var game = new GameSession(Prefs("\"Key_CoinCount\":38000,\"Key_DiamondCount\":0")))
        {
            game.WaitFor("click UI_Menu_StartButton", 20, 1);
            // Unlocking a role reaches 新伙伴 (解锁1个角色), whose reward is 1000 coins and 5 diamonds.
            game.Do("click UI_Menu_SelRole", "wait 1", "click UI_SelRole_Role2", "click UI_SelRole_Unlock",
                "click ReturnButton", "wait 1");
            Assert.Contains("sprite Achieventhasreward", game.Screen());

            game.Do("click UI_Menu_ChengJiu", "wait 1");
            string list = game.Screen();
            Assert.Contains("label AchieveName: 新伙伴", list);
            Assert.Contains("click GetReward", list);

            game.Do("click GetReward", "wait 1");
            Assert.Equal("1000", game.Pref("Key_CoinCount"));
            Assert.Equal("5", game.Pref("Key_DiamondCount"));
            Assert.Equal("2", game.Pref("Key_AchieveType6"));
            Assert.DoesNotContain("click GetReward", game.Screen());
            Assert.Contains("no clickable object", game.Do("click GetReward"));
            Assert.Equal("1000", game.Pref("Key_CoinCount"));
        }
    }

    [Fact]
    public void TheFiftiethJumpReachesTheJumpAchievement()
    {
        // 49 of 跳跃50次's 50 jumps, as the game saves them.
        using (var game = new GameSession(Prefs("\"Key_AchieveProgress4\":0.9799996,\"Key_LuckyCoinCount\":0")))
        {
            game.WaitFor("click UI_Menu_StartButton", 20, 1);
            // One jump a few metres into level 1, then back to the menu from the pause menu.
            game.Do("click UI_Menu_StartButton", "wait 1", "click LevelMode", "wait 3", "click Go", "wait 8", "swipe up", "wait 1",
                "click PauseButton", "click UI_PauseMenu_ReturnMenubg", "wait 3");
            game.Do("click UI_Menu_ChengJiu", "wait 1", "click GetReward", "wait 1");
            Assert.Equal("3", game.Pref("Key_LuckyCoinCount"));
            Assert.Equal("2", game.Pref("Key_AchieveType4"));
        }
    }
}
