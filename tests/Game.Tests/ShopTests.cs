using Xunit;

/// <summary>
/// The shop (JOBS.md J10): opened from the menu's "+" buttons; stamina is paid in diamonds, coins and
/// diamonds through the billing stand-in, which answers unpaid unless the test itself makes it pay.
/// "click 0_Sprite_Bg" buys the tab's last item (the click takes the last object of that name):
/// 20 stamina for 30 diamonds, 15000 coins.
/// </summary>
public class ShopTests
{
    static string Prefs(string extra)
    {
        // Past the tutorial, today's login reward already taken: the menu comes up with no popup.
        return GameSession.MenuPrefs(GameSession.LoginTakenToday + "," + extra);
    }

    [Fact]
    public void StaminaBoughtWithDiamondsThenTheShopClosesToTheMenu()
    {
        using (var game = new GameSession(Prefs("\"Key_DiamondCount\":50,\"Key_BloodCount\":5")))
        {
            game.WaitFor("UI_Menu(Clone)", 20, 1);
            game.Do("click UI_Menu_BloodBtn+", "wait 1", "click 0_Sprite_Bg", "wait 1");
            Assert.Equal("25", game.Pref("Key_BloodCount"));
            Assert.Equal("20", game.Pref("Key_DiamondCount"));
            Assert.Contains("label ThingNum: X20", game.Screen());

            game.Do("click UI_BuySucRightBtn", "wait 1", "click ReturnButton", "wait 1");
            string screen = game.Screen();
            Assert.Contains("UI_Menu(Clone)", screen);
            Assert.DoesNotContain("UI_Shop(Clone)", screen);
        }
    }

    [Fact]
    public void StaminaRefusedWithTooFewDiamonds()
    {
        using (var game = new GameSession(Prefs("\"Key_DiamondCount\":10,\"Key_BloodCount\":5")))
        {
            game.WaitFor("UI_Menu(Clone)", 20, 1);
            game.Do("click UI_Menu_BloodBtn+", "wait 1", "click 0_Sprite_Bg", "wait 1");
            Assert.Contains("您的钻石数量不足，请去商店购买哦！", game.Screen());
            Assert.Equal("5", game.Pref("Key_BloodCount"));
            Assert.Equal("10", game.Pref("Key_DiamondCount"));
        }
    }

    [Fact]
    public void CoinPurchaseLeftUnpaidGrantsNothing()
    {
        using (var game = new GameSession(Prefs("\"Key_CoinCount\":100")))
        {
            game.WaitFor("UI_Menu(Clone)", 20, 1);
            game.Do("click UI_Menu_CoinBtn+", "wait 1", "click 0_Sprite_Bg", "wait 1");
            Assert.Equal("100", game.Pref("Key_CoinCount"));
            Assert.DoesNotContain("UI_BuySuccess", game.Screen());
        }
    }

    [Fact]
    public void CoinPurchasePaidByTheTestGrantsTheCoins()
    {
        using (var game = new GameSession(Prefs("\"Key_CoinCount\":100")))
        {
            game.WaitFor("UI_Menu(Clone)", 20, 1);
            game.Type("AndroidBridge").GetField("PayAnswer").SetValue(null, 1);
            game.Do("click UI_Menu_CoinBtn+", "wait 1", "click 0_Sprite_Bg", "wait 1");
            Assert.Equal("15100", game.Pref("Key_CoinCount"));
            string screen = game.Screen();
            Assert.Contains("UI_BuySuccess", screen);
            Assert.Contains("label CoinCount: 15100", screen);
        }
    }
}
