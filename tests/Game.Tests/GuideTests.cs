using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The story tutorial (guide mode): the opening cutscene and the in-run finger tips of a first
/// start (step 1), skipping them, and the starter pet of step 3.
/// </summary>
public class GuideTests
{
    /// <summary> The move each finger's tip asks for. </summary>
    static readonly Dictionary<string, string> Moves = new Dictionary<string, string> {
        { "跳起来躲过它！", "up" }, { "快铲一下~！", "down" }, { "跳过去！", "up" }, { "再来一下~", "up" },
        { "跳上去！", "up" }, { "跳得更高！", "up" }, { "快到顶儿了！", "up" } };

    /// <summary> Every tip of the lessons, in order: the fingers' and those between them. </summary>
    static readonly string[] Tips = { "跳起来躲过它！", "好险！", "快铲一下~！", "撞到就糟啦~", "跳过去！", "再来一下~",
        "好悬啊！", "跳上去！", "跳得更高！", "快到顶儿了！", "身手矫健！" };

    /// <summary>
    /// Accepts the lessons and plays them to the menu, making at each finger the move it asks for once the
    /// game has paused on it (first the other move, with `wrongFirst`, which must leave the finger up);
    /// returns the tips as they came.
    /// </summary>
    static List<string> PlayLessons(GameSession game, bool wrongFirst)
    {
        Assert.Contains("是否体验操作引导", game.WaitFor("新手教学", 20, 0.1f));
        game.Do("click UI_TipFrame_BtnYes");
        var tips = new List<string>();
        string screen = "", last = null;
        for (int i = 0; i < 600 && !screen.Contains("UI_Menu(Clone)"); i++)
        {
            game.Do("wait 0.1");
            screen = game.Screen();
            Match tip = Regex.Match(screen, "label Tip: (\\S+)");
            string shown = tip.Success ? tip.Groups[1].Value : null;
            if (shown != null && shown != last)
            {
                tips.Add(shown);
                string move;
                if (Moves.TryGetValue(shown, out move))
                {
                    game.Do("wait 1");
                    Assert.Equal(0f, (float)game.Type("UnityEngine.Time").GetProperty("timeScale").GetValue(null));
                    if (wrongFirst)
                    {
                        game.Do("swipe " + (move == "up" ? "down" : "up"), "wait 1");
                        Assert.Contains("label Tip: " + shown, game.Screen());
                    }
                    game.Do("swipe " + move);
                }
            }
            last = shown;
        }
        Assert.Contains("UI_Menu(Clone)", screen);
        return tips;
    }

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

            // Each finger stops the run until the player makes its move; the wrong swipe changes nothing.
            Assert.Equal(Tips, PlayLessons(game, true));

            // The menu, where the guide's next finger points at the start button.
            Assert.Contains("sprite TaskFinger: UI_Guide_Finger", game.Screen());
            Assert.Equal("2", game.Pref("Key_GuideProgress"));
            Assert.Equal("1", game.Pref("Key_StoryProgress"));
            Assert.Equal("1", game.Pref("Key_FingerGuid_Jump"));
        }
    }

    [Fact]
    public void SkippingTheStoryStartsTheLessonsOnce()
    {
        using (var game = new GameSession("{\"Key_IsFirstGame\":1}"))
        {
            // Skipped at its second line, once the first cutscene's fade is over.
            game.WaitFor("神奇的娃娃就在前面！", 40, 0.1f);
            game.Do("click UI_SkipButton");
            Assert.Equal(Tips, PlayLessons(game, false));
            Assert.Equal("2", game.Pref("Key_GuideProgress"));
            Assert.Equal("1", game.Pref("Key_StoryProgress"));
        }
    }

    [Fact]
    public void SkippingTheStoryAndDecliningTheLessonsGoesToTheMenu()
    {
        using (var game = new GameSession("{\"Key_IsFirstGame\":1}"))
        {
            game.WaitFor("神奇的娃娃就在前面！", 40, 0.1f);
            game.Do("click UI_SkipButton");
            Assert.Contains("是否体验操作引导", game.WaitFor("新手教学", 5, 0.1f));
            game.Do("click UI_TipFrame_BtnNo");

            // The menu, with the guide going on at the start button, as after a plain decline.
            game.WaitFor("sprite TaskFinger: UI_Guide_Finger", 10, 0.1f);
            game.Do("wait 3");
            string screen = game.Screen();
            Assert.Contains("sprite TaskFinger: UI_Guide_Finger", screen);
            Assert.DoesNotContain("新手教学", screen);
            Assert.Equal("2", game.Pref("Key_GuideProgress"));
            Assert.Equal("1", game.Pref("Key_StoryProgress"));
            Assert.Empty((List<string>)game.Type("UnityEngine.Host").GetField("Errors").GetValue(null));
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

    [Fact]
    public void AConversationUnloadedMidwayBuildsItsMaskAgainForTheNextLine()
    {
        string prefs = "{\"Key_IsFirstGame\":1,\"Key_GuideProgress\":3,\"Key_StoryProgress\":2,"
            + "\"Key_FingerGuid_Jump\":1,\"Key_FingerGuid_Slide\":1}";
        using (var game = new GameSession(prefs))
        {
            game.WaitFor("UI_InsPetSel(Clone)", 30, 0.1f);
            game.Do("click UI_SelBtn2", "wait 0.5");
            Assert.Contains("这只宠物会一直陪着你！", game.Screen());

            // Its figures, holder and camera unloaded, as the guide does, before the next line.
            object uiManager = game.Type("UIManager").GetProperty("Instance").GetValue(null);
            object ui = uiManager.GetType().GetMethod("GetUI").Invoke(uiManager, new object[] { "UI_LevelConversation" });
            ui.GetType().GetMethod("UnloadAsset").Invoke(ui, null);
            game.Do("tap", "wait 0.5");
            string screen = game.Screen();
            Assert.Contains("快摸摸宠物蛋，让它出来吧！", screen);
            Assert.Contains("_UIObj\n  sprite Mask: black", screen.Replace("\r", ""));
        }
    }

    [Fact]
    public void APlaySoundEventCalledAgainIsNotStoppedByTheEarlierDuration()
    {
        using (var game = new GameSession(GameSession.MenuPrefs()))
        {
            game.ScreensUntil("UI_Set(Clone)");
            Type goType = game.Type("UnityEngine.GameObject");
            object go = Activator.CreateInstance(goType, "PlaySound");
            object sound = goType.GetMethod("AddComponent", new[] { typeof(Type) }).Invoke(go, new object[] { game.Type("Event_PlaySound") });
            object clip = game.Type("UnityEngine.Resources").GetMethod("Load", new[] { typeof(string), typeof(Type) })
                .Invoke(null, new object[] { "Prefabs/Audios/bgm_sea", game.Type("UnityEngine.AudioClip") });
            var play = sound.GetType().GetMethod("PlaySound");
            game.Do("wait 0.1");

            // A clip for 1 s, then within that second a looping one with no end of its own.
            play.Invoke(sound, new object[] { clip, false, 1f });
            game.Do("wait 0.5");
            play.Invoke(sound, new object[] { clip, true, 0f });
            game.Do("wait 1");
            object source = goType.GetMethod("GetComponent", new[] { typeof(Type) }).Invoke(go, new object[] { game.Type("UnityEngine.AudioSource") });
            Assert.True((bool)source.GetType().GetProperty("isPlaying").GetValue(source));
        }
    }
}
