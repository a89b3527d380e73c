using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Level mode as a player meets it: the map from the menu, a level run to its end, the results
/// (next level opened, the chest of a level passed before, the retry after a death), the pause
/// menu and the boss level.
/// </summary>
public class LevelModeTests
{
    const string Coins = "\"Key_CoinCount\":5000";

    /// <summary> Waits a tenth of a second at a time until the screen dump holds the text; returns that dump. </summary>
    internal static string WaitFor(GameSession game, string text, float seconds = 15f)
    {
        string screen = game.WaitFor(text, seconds, 0.1f);
        if (screen.Contains(text)) return screen;
        throw new Exception("no \"" + text + "\" on the screen:\n" + screen);
    }

    static int Distance(string screen)
    {
        Match m = Regex.Match(screen, "label Distance: (\\d+)");
        return m.Success ? int.Parse(m.Groups[1].Value) : -1;
    }

    /// <summary> Runs until the distance shown reaches the value. </summary>
    static void RunTo(GameSession game, int distance)
    {
        for (int i = 0; i < 600 && Distance(game.Screen()) < distance; i++) game.Do("wait 0.1");
    }

    /// <summary> From the menu through the mode choice to the map, with the start panel of the current level up. </summary>
    internal static void OpenMap(GameSession game)
    {
        WaitFor(game, "click UI_Menu_StartButton");
        game.Do("click UI_Menu_StartButton");
        WaitFor(game, "click LevelMode");
        game.Do("click LevelMode");
        WaitFor(game, "click Go");
    }

    /// <summary>
    /// Level 1 is the tutorial's track, then a monster at 58 m and its end point at 76 m; a jump at 56 m
    /// treads on the monster.
    /// </summary>
    internal static string RunLevelOneToItsEnd(GameSession game, string results)
    {
        game.Do("click Go");
        WaitFor(game, "UI_Main(Clone)");
        game.PassTheTutorialTrack();
        RunTo(game, 56);
        game.Do("swipe up");
        return WaitFor(game, results, 30f);
    }

    [Fact]
    public void LevelOneRunToItsEndSavesTheProgressAndTheCoins()
    {
        using (var game = new GameSession(GameSession.MenuPrefs(Coins)))
        {
            OpenMap(game);
            Assert.Contains("label TaskTitle: 第1关", game.Screen());
            RunLevelOneToItsEnd(game, "UI_LevelBalance(Clone)");
            Assert.Equal("4", game.Pref("Key_BloodCount"));

            // The score and the coins show once the finish clip (0.9 s) has played.
            game.Do("wait 1");
            string balance = game.Screen();
            int coins = int.Parse(Regex.Match(balance, "label Coin: (\\d+)").Groups[1].Value);
            Assert.True(coins > 0);
            Assert.Equal((5000 + coins).ToString(), game.Pref("Key_CoinCount"));
            Assert.Equal("1", game.Pref("Key_HasRunToEnd"));

            // Back on the map, the finished main task is claimed: its reward, and the next level opens.
            WaitFor(game, "click Get");
            game.Do("click Get");
            string map = WaitFor(game, "label TaskTitle: 第2关");
            Assert.Contains("click Go", map);
            Assert.Equal((5000 + coins + 500).ToString(), game.Pref("Key_CoinCount"));
            Assert.Equal("1", game.Pref("Key_LevelProgress"));
            Assert.Equal("1", game.Pref("Key_CurrentMainID"));
        }
    }

    [Fact]
    public void ADeathThenAgainCostsAStaminaAndRestarts()
    {
        using (var game = new GameSession(GameSession.MenuPrefs(Coins)))
        {
            OpenMap(game);
            game.Do("click Go");
            WaitFor(game, "UI_Main(Clone)");

            // No jump: the tutorial track's first monster, at 10 m, meets the runner from the side.
            string revive = WaitFor(game, "UI_LevelRevive(Clone)", 30f);
            Assert.InRange(Distance(revive), 8, 12);
            Assert.Equal("0.0", game.Pref("Key_MainTaskProgress"));
            Assert.Equal("4", game.Pref("Key_BloodCount"));

            game.Do("click UI_Again_Btn");
            string again = game.Screen();
            Assert.DoesNotContain("UI_LevelRevive", again);
            Assert.Equal(0, Distance(again));
            Assert.Equal("3", game.Pref("Key_BloodCount"));
            Assert.Equal(3L, game.FlowState());

            // The level runs again from its start, with its coins back in place.
            game.Do("wait 8");
            string running = game.Screen();
            Assert.InRange(Distance(running), 5, 40);
            int points = int.Parse(Regex.Match(running, "label Points: (\\d+)").Groups[1].Value);
            Assert.True(points > Distance(running));
        }
    }

