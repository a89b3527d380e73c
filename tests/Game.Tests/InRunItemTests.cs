using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

/// <summary>
/// The in-run items and obstacles, one test per layout that places them (LMAssets_2), each run from
/// the menu: what every kind in the layout does to the runner, the run and its results when he meets
/// it.
/// </summary>
public class InRunItemTests
{
    /// <summary> A public field or property of a game object, by name. </summary>
    internal static object Get(object o, string member)
    {
        Type t = o.GetType();
        var f = t.GetField(member);
        return f != null ? f.GetValue(o) : t.GetProperty(member).GetValue(o);
    }

    static object Flow(GameSession game) { return game.Instance("GameFlow"); }

    /// <summary> The component of the type on a game object or component's object (Unity's null if none). </summary>
    static object Component(GameSession game, object o, string type)
    {
        object go = Get(o, "gameObject");
        return go.GetType().GetMethod("GetComponent", new Type[] { typeof(Type) }).Invoke(go, new object[] { game.Type(type) });
    }

    internal static object Player(GameSession game) { return Component(game, Get(Flow(game), "LocalPlayerObj"), "PlayerBehaviour"); }

    static bool Has(GameSession game, string component)
    {
        object found = Component(game, Player(game), component);
        return found != null && !found.Equals(null);
    }

    static float Speed(GameSession game) { return (float)Get(Get(Player(game), "PawnContorl"), "moveSpeed"); }

    static int Turn(GameSession game, string counter) { return (int)Get(Get(Flow(game), "OneTurnData"), counter); }

    static bool Invincible(GameSession game) { return (bool)Get(Get(Flow(game), "CurrentMode"), "invincible"); }

    /// <summary> The items of the kind the layout still holds (met items are recycled). </summary>
    internal static System.Collections.IList Items(GameSession game, string kind)
    {
        object manager = game.Type("ScenceInteractObjectManager").GetProperty("Instance").GetValue(null);
        object type = Enum.Parse(game.Type("GameCommon.InteractItemType"), kind);
        return (System.Collections.IList)manager.GetType().GetMethod("GetItemsByType").Invoke(manager, new object[] { type });
    }

    /// <summary> Whether the model of the layout's (first) item of the kind plays its animation. </summary>
    static bool Playing(GameSession game, string kind)
    {
        object item = Items(game, kind)[0];
        object anim = item.GetType().GetMethod("GetComponentInChildren", new Type[] { typeof(Type) }).Invoke(item, new object[] { game.Type("UnityEngine.Animation") });
        return (bool)Get(anim, "isPlaying");
    }

    /// <summary>
    /// Runs a tenth of a second at a time until the runner is past z (at most 30 s); returns his
    /// state and z at each step.
    /// </summary>
    internal static List<(long state, float z)> RunTo(GameSession game, float z)
    {
        var steps = new List<(long, float)>();
        for (int i = 0; i < 300; i++)
        {
            game.Do("wait 0.1");
            object pb = Player(game);
            float at = (float)Get(Get(Get(pb, "transform"), "position"), "z");
            steps.Add(((long)Get(pb, "CurrentState"), at));
            if (at > z) break;
        }
        return steps;
    }

    /// <summary> From the menu to the run of the level: the map, its start panel, Go. </summary>
    static GameSession StartLevel(int level, string extra = "")
    {
        var game = new GameSession(GameSession.MenuPrefs("\"Key_CoinCount\":5000,\"Key_LevelProgress\":" + (level - 1) + ",\"Key_CurrentMainID\":" + (level - 1) + extra));
        foreach (string button in new[] { "UI_Menu_StartButton", "LevelMode", "Go" })
        {
            game.WaitFor("click " + button, 15, 0.1f);
            game.Do("click " + button);
        }
        game.WaitFor("UI_Main(Clone)", 15, 0.1f);
        return game;
    }

