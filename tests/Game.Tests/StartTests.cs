using System;
using System.Collections;
using System.IO;
using System.Reflection;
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
    /// <summary> A load callback of the given delegate type, which keeps what it is handed, or fails. </summary>
    sealed class Callback
    {
        public object Got;
        public void Take(object o) { Got = o; }
        public void Fail(object o) { throw new InvalidOperationException("a load callback that fails"); }
        public Delegate As(Type type, string method) { return Delegate.CreateDelegate(type, this, GetType().GetMethod(method)); }
    }

    [Fact]
    public void LoadsGoOnAfterAFailingCallbackAndTheTablesBundleLoadsAgain()
    {
        using (var game = new GameSession(GameSession.MenuPrefs()))
        {
            game.ScreensUntil("UI_Menu(Clone)");
            object loader = game.Type("AssetLoader").GetProperty("Instance").GetValue(null);

            // Two queued loads, as the sound and effect managers queue them: the first one's callback fails.
            MethodInfo queue = loader.GetType().GetMethod("LoadAssetAsy");
            Type type = queue.GetParameters()[2].ParameterType;
            var sound = new Callback();
            queue.Invoke(loader, new object[] { "bgm_ui", "Prefabs/Audios/", new Callback().As(type, "Fail") });
            queue.Invoke(loader, new object[] { "bgm_ui", "Prefabs/Audios/", sound.As(type, "Take") });
            game.Do("wait 0.1");
            Assert.Equal("AudioClip", sound.Got.GetType().Name);

            // The tables' bundle, loaded at the start, loads again as FileAssets.PreloadAsset loads it.
            MethodInfo cached = loader.GetType().GetMethod("LoadCachedAsset");
            var tables = new Callback();
            object routine = cached.Invoke(loader, new object[] { "/Config/FileAssets", tables.As(cached.GetParameters()[1].ParameterType, "Take") });
            loader.GetType().GetMethod("StartCoroutine", new[] { typeof(IEnumerator) }).Invoke(loader, new[] { routine });
            game.Do("wait 0.1");
            Assert.Equal("FileAssets", tables.Got.GetType().Name);
        }
    }

    [Fact]
    public void AMapSharedBundleThatIsNoBundleIsNotKept()
    {
        using (var game = new GameSession(GameSession.MenuPrefs()))
        {
            game.ScreensUntil("UI_Menu(Clone)");
            File.WriteAllText(Path.Combine(game.DataDir, "AssetBundles", "Scene", "xuantu_tex.assetbundle"), "not a bundle");
            LevelModeTests.OpenMap(game);
            game.Do("click Go");
            LevelModeTests.WaitFor(game, "UI_LevelRevive(Clone)", 30f);

            // The stamina plus ends the run, which releases the shared bundles, then opens the shop.
            game.Do("click UI_Menu_BloodBtn+");
            LevelModeTests.WaitFor(game, "UI_Shop(Clone)");
        }
    }
}