    [Fact]
    public void TheStaminaPlusOfTheRetryScreenEndsTheRunBeforeTheShop()
    {
        using (var game = new GameSession(GameSession.MenuPrefs(Coins)))
        {
            OpenMap(game);
            game.Do("click Go");
            WaitFor(game, "UI_LevelRevive(Clone)", 30f);
            game.Do("click UI_Menu_BloodBtn+");
            WaitFor(game, "UI_Shop(Clone)");
            game.Do("click ReturnButton");

            // The next run is a new one: from its start to the tutorial track's first monster, at 10 m.
            OpenMap(game);
            game.Do("click Go");
            Assert.InRange(Distance(WaitFor(game, "UI_LevelRevive(Clone)", 30f)), 8, 12);
        }
    }

    [Fact]
    public void WithoutStaminaGoShowsTheTipAndNothingStarts()
    {
        using (var game = new GameSession(GameSession.MenuPrefs(Coins + ",\"Key_BloodCount\":0")))
        {
            OpenMap(game);
            game.Do("click Go", "wait 3");
            string screen = game.Screen();
            Assert.Contains("label Content: 没有体力了,快去商店购买吧", screen);
            Assert.DoesNotContain("UI_Main", screen);
            Assert.Equal(8L, game.FlowState());
            Assert.Equal("0", game.Pref("Key_BloodCount"));
        }
    }

    [Fact]
    public void ALevelPassedBeforeEndsWithItsOwnChest()
    {
        using (var game = new GameSession(GameSession.MenuPrefs(Coins + ",\"Key_LevelProgress\":2,\"Key_CurrentMainID\":2")))
        {
            OpenMap(game);
            Assert.Contains("label TaskTitle: 第3关", game.Screen());
            game.Do("click ReturnButton", "wait 0.5");

            // A tap on level 2 of the map opens its start panel again, with level 2's chest rows (201-203).
            game.Do("click LevelPoint2");
            string panel = WaitFor(game, "click Go");
            Assert.Contains("label TaskTitle: 第2关(已完成)", panel);
            Assert.Contains("label Count: X400", panel);
            game.Do("click Go");
            WaitFor(game, "UI_LevelReward(Clone)", 60f);

            // The chest opens for about three seconds before its reward shows.
            game.Do("wait 4");
            string reward = game.Screen();
            bool diamonds = reward.Contains("sprite Icon: Diamond") && game.Pref("Key_DiamondCount") == "6";
            bool sprint = reward.Contains("sprite Icon: Sprint") && game.Pref("Key_StartAddSpeedProCount") == "1";
            bool coins = reward.Contains("sprite Icon: Coin") && game.Pref("Key_CoinCount") == "5400";
            Assert.True(diamonds || sprint || coins, reward);
            Assert.Equal("2", game.Pref("Key_LevelProgress"));

            game.Do("click Continue");
            WaitFor(game, "click Go");
            Assert.Equal(8L, game.FlowState());
        }
    }

    [Fact]
    public void ALevelTappedAfterASwipeOnTheMapIsCentred()
    {
        using (var game = new GameSession(GameSession.MenuPrefs(Coins)))
        {
            OpenMap(game);
            // The swipe glides the camera on along the map; the tap on level 1 brings it back.
            game.Do("click ReturnButton", "wait 0.5", "swipe left", "wait 1", "click LevelPoint1", "wait 2");
            Assert.Contains("label TaskTitle: 第1关", game.Screen());
            object camera = game.Type("UnityEngine.Object").GetMethod("FindObjectOfType", new[] { typeof(Type) }).Invoke(null, new object[] { game.Type("UI_LevelCamera") });
            object position = InRunItemTests.Get(InRunItemTests.Get(camera, "transform"), "position");
            // Level 1 stands at z 10, the camera 2.5 past it.
            Assert.Equal(12.5f, (float)position.GetType().GetField("z").GetValue(position), 2);
        }
    }

    [Fact]
    public void AMapWithAFogPointWithoutItsEffectStillOpens()
    {
        using (var game = new GameSession(GameSession.MenuPrefs(Coins)))
        {
            WaitFor(game, "click UI_Menu_StartButton");
            // Level 3 of the unpacked map holds the camera back at z 35, with no fog effect set.
            string map = System.IO.Path.Combine(game.DataDir, "AssetBundles", "Scene", "xuantu_1.assetbundle");
            System.IO.File.WriteAllText(map, System.IO.File.ReadAllText(map).Replace("\"levelId\": 3}", "\"levelId\": 3, \"endZ\": 35}"));
            OpenMap(game);
            Assert.Contains("label TaskTitle: 第1关", game.Screen());
        }
    }

