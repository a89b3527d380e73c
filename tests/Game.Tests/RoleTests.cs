/*
 * Drives the game through GameSession with scripted commands and checks the saved prefs, the
 * screen dump and, by reflection, live game objects. Each test starts its own session from a prefs
 * string, and most reach the role screen through ToRoles before acting. Each purchase test checks
 * the money: either the coin or diamond pref falls by the price and the role or costume pref is
 * set, or both stay as they were.
 */
using Xunit;

/// <summary>
/// Roles and costumes (JOBS.md J13): the menu's "UI_Menu_SelRole" passes through UI_GiftSend to
/// UI_SelRole; role 2 (乔) unlocks for 38000 coins; "UI_SelRole_ChangeClother" opens UI_ShowClothers in
/// the UI_huanzhuang scene, where role 1's second costume (id 5) costs 100 diamonds.
/// </summary>
public class RoleTests
{
    /// <summary>
    /// extra is appended after a comma, so it must be one or more key-value pairs with no leading
    /// comma, such as "Key_CoinCount":40000.
    /// </summary>
    static string Prefs(string extra)
    {
        // Past the tutorial, today's login reward already taken: the menu comes up with no popup.
        return GameSession.MenuPrefs(GameSession.LoginTakenToday + ",\"Key_IsBuyExperienceGift\":1," + extra);
    }

    /// <summary>
    /// Waiting for the start button makes sure the menu is up before the role button is clicked;
    /// the wait after it gives the role screen time to open.
    /// </summary>
    static void ToRoles(GameSession game)
    {
        game.WaitFor("click UI_Menu_StartButton", 20, 1);
        game.Do("click UI_Menu_SelRole", "wait 1");
    }

    [Fact]
    public void Role2IsUnlockedWithEnoughCoins()
    {
        using (var game = new GameSession(Prefs("\"Key_CoinCount\":40000")))
        {
            ToRoles(game);
            game.Do("click UI_SelRole_Role2", "wait 1");
            string offer = game.Screen();
            Assert.Contains("label UnlockCoin: 38000", offer);
            Assert.Contains("sprite PaytypeSprite: UI_Menu_coin", offer);

            // With 40000 coins the 38000 unlock goes through: 40000 - 38000 leaves 2000, and the
            // role's level pref goes from absent to 1.
            game.Do("click UI_SelRole_Unlock", "wait 1");
            Assert.Equal("1", game.Pref("Key_JoeLevel"));
            Assert.Equal("2000", game.Pref("Key_CoinCount"));
            Assert.DoesNotContain("click UI_SelRole_Unlock", game.Screen());

            // Wearing the role is a separate click after the unlock, and it sets Key_CurrentRoleID
            // to 2.
            game.Do("click UI_SelRole_Use", "wait 1");
            Assert.Equal("2", game.Pref("Key_CurrentRoleID"));
        }
    }

    [Fact]
    public void Role2IsRefusedWithTooFewCoins()
    {
        using (var game = new GameSession(Prefs("\"Key_CoinCount\":5000")))
        {
            ToRoles(game);
            // 5000 coins is below the 38000 price, so the unlock is refused: the level pref stays
            // absent (Pref gives null) and the coins stay at 5000.
            game.Do("click UI_SelRole_Role2", "wait 1", "click UI_SelRole_Unlock", "wait 1");
            Assert.Contains("您的金币数量不足，请去商店购买哦！", game.Screen());
            Assert.Null(game.Pref("Key_JoeLevel"));
            Assert.Equal("5000", game.Pref("Key_CoinCount"));
        }
    }

    [Fact]
    public void ALockedRoleIsNotLevelledUp()
    {
        using (var game = new GameSession(Prefs("\"Key_CoinCount\":5000")))
        {
            ToRoles(game);
            // Role 3 is not unlocked, so levelling it charges nothing and writes no level pref.
            game.Do("click UI_SelRole_Role3", "click UI_SelRole_BtnLevel", "wait 1");
            Assert.Contains("label Content: 人物未解锁！", game.Screen());
            Assert.Null(game.Pref("Key_AijiLevel"));
            Assert.Equal("5000", game.Pref("Key_CoinCount"));
        }
    }

