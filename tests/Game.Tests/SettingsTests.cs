/*
 * Checks the menu's settings bar and the back key by driving a GameSession and reading live game
 * state through reflection. Every test starts from AtMenu and waits for the settings bar before
 * acting. Small helpers wrap the reflection: HasQuit reads a static flag, while Find looks an
 * object up by name and ScreenObject follows UIManager's GetUI to a field of a shown screen. Find
 * and ScreenObject both return a GameObjectView, whose Exists and Active supply the assertions.
 */
using System;
using System.Reflection;
using Xunit;

/// <summary>
/// The settings bar on the menu (quality, the test page) and quitting with the back key.
/// </summary>
public class SettingsTests
{
    /// <summary>
    /// Key_Lasttime starts as a fixed text, so a value saved on quitting can be told apart from it.
    /// </summary>
    static readonly string AtMenu = GameSession.MenuPrefs("\"Key_CoinCount\":5000,"
        + "\"Key_Lasttime\":\"an earlier time\"");

    static void WaitForMenu(GameSession game)
    {
        // The settings bar's clone is taken as the sign that the menu is ready.
        Assert.Contains("UI_Set(Clone)", game.WaitFor("UI_Set(Clone)", 10, 0.02f));
    }

    static bool HasQuit(GameSession game)
    {
        // HasQuit is a static property, so it is read with a null target.
        return (bool)game.Type("UnityEngine.Host").GetProperty("HasQuit").GetValue(null);
    }

    static GameObjectView Find(GameSession game, string name)
    {
        // The result is wrapped even when Find returns null, so Exists can report that no object
        // has the name.
        return new GameObjectView(game.Type("UnityEngine.GameObject").GetMethod("Find", new[] { typeof(string) }).Invoke(null, new object[] { name }));
    }

