/*
 * Plays a short arrival sequence for the local player: the player is snapped to the ground and
 * hidden inside a growing portal item, then revealed, moved and dropped before normal play
 * resumes. Start freezes the player and spawns the portal. The TweenSc coroutine runs the timed
 * steps, and ExistOperate ends them, either at the end of that timeline or early on a tap.
 * showStart, fixed in Start, decides whether taps may skip the sequence and whether exit grants
 * start items or adds FullScreenCoinControl.
 */
using UnityEngine;
using System.Collections;

public class RollControl : MonoBehaviour
{
	PlayerBehaviour pb = null;

	ScenceInteractItem BlackHole = null;

	bool showStart = false;

	void Start()
	{
		pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
		pb.SetState((int)PlayerState.eWait);
		pb.PawnContorl.enablePawnMove = false;

		// The intro counts as a fresh start only when the previous state was RunReady or GuideMode. Taps
		// are ignored then, and the start items are handed out on exit.
		showStart = GameFlow.Instance.GetLastState() == StateType.RunReady || GameFlow.Instance.GetLastState() == StateType.GuideMode;

		if (BlackHole != null)
			return;

		// The ray starts 50 units above the player, so ground slightly above the player's position
		// is also found. The player lands on the first default-layer hit in the returned array.
		RaycastHit[] rayhit = Physics.RaycastAll(pb.transform.position + Vector3.up * 50f, Vector3.down, 1000f);

		foreach (RaycastHit hit in rayhit)
		{
			if (hit.transform.gameObject.layer == GlobalEnumDefine.LayerIdForDefault)
			{
				pb.transform.position = hit.point;
				break;
			}
		}

		BlackHole = ScenceInteractObjectManager.Instance.CreatItem(GameCommon.InteractItemType.Transport, pb.transform.position + Vector3.up * 0.88f);
		pb.transform.position += Vector3.up * 0.55f;



		// The portal's box collider is switched off so the player standing inside it does not set
		// off the transport item's contact handling.
		if (BlackHole.GetComponent<BoxCollider>())
		{
			BlackHole.GetComponent<BoxCollider>().enabled = false;
		}

		BlackHole.gameObject.transform.localScale = Vector3.one * 0.2f;
		TweenScale.Begin(BlackHole.gameObject, 0.8f, Vector3.one);

		SetTheHidden(false);

		StartCoroutine("TweenSc");
	}
	
	/// <summary>
	/// Timeline from Start: the task text appears at 0.7 s, the player is revealed and moved at 3.2
	/// s, the portal shrinks and the player falls at 3.6 s, and exit comes at 3.9 s.
	/// </summary>
	IEnumerator TweenSc()
	{
		yield return new WaitForSeconds(0.7f);

		ShowTaskDesc();

		yield return new WaitForSeconds(2.5f);

		GameFlow.Instance.CurrentMode.invincible = true;
		SetTheHidden(true);
		pb.PawnContorl.enablePawnMove = true;

		pb.AnimStats.JumpAnimation06(0.5f);
		
		pb.PawnContorl.MoveDefault(-1);

		TweenScale.Begin(BlackHole.gameObject, 0.5f, Vector3.zero);
		yield return new WaitForSeconds(0.4f);

		pb.PawnContorl.Fall(0f);

		yield return new WaitForSeconds(0.3f);
		
		ExistOperate();
	}

	void SetTheHidden(bool isActive)
	{
		pb.AnimStats._animation.gameObject.SetActive(isActive);
		pb.DisableFollowPets(!isActive);
	}
	
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (showStart)
				return;

			SetTheHidden(true);
			ExistOperate();
		}
	}

	void ExistOperate()
	{
		pb.PawnContorl.enablePawnMove = true;
		pb.SetState((int)PlayerState.eIdle);
		GameFlow.Instance.CurrentMode.invincible = false;
		GameObject.Destroy(BlackHole.gameObject);

		UIManager.Instance.ShowUI("UI_Main", null, UIManager.UIRootType.Normal);

		if (showStart)
		{ //开局时操作
			GameStart();

			UIManager.UIEventNotify(UIEventType.ShowLogoEffect, "quest-start");
		}
		else
		{
			pb.gameObject.AddComponent<FullScreenCoinControl>();
		}

		// Stopping by name matches the string StartCoroutine call, so a tap-driven exit cancels
		// the pending steps. Destroying only this component stops Update from reacting to further
		// taps.
		StopCoroutine("TweenSc");
		GameObject.Destroy(this);
	}

	void ShowTaskDesc()
	{
		if (GameFlow.Instance.mode == GameFlow.GameMode.Level)
		{
			int id = (GameFlow.Instance.GetState(StateType.LevelMode) as G_LevelMode).NowLevelId;

			GameCommon.TaskData taskData = TaskAssetManager.Instance.GetMainTaskByLevelId(id);

			UI_RunningTaskDesc.ShowImmediately(taskData.Name, taskData.Details);
		}
	}

	void GameStart()
	{
		// The sprint item is spent only when the player picks sprint in the prompt, while the
		// magnet below is spent at once.
		if (SaveDataManager.StartAddSpeedProCount > 0)//如果有开局加速道具
		{
			UI_ActionPro.ShowPro("actionSprint", (string result) =>
			{
				if (result == "sprint")
				{
					SaveDataManager.StartAddSpeedProCount--;
					
					(GameFlow.Instance.LocalPlayerObj).AddComponent<StartSprintControl>();
				}
			});
		}

		if (SaveDataManager.MagentProoCount > 0)//如果有开局吸铁石道具
		{
			SaveDataManager.MagentProoCount--;

			(GameFlow.Instance.LocalPlayerObj).AddComponent<GlobalMagnetControl>();
		}
	}
}