    [Fact]
    public void TheScreenIsOpaqueAgainWhenReopenedAfterReturn()
    {
        using (var game = new GameSession(Prefs("\"Key_CoinCount\":5000")))
        {
            ToRoles(game);
            game.Do("click ReturnButton", "wait 2");
            Assert.Contains("click UI_Menu_SelRole", game.Screen());
            game.Do("click UI_Menu_SelRole", "wait 1");
            // The panel is reached by reflection: UIManager.Instance, then GetUI("UI_SelRole"),
            // then GetComponent with the UIPanel type; an alpha of 1 means the reopened screen is
            // fully opaque.
            object uiManager = game.Type("UIManager").GetProperty("Instance").GetValue(null);
            object selRole = uiManager.GetType().GetMethod("GetUI").Invoke(uiManager, new object[] { "UI_SelRole" });
            object panel = selRole.GetType().GetMethod("GetComponent", new[] { typeof(System.Type) }).Invoke(selRole, new object[] { game.Type("UIPanel") });
            Assert.Equal(1f, (float)panel.GetType().GetProperty("alpha").GetValue(panel));
        }
    }

    [Fact]
    public void TheRoleGuideLevelsUpTheRoleItShows()
    {
        // Guide step 8 opens the role screen on role 1 while role 2 is the saved one.
        string prefs = "{\"Key_IsFirstGame\":1,\"Key_StoryProgress\":9,\"Key_GuideProgress\":8,\"Key_IsBuyExperienceGift\":1,"
            + GameSession.LoginTakenToday + ",\"Key_CoinCount\":5000,\"Key_CurrentRoleID\":2,\"Key_JoeLevel\":1}";
        // Role 2 is saved as current with level 1, so the test can tell which role is levelled:
        // Key_GraceLevel rises to 2 for 1000 coins (5000 - 1000 = 4000), while Key_JoeLevel and
        // the current role stay as saved.
        using (var game = new GameSession(prefs))
        {
            // While the guide runs, the menu is awaited by its finger sprite instead of the start
            // button.
            game.WaitFor("sprite RoleFinger", 20, 1);
            game.Do("click UI_Menu_SelRole", "wait 0.2");
            Assert.Contains("label LevelCoin: 1000", game.Screen());
            game.Do("click UI_SelRole_BtnLevel", "wait 1");
            Assert.Equal("2", game.Pref("Key_GraceLevel"));
            Assert.Equal("1", game.Pref("Key_JoeLevel"));
            Assert.Equal("4000", game.Pref("Key_CoinCount"));
            Assert.Equal("2", game.Pref("Key_CurrentRoleID"));
        }
    }

    [Fact]
    public void ACostumeIsBoughtWithDiamondsAndWorn()
    {
        // 150 diamonds cover the 100-diamond costume once: 150 - 100 leaves 50.
        using (var game = new GameSession(Prefs("\"Key_DiamondCount\":150")))
        {
            ToRoles(game);
            game.Do("click UI_SelRole_ChangeClother", "wait 2", "click UI_Clothers2Btn", "wait 2");
            Assert.Contains("label CloPrice: 100", game.Screen());

            game.Do("click UI_BuyBtn", "wait 2");
            Assert.Equal("50", game.Pref("Key_DiamondCount"));
            Assert.Equal("5", game.Pref("Key_CurUseClothers"));
            // Only the start of Key_IshasClothers is checked, so any entries after "5,1;" do not
            // matter.
            Assert.StartsWith("5,1;", game.Pref("Key_IshasClothers"));
            // Bought and worn: no buy or wear button is left for it.
            string screen = game.Screen();
            Assert.Contains("时装购买成功,已使用！", screen);
            Assert.DoesNotContain("click UI_BuyBtn", screen);
            Assert.DoesNotContain("click UI_UseBtn", screen);

            // The menu's preview and the next run wear it.
            game.Do("click ReturnButton", "wait 2", "click ReturnButton", "wait 2");
            // Two returns close the costume screen and then the role screen, which brings the menu
            // back.
            Assert.Contains("click UI_Menu_SelRole", game.Screen());
            object preShow = game.Instance("UI_Menu_PreShow");
            // The preview's Role object is matched by the prefix of its name, so anything after
            // the prefix does not matter.
            Assert.StartsWith("grace_huanzhuang", Name(preShow.GetType().GetField("Role").GetValue(preShow)));

            game.Do("click UI_Menu_StartButton", "wait 1", "click LevelMode", "wait 3", "click Go", "wait 4");
            object flow = game.Instance("GameFlow");
            Assert.StartsWith("grace_huanzhuang", Name(flow.GetType().GetProperty("LocalPlayerObj").GetValue(flow)));
        }
    }

    /// <summary>
    /// Game types are reached only through reflection here, so a Unity object's name is read
    /// through its name property.
    /// </summary>
    static string Name(object unityObject)
    {
        return (string)unityObject.GetType().GetProperty("name").GetValue(unityObject);
    }
}