    /// <summary> A menu object held in a field of a shown screen. </summary>
    static GameObjectView ScreenObject(GameSession game, string screen, string field)
    {
        object uiManager = game.Type("UIManager").GetProperty("Instance").GetValue(null);
        object ui = uiManager.GetType().GetMethod("GetUI", new[] { typeof(string) }).Invoke(uiManager, new object[] { screen });
        // Public and non-public instance fields are both searched, so the field's visibility does
        // not matter.
        object value = ui.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ui);
        // For an array field the first element is used, and a component is turned into its
        // gameObject, so the view holds a GameObject whichever the field holds.
        if (value is Array) value = ((Array)value).GetValue(0);
        if (value.GetType().Name != "GameObject") value = value.GetType().GetProperty("gameObject").GetValue(value);
        return new GameObjectView(value);
    }

    sealed class GameObjectView
    {
        readonly object go;
        public GameObjectView(object go) { this.go = go; }
        public bool Exists { get { return go != null; } }
        /// <summary>
        /// Read Active only when Exists is true, since it calls GetType on the wrapped object.
        /// </summary>
        public bool Active { get { return (bool)go.GetType().GetProperty("activeSelf").GetValue(go); } }
    }

    [Fact]
    public void BackKeyAsksToQuit_NoKeepsPlaying_YesSavesLasttime()
    {
        using (var game = new GameSession(AtMenu))
        {
            WaitForMenu(game);

            game.Do("key Escape");
            Assert.Contains("label Content: 是否退出游戏?", game.Screen());
            game.Do("click UI_TipFrame_BtnNo", "wait 1");
            Assert.DoesNotContain("是否退出游戏?", game.Screen());
            Assert.False(HasQuit(game));
            Assert.Equal("an earlier time", game.Pref("Key_Lasttime"));

            // The exit dialog of the Android side answers yes: the game quits and saves the time.
            game.Do("key Escape", "click UI_TipFrame_BtnYes");
            Assert.True(HasQuit(game));
            string saved = game.Pref("Key_Lasttime");
            Assert.NotEqual("an earlier time", saved);
            // The new time must also be found in the data folder's PlayerPrefs.json.
            Assert.Contains(saved, game.DataText("PlayerPrefs.json"));

            // The program ends there: the command after it is not run.
            Assert.Null(game.Type("Program").GetMethod("Do").Invoke(null, new object[] { "click UI_Menu_Lottery" }));
        }
    }

    [Fact]
    public void ChoosingLowQualityHidesTheMenuEffects()
    {
        using (var game = new GameSession(AtMenu))
        {
            WaitForMenu(game);
            // XunbaoLG and the coin screen's Effectmanager start out active, and a tap makes a
            // pingmu_dianji(Clone) that Find can see.
            Assert.True(ScreenObject(game, "UI_Menu", "XunbaoLG").Active);
            Assert.True(ScreenObject(game, "UI_Coin", "Effectmanager").Active);
            game.Do("tap");
            Assert.True(Find(game, "pingmu_dianji(Clone)").Exists);

            // After low quality is picked and the quality screen is closed, the effects on the
            // menu, coin and blood screens are off, and the quality level is saved as 1 in
            // GameSetting.txt.
            game.Do("wait 1", "click UI_Menu_Set", "click UI_Quality_Low", "click ReturnButton");
            Assert.DoesNotContain("UI_Quality(Clone)", game.Screen());
            Assert.False(ScreenObject(game, "UI_Menu", "XunbaoLG").Active);
            Assert.False(ScreenObject(game, "UI_Coin", "Effectmanager").Active);
            Assert.False(ScreenObject(game, "UI_Blood", "Effect").Active);
            Assert.Contains("\"qualityLevel\":1", game.DataText("GameSetting.txt"));

            // Low quality makes no tap effect either.
            game.Do("tap");
            Assert.False(Find(game, "pingmu_dianji(Clone)").Exists);
        }
    }

    [Fact]
    public void TestPageStartsThePickedLevel()
    {
        using (var game = new GameSession(AtMenu))
        {
            WaitForMenu(game);
            game.Do("click UI_Menu_LiBao1");
            string screen = game.Screen();
            Assert.Contains("label LevelId: 1", screen);
            Assert.Contains("label LevelId: 10", screen);

            // The row of level buttons starts at the template's spot in the row (its parent sits
            // at x -450), each 100 further right.
            object uiManager = game.Type("UIManager").GetProperty("Instance").GetValue(null);
            object page = uiManager.GetType().GetMethod("GetUI").Invoke(uiManager, new object[] { "UI_TestPage" });
            object pageTransform = page.GetType().GetProperty("transform").GetValue(page);
            object levels = pageTransform.GetType().GetMethod("Find").Invoke(pageTransform, new object[] { "Levels" });
            MethodInfo child = levels.GetType().GetMethod("GetChild");
            // Each of the ten level items must sit at x = 100 * index and y = 0: item 0 at 0, item
            // 9 at 900.
            for (int i = 0; i < 10; i++)
            {
                object item = child.Invoke(levels, new object[] { i });
                object local = item.GetType().GetProperty("localPosition").GetValue(item);
                Assert.Equal(100f * i, (float)local.GetType().GetField("x").GetValue(local));
                Assert.Equal(0f, (float)local.GetType().GetField("y").GetValue(local));
            }

            // The last of the level buttons (level 10, the boss level), then the run's preparation screen.
            game.Do("click LevelItem");
            Assert.Contains("UI_Ready(Clone)", game.Screen());
            Assert.DoesNotContain("UI_TestPage(Clone)", game.Screen());
            game.Do("click UI_Ready_Go", "wait 3");

            // Level 10 runs as the boss fight.
            object flow = game.Instance("GameFlow");
            Assert.Equal("Level", flow.GetType().GetField("mode").GetValue(flow).ToString());
            // GetState is asked for the state keyed 3L, and its NowLevelId must be 10, the level
            // picked.
            object levelMode = flow.GetType().GetMethod("GetState").Invoke(flow, new object[] { 3L });
            Assert.Equal(10, levelMode.GetType().GetProperty("NowLevelId").GetValue(levelMode));
            Assert.Equal(10L, game.FlowState());
        }
    }
}
