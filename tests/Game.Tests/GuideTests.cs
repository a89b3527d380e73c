using System.Collections.Generic;
using Xunit;

/// <summary>
/// The story tutorial (guide mode): the opening cutscene and the in-run finger tips of a first
/// start (step 1), skipping them, and the starter pet of step 3.
/// </summary>
public class GuideTests
{
    [Fact]
    public void FirstStartPlaysTheStoryAndTheFingerTipsThenOpensTheMenu()
    {
        using (var game = new GameSession())
        {
            game.WaitFor("UI_ShowCG(Clone)", 20, 0.1f);
            game.Do("click Background", "click Background", "click Background", "click Background");

            // The opening cutscene talks by itself, with only a skip button over it.
            string screen = game.WaitFor("这里就是书中的世界吗？", 40, 0.1f);
            Assert.Contains("click UI_SkipButton", screen);
            Assert.Contains("我们跑过去吧！", game.WaitFor("我们跑过去吧！", 10, 0.1f));

            Assert.Contains("新手教学", game.WaitFor("新手教学", 20, 0.1f));
            game.Do("click UI_TipFrame_BtnYes");

            // Each tip stops the run until the player makes the move the finger asks for.
            var moves = new Dictionary<string, string> {
                { "跳起来躲过它！", "up" }, { "快铲一下~！", "down" }, { "跳过去！", "up" }, { "再来一下~", "up" },
                { "跳上去！", "up" }, { "跳得更高！", "up" }, { "快到顶儿了！", "up" } };
            var asked = new List<string>();
            for (int i = 0; i < 600 && !screen.Contains("UI_Menu(Clone)"); i++)
            {
                game.Do("wait 0.1");
                screen = game.Screen();
                foreach (var move in moves)
                {
                    if (screen.Contains("label Tip: " + move.Key) && !asked.Contains(move.Key))
                    {
                        asked.Add(move.Key);
                        game.Do("swipe " + move.Value);
                    }
                }
            }
            Assert.Contains("跳起来躲过它！", asked);
            Assert.Contains("快铲一下~！", asked);
            Assert.Contains("再来一下~", asked);

            // The menu, where the guide's next finger points at the start button.
            Assert.Contains("UI_Menu(Clone)", screen);
            Assert.Contains("sprite TaskFinger: UI_Guide_Finger", screen);
            Assert.Equal("2", game.Pref("Key_GuideProgress"));
            Assert.Equal("1", game.Pref("Key_StoryProgress"));
            Assert.Equal("1", game.Pref("Key_FingerGuid_Jump"));
        }
    }

    [Fact]
    public void SkippingTheStoryAndDecliningTheLessonsGoesToTheMenu()
    {
        using (var game = new GameSession("{\"Key_IsFirstGame\":1}"))
        {
            game.WaitFor("click UI_SkipButton", 40, 0.1f);
            game.Do("click UI_SkipButton");
            Assert.Contains("是否体验操作引导", game.WaitFor("新手教学", 5, 0.1f));
            game.Do("click UI_TipFrame_BtnNo");

            string screen = game.WaitFor("UI_Menu(Clone)", 10, 0.1f);
            Assert.Contains("UI_Menu(Clone)", screen);
            Assert.DoesNotContain("label Tip: 跳起来躲过它！", screen);
            Assert.Equal("2", game.Pref("Key_GuideProgress"));
            Assert.Equal("1", game.Pref("Key_StoryProgress"));
        }
    }

    [Fact]
    public void StepThreeGivesTheChosenStarterPetItsName()
    {
        string prefs = "{\"Key_IsFirstGame\":1,\"Key_GuideProgress\":3,\"Key_StoryProgress\":2,"
            + "\"Key_FingerGuid_Jump\":1,\"Key_FingerGuid_Slide\":1}";
        using (var game = new GameSession(prefs))
        {
            Assert.Contains("click UI_SelBtn2", game.WaitFor("UI_InsPetSel(Clone)", 30, 0.1f));
            game.Do("click UI_SelBtn2", "wait 0.5");
            Assert.Equal("1", game.Pref("Key_PetLevelID3"));
            Assert.Equal("3", game.Pref("Key_PetPosID3"));

            // The pet's conversation: a tap for each line.
            Assert.Contains("这只宠物会一直陪着你！", game.Screen());
            game.Do("tap", "wait 0.5");
            Assert.Contains("快摸摸宠物蛋，让它出来吧！", game.Screen());
            game.Do("tap", "wait 0.5");

            // Rubbing the egg (four times back and forth) hatches it; then the pet is named.
            Assert.Contains("sprite TouchFinger:", game.Screen());
            for (int i = 0; i < 4; i++) game.Do("swipe right", "swipe left");
            Assert.Contains("你的名字", game.WaitFor("UI_Name(Clone)", 10, 0.1f));
            game.Do("type 小白", "click ButtonOk", "wait 1");

            string screen = game.Screen();
            Assert.Contains("UI_Pets(Clone)", screen);
            Assert.Contains("label PetName: 小白", screen);
            Assert.Contains("sprite ShopFinger: UI_Guide_Finger", screen);
            Assert.Equal("%E5%B0%8F%E7%99%BD", game.Pref("Key_PetNameID3"));
        }
    }
}
