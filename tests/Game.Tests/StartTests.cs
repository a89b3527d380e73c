using System.IO;
using Xunit;

/// <summary>
/// The two ways the game begins: a first start from an empty data folder (the intro comic, the
/// unpacking, the tutorial run) and a start from saved progress (the menu).
/// </summary>
public class StartTests
{
    [Fact]
    public void FirstStartPlaysTheIntroThenBeginsTheTutorialRun()
    {
        using (var game = new GameSession())
        {
            game.Do("wait 1");
            Assert.Contains("UI_ShowCG(Clone)", game.Screen());
            Assert.NotEqual("1", game.Pref("Key_IsFirstGame"));

            // Three taps skip the three pictures, the fourth ends the comic.
            game.Do("click Background", "click Background", "click Background", "click Background");
            Assert.DoesNotContain("UI_ShowCG", game.Screen());
            Assert.Equal("1", game.Pref("Key_IsFirstGame"));

            // No update server answers: the check fails and the start goes on.
            string seen = game.ScreensUntil("检查失败..");
            Assert.Contains("UI_LoadingStart(Clone)", seen);
            Assert.Contains("检查失败..", seen);
            game.Do("wait 3");

            Assert.True(File.Exists(Path.Combine(game.DataDir, "AssetBundles", "Config", "FileAssets.assetbundle")));
            object flow = game.Instance("GameFlow");
            Assert.NotNull(flow.GetType().GetProperty("LocalPlayerObj").GetValue(flow));
            Assert.Equal("Level", flow.GetType().GetField("mode").GetValue(flow).ToString());
            Assert.NotEqual(8L, game.FlowState());
            Assert.Equal("1", game.Pref("Key_GuideProgress"));
            Assert.DoesNotContain("UI_Menu(Clone)", game.Screen());
        }
    }

    [Fact]
    public void SavedProgressStartsAtTheMenuWithTheDailyLogin()
    {
        string prefs = GameSession.MenuPrefs("\"Key_CoinCount\":5000,"
            + "\"Key_DiamondCount\":30,\"Key_BloodCount\":5,\"Key_LastLoginDate\":\"an earlier day\"");
        using (var game = new GameSession(prefs))
        {
            game.ScreensUntil("UI_Set(Clone)");
            string screen = game.Screen();
            Assert.DoesNotContain("UI_ShowCG", screen);
            Assert.Contains("UI_Menu(Clone)", screen);
            Assert.Contains("click UI_Menu_StartButton", screen);
            Assert.Contains("label CoinCount: 5000", screen);
            Assert.Contains("label DiamondCount: 30", screen);
            Assert.Contains("sprite Tili5:", screen);
            Assert.Contains("UI_Set(Clone)", screen);
            Assert.Contains("UI_EveryDayLogin(Clone)", screen);
            Assert.NotEqual("an earlier day", game.Pref("Key_LastLoginDate"));

            // The role preview stands in the menu scene.
            Assert.Equal("UI_xuanren", game.Type("UnityEngine.Application").GetProperty("loadedLevelName").GetValue(null));
            object preShow = game.Instance("UI_Menu_PreShow");
            Assert.NotNull(preShow.GetType().GetField("Role").GetValue(preShow));
            Assert.Equal(8L, game.FlowState());
        }
    }
}
