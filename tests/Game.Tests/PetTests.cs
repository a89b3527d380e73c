using System;
using System.Collections;
using System.Reflection;
using Xunit;

/// <summary>
/// Pets (JOBS.md J14, J15): the pet screen opened from the menu (UI_Menu_Pets, through UI_GiftSend),
/// buying a pet (its name asked by UI_Name, paid through GameFlow.Pay), feeding it to its next level
/// and evolving it (UI_SelSkill); pet chips as a price; a pet's skill fired from UI_Main in a run.
/// The table's pets: 1 penguin (1000 coins, skill pet, wants Milk x2 and Apple x1 at level 1),
/// 2 wolf (30 pet chips, mount), 3 cat (20 diamonds).
/// </summary>
public class PetTests
{
    static string Prefs(string extra)
    {
        // Past the tutorial, today's login reward already taken: the menu comes up with no popup.
        // Key_PetDataInit 1 keeps the first-start reset of the pet data from clearing the foods given.
        return GameSession.MenuPrefs("\"Key_UnlockSelmode\":2," + GameSession.LoginTakenToday + ","
            + "\"Key_PetDataInit\":1," + extra);
    }

    [Fact]
    public void PetBoughtNamedFedToItsNextLevelAndEvolved()
    {
        using (var game = new GameSession(Prefs("\"Key_CoinCount\":5000,\"Key_PetFoodID3\":5,\"Key_PetFoodID1\":5")))
        {
            game.WaitFor("click UI_Menu_Pets", 20, 1);
            game.Do("click UI_Menu_Pets", "wait 1", "click UI_PetItem1", "wait 1");
            Assert.Contains("label Title: 宠物的名字", game.Screen());

            game.Do("type 小企鹅", "click ButtonOk", "wait 1");
            Assert.Contains("label ThingDescript: 宠物购买成功", game.Screen());
            Assert.Equal("4000", game.Pref("Key_CoinCount"));
            Assert.Equal("1", game.Pref("Key_PetLevelID1"));
            Assert.Equal("1", game.Pref("Key_PetPosID2"));

            game.Do("click UI_BuySucRightBtn", "wait 1");
            string screen = game.Screen();
            Assert.Contains("label PetName: 小企鹅", screen);
            Assert.Contains("label DesiredFoods: 牛奶 X2\\n苹果 X1", screen);
            Assert.DoesNotContain("click UI_Pets_Upgrade", screen);

            game.Do("click Milk", "click Milk", "click Apple", "wait 0.5");
            Assert.Equal("3", game.Pref("Key_PetFoodID3"));
            Assert.Equal("4", game.Pref("Key_PetFoodID1"));
            Assert.Contains("click UI_Pets_Upgrade", game.Screen());

            game.Do("click UI_Pets_Upgrade", "wait 0.5");
            screen = game.Screen();
            Assert.Equal("2", game.Pref("Key_PetLevelID1"));
            Assert.Contains("label Level: 2", screen);
            Assert.Contains("label DesiredFoods: 牛奶 X3\\n苹果 X2", screen);

            // Level 2 grants an evolution: the choice screen offers the two skills of the first group.
            game.Do("click UI_Pets_Evolve", "wait 2");
            screen = game.Screen();
            Assert.Contains("label Desc1: 技能回复时间5", screen);
            Assert.Contains("label Desc2: 技能持续时间1", screen);

            game.Do("click UI_SelSkill_Sel1", "wait 1");
            screen = game.Screen();
            Assert.Equal("1", game.Pref("Key_PetSkillID1_1"));
            Assert.Contains("UI_Pets(Clone)", screen);
            Assert.DoesNotContain("click UI_Pets_Evolve", screen);
        }
    }

    [Fact]
    public void BuyingWithTooFewChipsIsRefused()
    {
        using (var game = new GameSession(Prefs("\"Key_CollectPetchip\":10")))
        {
            game.WaitFor("click UI_Menu_Pets", 20, 1);
            game.Do("click UI_Menu_Pets", "wait 1");
            Assert.Contains("sprite PayType: Petchip", game.Screen());

            game.Do("click UI_PetItem2", "wait 1", "click ButtonOk", "wait 1");
            Assert.Contains("label Content: 您的碎片不足，努力收集吧", game.Screen());
            Assert.Equal("10", game.Pref("Key_CollectPetchip"));
            Assert.Equal("0", game.Pref("Key_PetLevelID2") ?? "0");
            Assert.Equal("0", game.Pref("Key_PetPosID1") ?? "0");
        }
    }