    [Fact]
    public void Level2PickupsAndPropsAddUpInTheResults()
    {
        using (var game = StartLevel(2))
        {
            // Five coins, then the diamond counts as 20 coins and the big coin as 100.
            RunTo(game, 12.5f);
            Assert.Equal(25, Turn(game, "coins"));
            RunTo(game, 14.5f);
            Assert.Equal(125, Turn(game, "coins"));
            // The gem and the key are taken (no coins); the feather is a pet chip.
            RunTo(game, 22.5f);
            Assert.Empty(Items(game, "Gem"));
            Assert.Empty(Items(game, "Key"));
            Assert.Equal(125, Turn(game, "coins"));
            Assert.Equal(1, Turn(game, "petDebris"));
            // The big coin's model went back to its pool once, not again when its turn ended.
            object pool = game.Type("InteractAssetManager").GetProperty("Instance").GetValue(null);
            foreach (System.Collections.IEnumerable queue in ((System.Collections.IDictionary)Get(pool, "itemCache")).Values)
            {
                List<object> models = queue.Cast<object>().ToList();
                Assert.Equal(models.Count, models.Distinct().Count());
            }

            // Speed-up: the run speed its data gives (5) and the logo; speed-down: 2 less for 4 s.
            RunTo(game, 26.5f);
            Assert.Equal(5f, Speed(game));
            Assert.Contains("sprite GameStartLogo: 加速前进", game.Screen());
            RunTo(game, 34.5f);
            Assert.Equal(3f, Speed(game));
            game.Do("wait 4");
            Assert.Equal(5f, Speed(game));

            // The gold converter turns the silver and copper coins ahead into gold ones.
            Assert.True(Has(game, "GoldConverterControl"));
            RunTo(game, 50.5f);
            Assert.Equal(127, Turn(game, "coins"));
            Assert.Equal(0, Turn(game, "silverCoins") + Turn(game, "copperCoins"));
            // The full-screen coin pulls in the monster ahead as a coin.
            RunTo(game, 58.5f);
            game.Do("wait 0.5");
            Assert.Equal(128, Turn(game, "coins"));
            Assert.Empty(Items(game, "SmallMonster"));

            Assert.Contains("UI_LevelBalance(Clone)", game.WaitFor("UI_LevelBalance(Clone)", 15, 0.5f));
            // The results bank the run's coins once the finish clip has played.
            game.Do("wait 1");
            Assert.Equal("5128", game.Pref("Key_CoinCount"));
            Assert.Equal("1", game.Pref("Key_CollectPetchip"));
        }
    }

    [Fact]
    public void Level3TrapsAreSurvivedInvincibleButTheAbyssKills()
    {
        using (var game = StartLevel(3))
        {
            // The block and the random block bounce the runner off (eJump_Monster); the random
            // block lets out one of its random items.
            Assert.Contains(RunTo(game, 9), s => s.state == 4);
            Assert.Contains(RunTo(game, 14), s => s.state == 4);
            object randomItem = game.Type("UnityEngine.Object").GetMethod("FindObjectOfType", new Type[] { typeof(Type) }).Invoke(null, new object[] { game.Type("RandomBlockControl") });
            object kind = Get(Get(Component(game, randomItem, "ScenceInteractItem"), "InnerData"), "type");
            Assert.Contains(kind.ToString(), new[] { "Shield", "Magnet", "FullScreenCoin", "Diamond" });

            // Invincible: the big monster, the missile flying at him, the falling stalactite and
            // the bramble leave him running.
            RunTo(game, 24.5f);
            Assert.True(Invincible(game));
            List<(long state, float z)> steps = RunTo(game, 39.5f);
            Assert.DoesNotContain(steps, s => s.state == 10);
            Assert.Equal(0, Items(game, "BigMonster").Count + Items(game, "Missile").Count + Items(game, "Stalactite").Count);

            // The abyss kills even the invincible runner: the level's revive screen.
            RunTo(game, 40.5f);
            Assert.True(Invincible(game));
            Assert.Equal(10L, (long)Get(Player(game), "CurrentState"));
            Assert.Contains("click UI_Again_Btn", game.WaitFor("UI_LevelRevive(Clone)", 5, 0.5f));
        }
    }

