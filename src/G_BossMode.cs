/*
 * Runs a boss fight as a GameFlow state, placed according to whether the previous state was
 * endless or level mode. Reset picks the start position from that previous state, and Enter either
 * waits for the boss scene group to load or starts at once. OnBegin places the player, spawns the
 * boss at the start height and starts counting movement into overrunDistance. Run hands control
 * back to endless mode once the boss dies, and Exit releases the boss and its scene assets.
 */
using UnityEngine;


public class G_BossMode : G_BaseMode
{
    public bool isEnterGuide = false;
    public G_BossMode(long id) : base(id) { }

    public override void Reset()
    {
        base.Reset();
        // After endless mode the fight is placed high (y 3000) and the boss scene group is loaded
        // there; after level mode it starts at ground height.
        if (GameFlow.Instance.GetLastState() == StateType.EndlessMode)
        {
            startPos = new Vector3(0f, 3000f, 5f);
        }
        else if (GameFlow.Instance.GetLastState() == StateType.LevelMode)
        {
            startPos = new Vector3(0f, 0, 5f);
        }
    }

    public override void Enter(GameFlow owner)
    {
        base.Enter(owner);

        JavaCommunication.Instance.OnTDEvent("进入BOSS战次数", string.Empty);

        // Must run before OnBegin, which reads startPos for both the player and the boss.
        Reset();
        pb = owner.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        if (owner.GetLastState() == StateType.EndlessMode)
        {
            SceneAssetManager.Instance.LoadSceneGroup(GameCommon.SceneData.SceneType.Boss, () =>
            {
                OnBegin(owner);
            }, -1);
        }
        else if (owner.GetLastState() == StateType.LevelMode)
        {
            OnBegin(owner);
        }
    }

    void OnBegin(GameFlow owner)
    {
        EasyTouch.SetEnabled(true);
        UIManager.Instance.ShowUI("UI_Main");
        UIManager.UIEventNotify(UIEventType.ShowLogoEffect, "boss来袭");

        pb.gameObject.AddComponent<DayAndNightControl>().Begin(null, 500);

        pb.PawnContorl.enablePawnMove = true;

        pb.gameObject.transform.localScale = Vector3.one;
        pb.transform.position = startPos;

        // The boss is created at the same height as the player so both share the fight area.
        pb.FightingBoss = owner.CreateBoss(startPos.y).GetComponent<BossBehaviour>();

        pb.ResetPetPosition();
        FollowCameraBase.SetCamera(FollowCameraBase.CamType.Boss,
                                   pb.transform, 0);
        pb.PawnContorl.OnMoveDelta = v =>
        {
            // Counts the full length of each move, so sideways or vertical motion also adds
            // distance.
            overrunDistance += v.magnitude;
        };
        pb.SetState((long)PlayerState.eRun);

        AudioController.Instance.Play(GameCommon.SoundID.BossFight, true);
    }

    public override void Run(GameFlow owner)
    {
        base.Run(owner);

        // The boss is missing until OnBegin runs, which may wait for scene loading.
        if (!pb.FightingBoss)
        {
            return;
        }

        if (pb.FightingBoss.State == BossBehaviour.eBossState.Death)
        {
            // Only a fight entered from endless mode returns anywhere from here.
            if (owner.GetLastState() == StateType.EndlessMode)
            {
                owner.SetState(StateType.EndlessMode);
            }
        }
    }

    public override void Exit(GameFlow owner)
    {
        base.Exit(owner);
        UIManager.Instance.ShowUI("UI_SplashScreen", false);
        pb.FightingBoss.OnExit();

        // Clears the callback endless mode installs, so boss scene loads stop adding to its total
        // distance.
        SceneAssetManager.Instance.OnSceneReady = null;
        SceneAssetManager.Instance.Clear(GameCommon.SceneData.SceneType.Boss, false);
    }

}
