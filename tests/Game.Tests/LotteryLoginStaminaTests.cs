/*
 * Drives the game through GameSession to check the lucky wheel, the daily login reward and stamina
 * recovery. Each test builds a save with Prefs, starts a session on it and waits for the menu. It
 * then sends clicks and waits, and reads the screen dump and the saved prefs. The login test
 * carries its state into a second session by saving the prefs and starting again from that file's
 * text.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The lucky wheel (J18), the daily login reward (J4) and stamina over time (J5).
/// </summary>
public class LotteryLoginStaminaTests
{
    /// <summary>
    /// With loginTaken false, the last login date is set to yesterday's midnight, so this start
    /// falls on a new day. The extra keys follow the login entry, joined by the comma added here.
    /// </summary>
    static string Prefs(string extra, bool loginTaken = true)
    {
        string login = loginTaken
            ? GameSession.LoginTakenToday + ","
            : "\"Key_LastLoginDate\":\"" + DateTime.Now.Date.AddDays(-1).ToString() + "\",";
        return GameSession.MenuPrefs(login + extra);
    }

    [Fact]
    public void DrawWithALuckyCoinGivesAPrizeAndSpendsTheCoin()
    {
        using (var game = new GameSession(Prefs("\"Key_LuckyCoinCount\":1")))
        {
            game.WaitFor("UI_Menu(Clone)", 20, 1);
            game.Do("click UI_Menu_Lottery", "wait 1", "click Lottery_StartButton", "wait 5");
            // Captures the prize name as the run of non-digits after the colon and its count as
            // the digits that follow.
            Match tip = Regex.Match(game.Screen(), "获得：(\\D+?)(\\d+)个");
            Assert.True(tip.Success, "no prize tip");

            string prize = tip.Groups[1].Value;
            // Maps each prize name to the pref key it raises; an unknown name leaves null and
            // fails the next assertion.
            string key = prize == "钻石" ? "Key_DiamondCount"
                : prize == "宠物碎片" ? "Key_CollectPetchip"
                : prize == "幸运金币" ? "Key_LuckyCoinCount"
                : prize == "幽灵药剂" ? "Key_GhostDrugProCount"
                : prize == "金币" ? "Key_CoinCount"
                : prize == "接力道具" ? "Key_RolerelayProCount"
                : prize == "护盾道具" ? "Key_ProtectionProCount" : null;
            Assert.NotNull(key);
            // The shown count is compared with the stored total, so the start save must hold none
            // of that prize.
            Assert.Equal(tip.Groups[2].Value, game.Pref(key));
            // The one lucky coin is spent by the draw. When the prize is itself lucky coins, the
            // stored count is the prize count, which was checked just above.
            if (key != "Key_LuckyCoinCount") Assert.Equal("0", game.Pref("Key_LuckyCoinCount"));
        }
    }

    [Fact]
    public void StartingADrawShowsTheCoinsAndSpinsLeftAfterItsCost()
    {
        using (var game = new GameSession(Prefs("\"Key_LuckyCoinCount\":3")))
        {
            game.WaitFor("UI_Menu(Clone)", 20, 1);
            game.Do("click UI_Menu_Lottery", "wait 1");
            Assert.Contains("label LuckycoinCount: 3", game.Screen());
            // After only 0.1 s the cost is already taken: 3 coins show as 2, with 2 spins left.
            game.Do("click Lottery_StartButton", "wait 0.1");
            string screen = game.Screen();
            Assert.Contains("label LuckycoinCount: 2", screen);
            Assert.Contains("label RemainTimes: 2", screen);
        }
    }

    [Fact]
    public void DrawWithoutALuckyCoinIsRefused()
    {
        using (var game = new GameSession(Prefs("\"Key_CoinCount\":0")))
        {
            game.WaitFor("UI_Menu(Clone)", 20, 1);
            game.Do("click UI_Menu_Lottery", "wait 1", "click Lottery_StartButton", "wait 5");
            string screen = game.Screen();
            Assert.Contains("幸运金币不足", screen);
            Assert.DoesNotContain("获得：", screen);
        }
    }

    [Fact]
    public void TheDaysLoginRewardIsGivenOnce()
    {
        string saved;
        // Day 3 claimed with 100 coins: the 8000-coin reward gives 8100, and the day counter moves
        // on to 4.
        using (var game = new GameSession(Prefs("\"Key_RewarDays\":3,\"Key_CoinCount\":100", loginTaken: false)))
        {
            game.WaitFor("UI_Menu(Clone)", 20, 1);
            Assert.Contains("UI_EveryDayLogin", game.Screen());
            game.Do("click UI_EveryDayLogin_RewardBtn", "wait 1");
            Assert.Contains("label ThingNum: X8000", game.Screen());
            Assert.Equal("8100", game.Pref("Key_CoinCount"));
            Assert.Equal("4", game.Pref("Key_RewarDays"));
            // Writes the prefs to disk so that the data file holds the claim; its text seeds the
            // second session.
            game.Type("UnityEngine.PlayerPrefs").GetMethod("Save").Invoke(null, null);
            saved = game.DataText("PlayerPrefs.json");
        }
        // Started again the same day: no popup, nothing given again.
        using (var game = new GameSession(saved))
        {
            game.WaitFor("UI_Menu(Clone)", 20, 1);
            game.Do("wait 1");
            Assert.DoesNotContain("UI_EveryDayLogin", game.Screen());
            Assert.Equal("8100", game.Pref("Key_CoinCount"));
        }
    }

    [Fact]
    public void StaminaComesBackAfter600SecondsOfPlay()
    {
        using (var game = new GameSession(Prefs("\"Key_BloodCount\":1")))
        {
            game.WaitFor("UI_Menu(Clone)", 20, 1);
            Assert.Matches("label Recoverbloodtime: \\d+:\\d+", game.Screen());
            Assert.Equal("1", game.Pref("Key_BloodCount"));
            // Ten minutes of play adds exactly one stamina, from 1 to 2.
            game.Do("wait 600");
            Assert.Equal("2", game.Pref("Key_BloodCount"));
        }
    }

    [Fact]
    public void OnANewDayTheTimeAwayRefillsStaminaUpToFive()
    {
        // An hour away on a new login day lifts stamina from 1 to 5.
        string lastQuit = DateTime.Now.AddHours(-1).ToString();
        using (var game = new GameSession(Prefs("\"Key_BloodCount\":1,\"Key_Lasttime\":\"" + lastQuit + "\"", loginTaken: false)))
        {
            game.WaitFor("UI_Menu(Clone)", 20, 1);
            Assert.Equal("5", game.Pref("Key_BloodCount"));
        }
    }
}