    [Fact]
    public void AStalactiteUnderALoweredParentBreaksOnTheFloor()
    {
        using (var game = StartLevel(3))
        {
            // Level 3's stalactite (6 m up at z 36) hung under a parent 10 m down, and put 3 m to
            // the side, out of the runner's way.
            RunTo(game, 30);
            object item = Items(game, "Stalactite")[0];
            Type vector = game.Type("UnityEngine.Vector3");
            object ledge = Get(Activator.CreateInstance(game.Type("UnityEngine.GameObject"), "Ledge"), "transform");
            ledge.GetType().GetProperty("position").SetValue(ledge, Activator.CreateInstance(vector, 0f, -10f, 0f));
            object trans = Get(item, "transform");
            trans.GetType().GetProperty("parent").SetValue(trans, ledge);
            trans.GetType().GetProperty("position").SetValue(trans, Activator.CreateInstance(vector, 3f, 6f, 36f));

            // It shakes and falls under its own body, which it drops as it breaks on the floor (y 0).
            Func<bool> falling = () => { object body = Component(game, item, "UnityEngine.Rigidbody"); return body != null && !body.Equals(null); };
            for (int i = 0; i < 150 && !falling(); i++) game.Do("wait 0.02");
            for (int i = 0; i < 150 && falling(); i++) game.Do("wait 0.02");
            Assert.False(falling());
            Assert.InRange((float)Get(Get(trans, "position"), "y"), -0.5f, 0.2f);
        }
    }

    [Fact]
    public void ATouchOnTheSideOfATallItemComesFromTheRight()
    {
        using (var game = new GameSession(GameSession.MenuPrefs()))
        {
            game.Do("wait 1");
            // An item 1 m wide and 4 m tall, touched on its right face near the top (the toucher
            // 0.6 m right of its centre and 1.5 m up), as the physics reports a trigger touch.
            Type gameObject = game.Type("UnityEngine.GameObject");
            Func<string, string, object> made = (name, component) =>
            {
                object go = Activator.CreateInstance(gameObject, name);
                return gameObject.GetMethod("AddComponent", new Type[] { typeof(Type) }).Invoke(go, new object[] { game.Type(component) });
            };
            object item = made("Tall", "ScenceInteractItem");
            item.GetType().GetField("colliderSize").SetValue(item, Activator.CreateInstance(game.Type("UnityEngine.Vector3"), 1f, 4f, 1f));
            object toucher = made("Toucher", "UnityEngine.BoxCollider");
            object at = Get(toucher, "transform");
            at.GetType().GetProperty("position").SetValue(at, Activator.CreateInstance(game.Type("UnityEngine.Vector3"), 0.6f, 1.5f, 0f));
            item.GetType().GetMethod("SendMessage", new Type[] { typeof(string), typeof(object) }).Invoke(item, new object[] { "OnTriggerEnter", toucher });
            Assert.Equal("Right", Get(item, "touchSide").ToString());
        }
    }

    [Fact]
    public void Level4MoversCarryTheRunnerToTheEnd()
    {
        using (var game = StartLevel(4))
        {
            // The mushroom throws him along its path (eJumpFly), the flight item carries him
            // invincible (eFly); each ends in a fall back to the run.
            List<(long state, float z)> steps = RunTo(game, 17);
            Assert.Contains(steps, s => s.state == 8);
            steps = RunTo(game, 26);
            Assert.Contains(steps, s => s.state == 7);
            Assert.True(Invincible(game));
            steps = RunTo(game, 36);
            Assert.False(Invincible(game));
            Assert.Equal(0L, steps.Last().state);

            // The black hole pulls him in and lets him out 6 m on; the transport puts him 8 m on.
            steps = RunTo(game, 45);
            Assert.Contains(steps, s => s.z > 45.9f && s.z < 46.3f);
            steps = RunTo(game, 55);
            Assert.Contains(steps.Zip(steps.Skip(1)), p => p.Second.z - p.First.z > 7);
            // The chain takes him up along it (eChaining) and lets him fall at its end.
            steps = RunTo(game, 73);
            Assert.Contains(steps, s => s.state == 15);

            Assert.Contains("UI_LevelBalance(Clone)", game.WaitFor("UI_LevelBalance(Clone)", 15, 0.5f));
            Assert.Equal("3", game.Pref("Key_LevelProgress"));
        }
    }