    [Fact]
    public void PetSkillFiresInARun()
    {
        // The penguin in slot 2, evolved with "开局释放技能" (group 2, skill 10): its skill is ready at the start.
        using (var game = new GameSession(Prefs("\"Key_PetLevelID1\":1,\"Key_PetPosID2\":1,\"Key_PetSkillID12\":10")))
        {
            game.WaitFor("click UI_Menu_Pets", 20, 1);
            game.Do("click UI_Menu_StartButton", "wait 1", "click EndlessMode", "wait 1", "click ButtonOk", "wait 1", "click UI_Ready_Go");
            game.WaitFor("click PetSkillButton", 10, 0.5f);

            Type skill = game.Type("PetSkillControl");
            Assert.Null(FindObject(game, skill));
            game.Do("click PetSkillButton", "wait 0.5");
            string screen = game.Screen();
            Assert.Contains("UI_RunningFlush(Clone)", screen);
            Assert.Contains("label SkillName: 冰破星辰", screen);
            Assert.NotNull(FindObject(game, skill));

            // The skill lasts its duration (5 s at level 1), then the pet charges again.
            game.Do("wait 5");
            Assert.Null(FindObject(game, skill));
        }
    }

    [Fact]
    public void PetButtonsComeBackAfterTheRewardRideAndBothSkillsFire()
    {
        // The wolf (mount, 40 s to charge) in slot 1, the penguin charged from the start in slot 2.
        using (var game = new GameSession(Prefs("\"Key_PetLevelID1\":1,\"Key_PetLevelID2\":1,\"Key_PetPosID1\":2,"
            + "\"Key_PetPosID2\":1,\"Key_PetSkillID12\":10,\"Key_EndlessMode_PlayerName\":\"Neo\"")))
        {
            game.WaitFor("click UI_Menu_Pets", 20, 1);
            game.Do("click UI_Menu_StartButton", "wait 1", "click EndlessMode", "wait 1", "click UI_Ready_Go");
            // Jumping all the way clears the monsters up to the reward portal; the ride (state 6) comes back to state 4.
            RunJumping(game, 6);
            RunJumping(game, 4);
            // The run's start-over intro shows UI_Main again while it is shown.
            for (int i = 0; i < 8; i++)
            {
                game.Do("swipe up", "wait 0.5");
            }
            string screen = game.Screen();
            Assert.Contains("click PetSkillButton", screen);
            Assert.Contains("click PetMountButton", screen);

            Type skill = game.Type("PetSkillControl");
            game.Do("click PetMountButton", "wait 0.5", "click PetSkillButton", "wait 0.5");
            MethodInfo find = game.Type("UnityEngine.Object").GetMethod("FindObjectsOfType", new Type[] { typeof(Type) });
            Assert.Equal(2, ((Array)find.Invoke(null, new object[] { skill })).Length);
        }
    }

