/*
 * Idle state between runs. It plays the UI music and turns off the global directional light, and
 * when the guide is open it moves straight on to the guide mode with the OnGuide enter mode.
 */
using UnityEngine;

public class G_WaitState : FSMState<GameFlow> {
	public const long MODEID = StateType.Wait;
	
	public G_WaitState(long id)
		: base(id)
	{
	}
	
	public override void Enter(GameFlow owner)
	{
		base.Enter(owner);
		AudioController.Instance.Play(GameCommon.SoundID.Background_UI,true);
		RuntimeGlobalValue.GlbDirLit.gameObject.SetActive(false);

        if (G_GuideMode.IsOpenGuideMode)
        {
			(GameFlow.Instance.GetState(G_GuideMode.MODEID) as G_GuideMode).SetParam(G_GuideMode.EnterMode.OnGuide,false);
            GameFlow.Instance.SetState(G_GuideMode.MODEID);
        }
	}
	
	public override void Exit(GameFlow owner)
	{
		base.Exit(owner);
	}
}
