/*
 * Runs a reward segment. Enter freezes the player and loads the Reward scene group. Once the group
 * is loaded, OnBegin mounts the player on the current ride, seats the pets, fixes the camera and
 * starts summing movement length. Run switches to EndlessMode when that sum passes rewardDistance.
 * Exit dismounts the player, restores the main UI and clears the reward scenes and the scene-ready
 * callback.
 */
using UnityEngine;
using GameCommon;

public class G_RewardMode : G_BaseMode
{
	bool checking = false;

	public float rewardDistance = 80;

	public G_RewardMode(long id)
		: base(id)
	{
		
	}

	public override void Reset()
	{
		base.Reset();

		// Start position is set on every Reset, so each entry begins at the same point.
		startPos = new Vector3(0, 2000, 0);
		checking = false;
		totalDistance = 0;
	}

	public override void Enter(GameFlow owner)
	{
		base.Enter(owner);

		JavaCommunication.Instance.OnTDEvent("进入超级模式次数", string.Empty);
		UIManager.UIEventNotify(UIEventType.ShowLogoEffect,"冲上云霄");
		UIManager.Instance.ShowUI("UI_SplashScreen",false);
		UIManager.Instance.CloseUI("UI_Main", false);
		// Reset runs after base.Enter, so distances and checking start from zero on each entry.
		Reset();
		
		pb = owner.LocalPlayerObj.GetComponent<PlayerBehaviour>();
		pb.SetState((long)PlayerState.eStand);
		pb.PawnContorl.Freeze();
		pb.AnimStats.StopAnimation();

		SceneAssetManager.Instance.OnSceneReady = (SceneRoot root) => 
		{
			totalDistance += root.length;
			
			// checking flips once the summed scene length exceeds 100. For example, scenes of 60
			// and 50 set it when the second one is ready.
			if(totalDistance > 100)
			{
				checking = true;
			}
		};
		SceneAssetManager.Instance.LoadSceneGroup(SceneData.SceneType.Reward, () => {
			OnBegin(owner);
			UIManager.Instance.CloseUI("UI_SplashScreen", false);
		});
	}

	void OnBegin(GameFlow owner)
	{		
		UIManager.UIEventNotify(UIEventType.ShowRewardProgress,0);
		pb.RideMount = owner.CreateMountByID(SaveDataManager.CurrentRideID, owner.LocalPlayerObj.transform).GetComponent<MountBehaviour>();
		pb.AnimStats.MountAnimation("zuoqi");
		pb.RideMount.SetPlayerPosition(pb);
		pb.RideMount.SetMountAnimation("xuanfu",WrapMode.Loop);

		pb.transform.position = startPos;
		
		if(pb.FollowPets != null)
		{
			// Indices 0 to 3 get fixed seats behind the rider, and any higher index reuses the
			// first seat.
			for(int i=0 ; i<pb.FollowPets.Length ; i++)
			{
				PetBehaviour p = pb.FollowPets[i];
				if(p != null)
				{
					Vector3 pos;
					switch(i)
					{
					case 0:
						pos = new Vector3(0,1f,-0.5f);
						break;
					case 1:
						pos = new Vector3(0,1.4f,-0.5f);
						break;
					case 2:
						pos = new Vector3(0,1f,-0.8f);
						break;
					case 3:
						pos = new Vector3(0,1.4f,-0.8f);
						break;
					default:
						pos = new Vector3(0,1f,-0.5f);
						break;
					}
					
					p.SetFollow(pb, pos);
				}
			}
		}

		FollowCameraBase.SetCamera(FollowCameraBase.CamType.Reward, pb.transform);
		RuntimeGlobalValue.FollowCamera.FixCamera(new Vector3(7.5f,1.45f,2), new Vector3(0, -90, 0),pb.transform);

		pb.PawnContorl.OnMoveDelta=(Vector3 v)=>
		{
			// Uses the full movement length rather than only z, so distance counts in any
			// direction.
			overrunDistance += v.magnitude;
		};

		AudioController.Instance.Play(SoundID.Background_Reward,true);
		pb.SetState((long)PlayerState.eRewardTime);
	}

	public override void Run(GameFlow owner)
	{
		base.Run(owner);
		
		// With the default of 80, the mode ends on the first frame in which overrunDistance
		// exceeds 80.
		if(overrunDistance > rewardDistance)
		{
			owner.SetState(StateType.EndlessMode);
		}
	}

	public override void Exit(GameFlow owner)
	{
		base.Exit(owner);
		UIManager.Instance.ShowUI("UI_SplashScreen",false);
		UIManager.UIEventNotify(UIEventType.ShowRewardProgress,0);
		
		pb.RideMount.RemovePlayerFromMount(pb);
		
		UIManager.Instance.ShowUI("UI_Main");
		// The callback is cleared before the scenes are, so later loads no longer add to this
		// mode's totalDistance.
		SceneAssetManager.Instance.OnSceneReady = null;
		SceneAssetManager.Instance.Clear(SceneData.SceneType.Reward);
	}
}