    [Fact]
    public void ThePetScreenLetsGoOfItsSkillTextsOnceDestroyed()
    {
        using (var game = new GameSession(Prefs("\"Key_CoinCount\":5000")))
        {
            game.WaitFor("click UI_Menu_Pets", 20, 1);
            game.Do("click UI_Menu_Pets", "wait 1", "click ReturnButton", "wait 1");
            // Choosing a level on the map closes and destroys every screen, the pet screen with them.
            game.Do("click UI_Menu_StartButton", "wait 1", "click LevelMode", "wait 3", "click Go");
            Assert.Contains("UI_Main(Clone)", game.WaitFor("UI_Main(Clone)", 10, 0.5f));

            Type eventType = game.Type("UIEventType");
            var handlers = (IDictionary)game.Type("UIManager").GetField("_handlers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            object key = Enum.Parse(eventType, "Playlveffect");
            if (handlers.Contains(key))
            {
                foreach (Delegate handler in (IEnumerable)handlers[key])
                {
                    Assert.NotEqual("UI_PetSkillItem", handler.Target.GetType().Name);
                }
            }
        }
    }

    [Fact]
    public void AnEvolvedSkillOfTenOrMoreIsShown()
    {
        // The penguin at level 2, evolved with 技能回复时间5 (group 1, skill 1), at the full intimacy of 1000:
        // the evolved value doubles to 10.
        using (var game = new GameSession(Prefs("\"Key_PetLevelID1\":2,\"Key_PetPosID2\":1,\"Key_PetSkillID11\":1,\"Key_PetIntimateID1\":1000")))
        {
            game.WaitFor("click UI_Menu_Pets", 20, 1);
            game.Do("click UI_Menu_Pets", "wait 1", "click UI_PetItem1", "wait 1");
            Assert.Contains("label Skill: 冰破星辰\\n技能回复", game.Screen());
        }
    }

    [Fact]
    public void APetsEvolveStateLeavesTheSkillSlotsOfTheOthersAlone()
    {
        using (var game = new GameSession(Prefs("\"Key_PetLevelID1\":2")))
        {
            game.WaitFor("click UI_Menu_Pets", 20, 1);
            // Pet 12's evolve state, then pet 1's second evolve group, as the pet screen reads them.
            Type save = game.Type("SaveDataManager");
            save.GetMethod("SetEvolveState").Invoke(null, new object[] { 12, 1 });
            Assert.Equal(0, save.GetMethod("GetPetSkill").Invoke(null, new object[] { 1, 2 }));
            Assert.Equal(1, save.GetMethod("GetEvolveState").Invoke(null, new object[] { 12 }));
        }
    }

    [Fact]
    public void AMountCalledAsTheRunnerRunsIntoAMonsterLeavesHimAsHeWas()
    {
        // The wolf (mount, 40 s to charge) in slot 1: charged by the end of the reward ride.
        using (var game = new GameSession(Prefs("\"Key_PetLevelID2\":1,\"Key_PetPosID1\":2,\"Key_EndlessMode_PlayerName\":\"Neo\"")))
        {
            game.WaitFor("click UI_Menu_Pets", 20, 1);
            game.Do("click UI_Menu_StartButton", "wait 1", "click EndlessMode", "wait 1", "click UI_Ready_Go");
            RunJumping(game, 6);
            RunJumping(game, 4);
            object player = InRunItemTests.Get(game.Instance("GameFlow"), "LocalPlayerObj");
            object pb = InRunItemTests.Player(game);
            object controller = InRunItemTests.Get(InRunItemTests.Get(pb, "PawnContorl"), "controller");
            Func<float> z = () => (float)InRunItemTests.Get(InRunItemTests.Get(InRunItemTests.Get(player, "transform"), "position"), "z");
            Func<object, float> itemZ = m => (float)InRunItemTests.Get(InRunItemTests.Get(InRunItemTests.Get(m, "transform"), "position"), "z");
            // Jumping on to the next monster, then running at it: the wolf is called 3.5 m before it.
            float monster = 0;
            for (int i = 0; i < 60 && monster == 0; i++)
            {
                game.Do("swipe up", "wait 0.5");
                foreach (object m in InRunItemTests.Items(game, "SmallMonster"))
                {
                    if (itemZ(m) > z() + 10) monster = itemZ(m);
                }
            }
            for (int i = 0; i < 300 && z() < monster - 3.5f; i++)
            {
                game.Do("wait 0.1");
            }
            float height = (float)InRunItemTests.Get(controller, "height");
            Func<float> centerY = () => (float)InRunItemTests.Get(InRunItemTests.Get(controller, "center"), "y");
            float center = centerY();

            // He dies while the wolf flies to him (1.5 s); when the ride's 5 s are over, his capsule is
            // as it was and the pet skill threw nothing.
            game.Do("click PetMountButton", "wait 1.5");
            Assert.Equal(10L, (long)InRunItemTests.Get(pb, "CurrentState"));
            game.Do("wait 6");
            Assert.Null(FindObject(game, game.Type("PetSkillControl")));
            Assert.Equal(height, (float)InRunItemTests.Get(controller, "height"), 3);
            Assert.Equal(center, centerY(), 3);
            var errors = (System.Collections.Generic.List<string>)game.Type("UnityEngine.Host").GetField("Errors").GetValue(null);
            Assert.DoesNotContain(errors, e => e.Contains("PetSkillControl"));
        }
    }

    static void RunJumping(GameSession game, long state)
    {
        for (int i = 0; i < 120 && game.FlowState() != state; i++)
        {
            game.Do("swipe up", "wait 0.5");
        }
        Assert.Equal(state, game.FlowState());
    }

    static object FindObject(GameSession game, Type type)
    {
        MethodInfo find = game.Type("UnityEngine.Object").GetMethod("FindObjectOfType", new Type[] { typeof(Type) });
        return find.Invoke(null, new object[] { type });
    }
}