    [Fact]
    public void Level5GroundPiecesSlideCarryAndCrumble()
    {
        using (var game = StartLevel(5))
        {
            // The first slide road puts him in its slide (eSlideRoad), the second brings its
            // controller, the third slows him back and ends it.
            Assert.Contains(RunTo(game, 8.5f), s => s.state == 21);
            RunTo(game, 12.5f);
            Assert.True(Has(game, "SlideRoadController"));
            RunTo(game, 18.5f);
            Assert.False(Has(game, "SlideRoadController"));
            Assert.Equal(0L, (long)Get(Player(game), "CurrentState"));

            // In the puddle he slides (eSlide) with his own update off, and runs again out of it.
            RunTo(game, 25);
            Assert.Equal(5L, (long)Get(Player(game), "CurrentState"));
            Assert.False((bool)Get(Player(game), "enabled"));
            RunTo(game, 28.5f);
            Assert.Equal(0L, (long)Get(Player(game), "CurrentState"));
            Assert.True((bool)Get(Player(game), "enabled"));

            // The water cart going his way carries him faster than he runs (0.35 m a tenth).
            List<(long state, float z)> steps = RunTo(game, 36);
            Assert.Contains(steps.Zip(steps.Skip(1)), p => p.Second.z - p.First.z > 0.5f);

            // The crumbling brick goes a moment after he steps on it.
            RunTo(game, 46);
            Assert.Single(Items(game, "BrickDisintegrate"));
            RunTo(game, 47.2f);
            Assert.Empty(Items(game, "BrickDisintegrate"));

            // The slide carries him on its mover along its path, then lets him run on.
            RunTo(game, 55);
            Assert.Equal("Slide_Obj", Get(Get(Get(Player(game), "transform"), "parent"), "name"));
            Assert.True((bool)Get(Player(game), "ringRoadState"));
            RunTo(game, 64);
            Assert.Null(Get(Get(Player(game), "transform"), "parent"));
            Assert.False((bool)Get(Player(game), "ringRoadState"));

            Assert.Contains("UI_LevelBalance(Clone)", game.WaitFor("UI_LevelBalance(Clone)", 15, 0.5f));
        }
    }

    [Fact]
    public void Level6CameraFiguresWallAndRope()
    {
        using (var game = StartLevel(6, ",\"Key_HasRunToEnd\":1"))
        {
            // The camera item zooms the follow camera 2 in and back.
            object camera = game.Type("RuntimeGlobalValue").GetField("FollowCamera").GetValue(null);
            Func<float> offset = () => (float)Get(Get(camera, "posOffset"), "magnitude");
            float normal = offset();
            RunTo(game, 6.5f);
            game.Do("wait 0.6");
            Assert.Equal(normal - 2, offset(), 2);
            game.Do("wait 1.5");
            Assert.Equal(normal, offset(), 2);

            // The stone figures play their animation as he comes within 10 m; with the level's end
            // reached before, the box plays its change as it is placed (30 m ahead of him).
            Assert.False(Playing(game, "StoneFigures"));
            RunTo(game, 16.2f);
            Assert.True(Playing(game, "StoneFigures"));
            Assert.Empty(Items(game, "ActivityBlock"));
            RunTo(game, 20.2f);
            Assert.True(Playing(game, "ActivityBlock"));

            // Jumping at the climbing wall he sticks to it and slides to its foot; a swipe up jumps
            // off it and he runs on.
            RunTo(game, 27.8f);
            game.Do("swipe up");
            List<(long state, float z)> steps = RunTo(game, 29.3f);
            game.Do("wait 1");
            Assert.Equal(16L, (long)Get(Player(game), "CurrentState"));
            Assert.Equal(steps.Last().z, RunTo(game, 0).Last().z, 2);
            game.Do("swipe up");
            Assert.Equal(1L, (long)Get(Player(game), "CurrentState"));

            // Jumping at the rope he catches it and hangs; any swipe lets go, he falls and runs on.
            RunTo(game, 36.8f);
            game.Do("swipe up", "wait 0.5");
            Assert.Equal(19L, (long)Get(Player(game), "CurrentState"));
            game.Do("wait 1");
            Assert.Equal(19L, (long)Get(Player(game), "CurrentState"));
            game.Do("swipe down");
            Assert.Equal(12L, (long)Get(Player(game), "CurrentState"));
            Assert.Null(Get(Get(Player(game), "transform"), "parent"));

            Assert.Contains("UI_LevelBalance(Clone)", game.WaitFor("UI_LevelBalance(Clone)", 15, 0.5f));
        }
    }

    /// <summary> Runs a tenth of a second at a time until done (at most 60 s). </summary>
    static void RunUntil(GameSession game, Func<bool> done)
    {
        for (int i = 0; i < 600 && !done(); i++) game.Do("wait 0.1");
        Assert.True(done());
    }

