using System;
using System.Collections;
using System.IO;
using System.Reflection;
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
    public void AnAchievementWhoseLastStageIsDrawnShowsItDone()
    {
        // 新伙伴's third and last stage reached, not yet drawn.
        using (var game = new GameSession(Prefs("\"Key_AchieveType6\":3,\"Key_AchieveProgress6\":1.0")))
        {
            game.WaitFor("click UI_Menu_StartButton", 20, 1);
            game.Do("click UI_Menu_ChengJiu", "wait 1", "click GetReward", "wait 1");
            Assert.Equal("4", game.Pref("Key_AchieveType6"));
            string row = Tab(game.Screen(), "AchieveName: 新伙伴", "AchieveName: 闯关");
            Assert.Contains("label Finished: 已领取", row);
            Assert.DoesNotContain("未完成", row);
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

    /// <summary> From the menu, the level shown on the map run to its end and back to the menu. </summary>
    static void RunALevel(GameSession game, bool tutorialTrack)
    {
        LevelModeTests.OpenMap(game);
        if (tutorialTrack)
        {
            LevelModeTests.RunLevelOneToItsEnd(game, "click Get");
        }
        else
        {
            game.Do("click Go");
            LevelModeTests.WaitFor(game, "click Get", 60f);
        }
        game.Do("click ReturnButton", "wait 1", "click ReturnButton", "wait 3", "click UI_Menu_Task", "wait 1");
    }

    /// <summary> The screen dump's lines from one tab's label to the next tab's. </summary>
    static string Tab(string screen, string tab, string next)
    {
        int from = screen.IndexOf("label " + tab);
        return next == null ? screen.Substring(from) : screen.Substring(from, screen.IndexOf("label " + next) - from);
    }

    [Fact]
    public void TheTimedTaskIconStaysOnTheMenuShownAgainFromTheMap()
    {
        // 590 s online: the timed task opens about 10 s after the start and its icon shows on the menu.
        using (var game = new GameSession(Prefs("\"key_onlineTime\":590")))
        {
            game.WaitFor("click UI_Menu_StartButton", 20, 1);
            Assert.Contains("click TimetaskIconbutton", game.WaitFor("click TimetaskIconbutton", 15, 1));
            // The map and back: the menu loads its scene again.
            LevelModeTests.OpenMap(game);
            game.Do("click ReturnButton", "wait 1", "click ReturnButton", "wait 3");
            string menu = game.Screen();
            Assert.Contains("click UI_Menu_StartButton", menu);
            Assert.Contains("click TimetaskIconbutton", menu);
        }
    }

    [Fact]
    public void TheTimedTaskIsClaimableOnlyOnceItsGoalIsReached()
    {
        // 590 s online: the timed task 5分钟内收集50个金币 (time slot 0) opens about 10 s after the start.
        // 26 coins taken earlier today: the daily coin task is done, not yet claimed.
        using (var game = new GameSession(Prefs("\"Key_Daily\":2,\"Key_DiamondCount\":0,\"key_onlineTime\":590,"
            + "\"GetCoin\":26,\"key_dailyProgress0\":1.0")))
        {
            game.WaitFor("click UI_Menu_StartButton", 20, 1);
            game.Do("wait 12");
            RunALevel(game, true);
            // Level 1's 17 coins make 43 of the 50.
            string tasks = game.Screen();
            string timed = Tab(tasks, "TimeTab", null);
            Assert.Contains("label Details: 5分钟内收集50个金币", timed);
            Assert.Contains("label Progress_Current: 43", timed);
            Assert.DoesNotContain("click GetReward", timed);
            Assert.Contains("click GetReward", Tab(tasks, "MainTab", "DailyTab"));
            Assert.Contains("click GetReward", Tab(tasks, "DailyTab", "TimeTab"));

            // The daily task's 10 diamonds and the main task's 500 coins; then level 2's coins reach the 50.
            game.Do("click GetReward", "wait 1", "click GetReward", "wait 1", "click ReturnButton", "wait 2");
            Assert.Equal("10", game.Pref("Key_DiamondCount"));
            Assert.Equal("517", game.Pref("Key_CoinCount"));
            RunALevel(game, false);
            Assert.Contains("click GetReward", Tab(game.Screen(), "TimeTab", null));
            int coins = int.Parse(game.Pref("Key_CoinCount"));
            game.Do("click TimeTab", "click GetReward", "wait 1");
            Assert.Equal(coins + 1000, int.Parse(game.Pref("Key_CoinCount")));
            Assert.Equal("15", game.Pref("Key_DiamondCount"));
        }
    }

    [Fact]
    public void TheThirtyMinuteSlotTakesItsOwnTaskAfterTheFirstTimedOutDone()
    {
        // 590 s online: time slot 0 (5分钟内收集50个金币) opens about 10 s after the start; with 45 coins
        // taken earlier today, level 1's coins reach its goal. It is left unclaimed until it times out.
        using (var game = new GameSession(Prefs("\"key_onlineTime\":590,\"GetCoin\":45")))
        {
            game.WaitFor("click UI_Menu_StartButton", 20, 1);
            game.Do("wait 12");
            RunALevel(game, true);
            Assert.Contains("click GetReward", Tab(game.Screen(), "TimeTab", null));

            // The main task's reward opens level 2, which starts at 1795 s online: time slot 1
            // (5分钟内单局跑500米) opens during its run.
            game.Do("click GetReward 1", "wait 1", "click ReturnButton", "wait 2");
            LevelModeTests.OpenMap(game);
            for (int i = 0; i < 2000 && float.Parse(game.Pref("key_onlineTime"), System.Globalization.CultureInfo.InvariantCulture) < 1795; i++)
            {
                game.Do("wait 1");
            }
            Assert.Equal("-1", game.Pref("key_currentTimeNum"));
            game.Do("click Go");
            LevelModeTests.WaitFor(game, "click Get", 60f);
            game.Do("click ReturnButton", "wait 1", "click ReturnButton", "wait 3", "click UI_Menu_Task", "wait 1");
            Assert.Equal("1", game.Pref("key_currentTimeNum"));
            string timed = Tab(game.Screen(), "TimeTab", null);
            Assert.Contains("label Details: 5分钟内单局跑500米", timed);
            Assert.DoesNotContain("click GetReward", timed);
        }
    }

    /// <summary>
    /// A copy of the game's folder (GAME_SRC_DIR) whose shipped tables (FileAssets) are changed by `edit`;
    /// in their JSON a table is a string, where each quote is written \" (' stands for one in `edit`'s texts).
    /// </summary>
    static string SrcWithTables(params string[] edit)
    {
        string src = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(src, "src", "Game.csproj"))) src = Path.GetDirectoryName(src);
        src = Path.Combine(src, "src");
        string copy = Path.Combine(Path.GetTempPath(), "game-src-" + Guid.NewGuid().ToString("N"));
        foreach (string file in Directory.GetFiles(Path.Combine(src, "StreamingAssets"), "*", SearchOption.AllDirectories))
        {
            string to = copy + file.Substring(src.Length);
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        Directory.CreateSymbolicLink(Path.Combine(copy, "Resources"), Path.Combine(src, "Resources"));
        Directory.CreateSymbolicLink(Path.Combine(copy, "Scenes"), Path.Combine(src, "Scenes"));
        string tables = Path.Combine(copy, "StreamingAssets", "AssetBundles", "Config", "FileAssets.assetbundle");
        string text = File.ReadAllText(tables);
        for (int i = 0; i < edit.Length; i += 2) text = text.Replace(edit[i].Replace("'", "\\\""), edit[i + 1].Replace("'", "\\\""));
        File.WriteAllText(tables, text);
        return copy;
    }

    [Fact]
    public void ADailyTaskOfGamesPlayedIsReachedBehindAnOverdoneSlotAndClaimedOnce()
    {
        // Daily task 4 (slot 3) asks for one game played, with no run condition.
        string src = SrcWithTables("'Details':'踩3只怪','ConditionID':'[StampMonster]','ConditionParam':'[3]'",
            "'Details':'玩1局游戏','ConditionID':'','ConditionParam':'','Condition_OtherID':'[PlayGameTimes]','Condition_OtherParam':'[1]'");
        Environment.SetEnvironmentVariable("GAME_SRC_DIR", src);
        try
        {
            // 26 coins taken earlier today: the run's first coin takes the daily coin task (slot 0) past its goal.
            using (var game = new GameSession(Prefs("\"Key_Daily\":2,\"GetCoin\":26")))
            {
                game.WaitFor("click UI_Menu_StartButton", 20, 1);
                RunALevel(game, true);
                Assert.Contains("label Details: 玩1局游戏", Tab(game.Screen(), "DailyTab", null));
                Assert.True(float.Parse(game.Pref("key_dailyProgress0"), System.Globalization.CultureInfo.InvariantCulture) > 1);
                Assert.Equal("1.0", game.Pref("key_dailyProgress3"));

                // Of the main task's, slot 0's and slot 3's rewards, the last is claimed; the next game (after
                // the main task's reward, which opens level 2) leaves it so.
                game.Do("click GetReward 3", "wait 1");
                Assert.Equal("-1.0", game.Pref("key_dailyProgress3"));
                game.Do("click GetReward 1", "wait 1", "click ReturnButton", "wait 2");
                RunALevel(game, false);
                Assert.Equal("-1.0", game.Pref("key_dailyProgress3"));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_SRC_DIR", null);
            Directory.Delete(src, true);
        }
    }

    /// <summary> Table rows (JSON) as the game's loader reads them: IDataCell.DeserializeList, as DataFileManager.GetData calls it. </summary>
    static IList Rows(GameSession game, string type, string json)
    {
        MethodInfo load = game.Type("GameCommon.IDataCell").GetMethod("DeserializeList").MakeGenericMethod(game.Type(type));
        return (IList)load.Invoke(null, new object[] { json });
    }

    static int Count(object row, string field)
    {
        return ((IDictionary)row.GetType().GetField(field).GetValue(row)).Count;
    }

    [Fact]
    public void RowsWithEmptyListsLoadAndATaskTableKeepsItsConditions()
    {
        using (var game = new GameSession(Prefs("\"Key_Daily\":2")))
        {
            // A reward row with no items, a task row with no conditions, one with no other conditions.
            Assert.Equal(0, Count(Rows(game, "GameCommon.RewardData", "[{\"ID\":9,\"RewardID\":\"\",\"RewardCount\":\"\"}]")[0], "RewardList"));
            Assert.Equal(0, Count(Rows(game, "GameCommon.TaskData",
                "[{\"ID\":5,\"TaskType\":1,\"Name\":\"喂食\",\"ConditionID\":\"\",\"ConditionParam\":\"\"}]")[0], "Condition"));
            Assert.Equal(0, Count(Rows(game, "GameCommon.TaskData",
                "[{\"ID\":6,\"TaskType\":1,\"ConditionID\":\"[GetCoin]\",\"ConditionParam\":\"[10]\",\"Condition_OtherID\":\"\",\"Condition_OtherParam\":\"\"}]")[0], "Condition_Other"));

            // A task written to its table (IDataCell.SerializeList, as DataFileManager.SetData) and read back.
            IList tasks = Rows(game, "GameCommon.TaskData", "[{\"ID\":2,\"TaskType\":1,\"Name\":\"奔跑\",\"ConditionID\":\"[GameOneShot,RunOverMeter]\","
                + "\"ConditionParam\":\"[1,300]\",\"Condition_OtherID\":\"[RoleSelected,LevelUp]\",\"Condition_OtherParam\":\"[2,1]\"}]");
            MethodInfo save = game.Type("GameCommon.IDataCell").GetMethod("SerializeList").MakeGenericMethod(game.Type("GameCommon.TaskData"));
            object task = Rows(game, "GameCommon.TaskData", (string)save.Invoke(null, new object[] { tasks }))[0];
            Assert.Equal(2, Count(task, "Condition"));
            Assert.Equal(300, ((IDictionary)task.GetType().GetField("Condition").GetValue(task))[Enum.Parse(game.Type("GameCommon.TaskData+eTaskConditionType"), "RunOverMeter")]);
            Assert.Equal(2, Count(task, "Condition_Other"));
        }
    }
}
