/*
 * Runs a travel segment. Enter hides the shadow, freezes the player and loads the Travel scene
 * group. When the group is ready, OnBegin places the player at a raised start point, arranges the
 * pets and sums movement length. Run returns to EndlessMode once the player is within 20 units of
 * the summed scene length. Exit restores the shadow and clears the travel scenes and callback.
 */
using UnityEngine;
using GameCommon;

public class G_TravelMode : G_BaseMode
{
	bool stopFollow = false;
	

	public G_TravelMode(long id)
		: base(id)
	{
		
	}
	
	public override void Reset()
	{
		base.Reset();
		
		startPos = new Vector3(0, 1000, 0);
		totalDistance = 0;
		stopFollow = false;
	}
	
	public override void Enter(GameFlow owner)
	{
		base.Enter(owner);

		JavaCommunication.Instance.OnTDEvent("进入穿越模式次数", string.Empty);
		EasyTouch.SetEnabled(true);
		UIManager.UIEventNotify(UIEventType.ShowLogoEffect,"时空穿越");
		
		Reset();
		UIManager.Instance.CloseUI("UI_Main", false);
		
		pb = owner.LocalPlayerObj.GetComponent<PlayerBehaviour>();
		pb.PawnContorl.EnableShadow(false);
		pb.PawnContorl.Freeze();
		pb.AnimStats.StopAnimation();

		SceneAssetManager.Instance.OnSceneReady = (SceneRoot root) => 
		{
			totalDistance += root.length;
		};
		// Reset zeroed totalDistance just above, so loading starts on each Enter.
		if(totalDistance == 0f)
		{
			SceneAssetManager.Instance.LoadSceneGroup(SceneData.SceneType.Travel, () => {
				OnBegin(owner);
			});
		}
	}
	
	void OnBegin(GameFlow owner)
	{
		pb.PawnContorl.enablePawnMove = true;

		pb.gameObject.transform.localScale = Vector3.one;
		pb.transform.position = startPos;
		pb.transform.rotation = Quaternion.identity;

		foreach(PetBehaviour f in pb.FollowPets)
		{
			if(f)
				f.gameObject.SetActive(true);
		}
		
		if(pb.FollowPets != null)
		{
			for(int i=0 ; i<pb.FollowPets.Length ; i++)
			{
				PetBehaviour p = pb.FollowPets[i];
				if(p != null)
				{
					Vector3 pos;
					// Pets 0 to 3 take seats on either side and at two heights behind the player,
					// and later indices reuse the first seat.
					switch(i)
					{
					case 0:
						pos = new Vector3(0.5f,0.7f,-0.5f);
						break;
					case 1:
						pos = new Vector3(-0.5f,0.7f,-0.5f);
						break;
					case 2:
						pos = new Vector3(0.5f,0.3f,-0.8f);
						break;
					case 3:
						pos = new Vector3(-0.5f,0.3f,-0.8f);
						break;
					default:
						pos = new Vector3(0.5f,0.7f,-0.5f);
						break;
					}
					
					p.SetFollow(pb, pos);
				}
			}
		}
		
		pb.PawnContorl.OnMoveDelta=(Vector3 v)=>
		{
			overrunDistance += v.magnitude;
		};

		AudioController.Instance.Play(SoundID.Background_Travel,true);
		pb.SetState((long)PlayerState.eTimetravel);
	}
	
	public override void Run(GameFlow owner)
	{
		base.Run(owner);

		// Zero means no scene has reported yet, so Run waits.
		if(totalDistance == 0f)
			return;
		
		// For example, with scenes totalling 300 the mode switches once overrunDistance passes
		// 280.
		if(overrunDistance > totalDistance - 20)
		{
			owner.SetState(G_EndlessMode.MODEID);
		}
		
		// Camera follow is turned off once, within 10 units of the end.
		if(stopFollow == false && overrunDistance > totalDistance - 10)
		{
			stopFollow = true;
			RuntimeGlobalValue.FollowCamera.enabled = false;
		}
	}
	
	public override void Exit(GameFlow owner)
	{
		base.Exit(owner);

		pb.PawnContorl.EnableShadow(true);

		UIManager.Instance.ShowUI("UI_SplashScreen",false);
		SceneAssetManager.Instance.OnSceneReady = null;
		SceneAssetManager.Instance.Clear(SceneData.SceneType.Travel);
	}
}