    [Fact]
    public void TheRewardFlightMeetsItsLayoutsCoins()
    {
        using (var game = new GameSession(GameSession.MenuPrefs("\"Key_UnlockSelmode\":2," + GameSession.LoginTakenToday + ",\"Key_EndlessMode_PlayerName\":\"Neo\"")))
        {
            foreach (string button in new[] { "UI_Menu_StartButton", "EndlessMode", "UI_Ready_Go" })
            {
                game.WaitFor("click " + button, 20, 0.25f);
                game.Do("click " + button);
            }
            game.WaitFor("UI_Main(Clone)", 15, 0.1f);
            // A jump treads on the first road's monster; the third road's portal starts the flight.
            RunTo(game, 27.9f);
            game.Do("swipe up");
            RunUntil(game, () => game.FlowState() == 6);
            int coins = Turn(game, "coins");

            // Rising to the top of the flight (swipes up), he takes the six coins of lm_jiangli_1.
            RunUntil(game, () => (long)Get(Player(game), "CurrentState") == 17);
            for (int i = 0; i < 20; i++) game.Do("swipe up");
            RunUntil(game, () => game.FlowState() == 4);
            Assert.Equal(coins + 6, Turn(game, "coins"));
        }
    }

    [Fact]
    public void TheRewardFlightStateGoesInAndOutWithNoLight()
    {
        using (var game = StartLevel(2))
        {
            // No scene light: the state the reward mode puts the runner in, then the fall out of it.
            game.Type("RuntimeGlobalValue").GetField("GlbDirLit").SetValue(null, null);
            object pb = Player(game);
            MethodInfo setState = pb.GetType().GetMethod("SetState");
            setState.Invoke(pb, new object[] { 17L });
            Assert.Equal("_TimeRewardObj", Get(Get(Get(pb, "transform"), "parent"), "name"));
            setState.Invoke(pb, new object[] { 12L });
            Assert.Null(Get(Get(pb, "transform"), "parent"));
            Assert.True((bool)Get(Get(pb, "PawnContorl"), "enablePawnMove"));
        }
    }

    /// <summary> A runner state that refuses entry. </summary>
    class Refusing : FSMState<object>
    {
        public Refusing(long id) : base(id) { }
        public override bool Check(object owner) { return false; }
    }

    [Fact]
    public void ARefusedTransitionKeepsTheStateToRevertTo()
    {
        // Run, then slide; the slide's transition to a state that refuses entry leaves him sliding,
        // and a revert goes back to the run.
        var fsm = new FSMManager<object>(new object());
        fsm.AddState(new FSMState<object>(0));
        fsm.AddState(new FSMState<object>(5));
        fsm.AddState(new Refusing(7));
        fsm.AddTransition(5, 7);
        fsm.SetCurrentState(0);
        fsm.SetCurrentState(5);
        fsm.PerformTransition(7);
        Assert.Equal(5, fsm.CurrentState);
        fsm.RevertLastState();
        Assert.Equal(0, fsm.CurrentState);
    }

    [Fact]
    public void ACloneOfALayoutItemIsAWholeCopyOfItsOwn()
    {
        using (var game = new GameSession(GameSession.MenuPrefs(GameSession.LoginTakenToday)))
        {
            // A layout row as the level loader reads it (IDataCell.DeserializeList, as DataFileManager.GetIIData).
            string row = "[{\"type\":\"Mushroom\",\"position\":{\"x\":0,\"y\":0,\"z\":8},\"simpleData\":\"a\",\"simpleData2\":\"b\",\"simpleData3\":\"c\","
                + "\"parameters\":[{\"paramType\":\"IIParam_Move\",\"costTime\":1,\"points\":[{\"x\":0,\"y\":3,\"z\":4}]}]}]";
            object item = ((System.Collections.IList)game.Type("GameCommon.IDataCell").GetMethod("DeserializeList")
                .MakeGenericMethod(game.Type("GameCommon.InteractItem")).Invoke(null, new object[] { row }))[0];
            object clone = item.GetType().GetMethod("Clone").Invoke(item, null);
            Assert.Equal("b", Get(clone, "simpleData2"));
            Assert.Equal("c", Get(clone, "simpleData3"));
            Assert.Single((System.Collections.IList)Get(clone, "parameters"));

            // Moving the clone leaves the item where it was.
            object position = Get(clone, "position");
            position.GetType().GetField("z").SetValue(position, 20f);
            Assert.Equal(8f, Get(Get(item, "position"), "z"));
        }
    }
}