    [Fact]
    public void ThePauseMenuStopsTheRunUntilContinue()
    {
        using (var game = new GameSession(GameSession.MenuPrefs(Coins)))
        {
            OpenMap(game);
            game.Do("click Go");
            WaitFor(game, "UI_Main(Clone)");
            RunTo(game, 5);
            game.Do("click PauseButton");
            int paused = Distance(game.Screen());
            game.Do("wait 2");
            Assert.Contains("click UI_PauseMenu_ContinueGamebg", game.Screen());
            Assert.Equal(paused, Distance(game.Screen()));

            game.Do("click UI_PauseMenu_ContinueGamebg", "wait 2");
            Assert.DoesNotContain("UI_PauseMenu", game.Screen());
            Assert.True(Distance(game.Screen()) > paused);

            // Back to the menu ends the run.
            game.Do("click PauseButton", "click UI_PauseMenu_ReturnMenubg");
            WaitFor(game, "click UI_Menu_StartButton");
            Assert.Equal(8L, game.FlowState());
        }
    }

    [Fact]
    public void TheBossLevelEndsAfterTheBossFalls()
    {
        using (var game = new GameSession(GameSession.MenuPrefs(Coins + ",\"Key_LevelProgress\":9,\"Key_CurrentMainID\":9")))
        {
            OpenMap(game);
            Assert.Contains("label TaskTitle: 第10关", game.Screen());
            game.Do("click Go");
            Assert.Contains("sprite GameStartLogo: boss来袭", WaitFor(game, "boss来袭"));
            Assert.Equal(10L, game.FlowState());
            game.PassTheTutorialTrack();

            object flow = game.Instance("GameFlow");
            object player = flow.GetType().GetProperty("LocalPlayerObj").GetValue(flow);
            object pb = player.GetType().GetMethod("GetComponent", new Type[] { typeof(Type) }).Invoke(player, new object[] { game.Type("PlayerBehaviour") });
            object boss = pb.GetType().GetField("FightingBoss").GetValue(pb);
            game.Do("wait 5");
            Assert.Equal("Chase", boss.GetType().GetField("State").GetValue(boss).ToString());
            // Its face shows as it comes on; its attack: the layout's missiles fly at the runner
            // as fireballs (their model hidden), and he jumps each one.
            Assert.Contains("sprite BossFace: boss_01", game.Screen());
            foreach (float jumpAt in new[] { 86.9f, 101.9f })
            {
                InRunItemTests.RunTo(game, jumpAt);
                game.Do("swipe up");
            }
            object fireball = InRunItemTests.Get(InRunItemTests.Items(game, "Missile")[0], "transform");
            object model = fireball.GetType().GetMethod("GetChild").Invoke(fireball, new object[] { 0 });
            Assert.False((bool)InRunItemTests.Get(InRunItemTests.Get(model, "gameObject"), "activeSelf"));
            game.Do("wait 5");
            Assert.Equal("Death", boss.GetType().GetField("State").GetValue(boss).ToString());

            // The runner goes on to the end of the level: the results, then the map with the task to claim.
            WaitFor(game, "click Get", 30f);
            Assert.Equal("1", game.Pref("Key_HasRunToEnd"));
        }
    }
    [Fact]
    public void ASoundOnAPooledSourcePlaysToItsEnd()
    {
        using (var game = new GameSession(GameSession.MenuPrefs(Coins)))
        {
            OpenMap(game);
            game.Do("click Go");
            WaitFor(game, "UI_Main(Clone)");
            object audio = game.Type("AudioController").GetProperty("Instance").GetValue(null);
            var pool = (ICollection)audio.GetType().GetField("ASPools").GetValue(audio);
            object[] sources = pool.Cast<object>().ToArray();
            Func<object, bool> playing = s => (bool)s.GetType().GetProperty("isPlaying").GetValue(s);

            // The one-second death sound on one of the run's pooled sources (audio type 5).
            Type id = game.Type("GameCommon.SoundID");
            audio.GetType().GetMethod("Play", new[] { id, typeof(bool), typeof(int) }).Invoke(audio, new object[] { Enum.Parse(id, "Dead"), false, 5 });
            game.Do("wait 0.6");
            Assert.Single(sources, s => playing(s));
            Assert.Equal(sources.Length - 1, pool.Count);

            // Once it has ended, the source is back in the pool.
            game.Do("wait 1");
            Assert.DoesNotContain(sources, s => playing(s));
            Assert.Equal(sources.Length, pool.Count);
        }
    }
}
