/*
 * Player-side unit component. It routes death through the game flow, swaps the visual model, and
 * handles pickups. Coins go to the first pet and gems to all pets, then effects fly a coin icon to
 * the main UI logo before the points are shown. It also hides or shows the following pets and
 * reattaches them at type-specific offsets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameCommon;

public class PlayerBehaviour : UnitBehaviour
{
	/// <summary>
	/// Three slots; null entries are treated as empty and skipped throughout.
	/// </summary>
	public PetBehaviour[] FollowPets = new PetBehaviour[3];
	public CoinEffectControl Effect;
	/// <summary>
	/// Counts coin icons in flight. At 6 or more, a new pickup shows its points at once without an
	/// icon.
	/// </summary>
	private int effectCount = 0;
	public MountBehaviour RideMount;
	public BossBehaviour FightingBoss;
	public bool RelayOrGhostState = false;
	/// <summary>
	/// Counts pickups since the last high coin sound and goes back to 0 on every 50th.
	/// </summary>
	private int coinCount = 0;
	
	public void Dead()
	{
		// When the game flow is in BossMode, death does not touch DeathTimes; it either puts the
		// player in eDead or hands the flow back to EndlessMode, depending on which state came
		// before.
		if(GameFlow.Instance.CurrentState == StateType.BossMode)
		{
			JavaCommunication.Instance.OnTDEvent("BOSS战失败次数", "");
			if(GameFlow.Instance.GetLastState() == StateType.LevelMode)
			{
				SetState((long)PlayerState.eDead);
			}
			else if(GameFlow.Instance.GetLastState() == StateType.EndlessMode)
			{
				GameFlow.Instance.SetState(StateType.EndlessMode);
			}
			return;
		}
		else if(this.CurrentState != (long)PlayerState.eDead)
		{
			SaveDataManager.DeathTimes++;
			SetState((long)PlayerState.eDead);
		}
		return;
	}
	
	public void ChangePlayerModel(string name)
	{
		GameObject prefab = AssetLoader.Instance.LoadAsset(name, "Prefabs/Players/") as GameObject;
		
		// The GameObject that holds the current Animation is destroyed immediately, not at frame
		// end, so GetComponentInChildren below finds only the new prefab's Animation.
		Object.DestroyImmediate(AnimStats._animation.gameObject);
		
		AssetLoader.AttachObject(prefab, base.gameObject, true);
		// The attached model takes the player's layer so that it renders with the rest of the
		// player.
		UIManager.SetLayerRecursively(base.gameObject, base.gameObject.layer);
		
		AnimStats._animation = base.GetComponentInChildren<Animation>();
	}
	
	public void EatCoin(ScenceInteractItem item,int point)
	{
		if (item.InnerData.type == InteractItemType.Coin)
		{
			// Because of the break, only the first non-null pet eats a coin, while gems go to
			// every pet.
			for(int i = 0; i < FollowPets.Length; i++)
			{
				if(FollowPets[i])
				{
					FollowPets[i].EatCoin();
					break;
				}
			}
		}
		
		if (item.InnerData.type == InteractItemType.Gem)
		{
			for(int i = 0; i < FollowPets.Length; i++)
			{
				if(FollowPets[i])
				{
					FollowPets[i].EatGem(item);
				}
			}
		}
		
		// Without the UI logo transform the pickup ends here, after the pet calls, with no sound,
		// effect or points.
		if(!UI_Main._logoPos)
		{
			return;
		}
		
		this.coinCount++;
		if(coinCount >= 50)
		{
			AudioController.Instance.Play(SoundID.EatCoinHigh, SaveDataManager.CurrentRoleID, false, 2);
			this.coinCount = 0;
		}
		
		if(Effect)
		{
			Effect.SetReset();
		}
		
		if (item.InnerData.type == InteractItemType.BigCoin)
		{
			// Stopping by name first means only the newest big coin sequence runs. Only coroutines
			// started with a string can be stopped this way.
			StopCoroutine ("bigCoin");
			StartCoroutine ("bigCoin",item);
		}
		
		EffectAssetManager.CreateEffect("paoku_eat_jinbi_effect_01_all", item.transform.position, 
			(GameObject o) => {
			EffectAssetManager.DestroyEffect(o, 0.5f);
		});
		
		
		// At this quality level points are shown directly with no flying icon. Otherwise the icon
		// flies only in endless or level mode, and in any other mode no points are sent here.
		if(RuntimeGlobalValue.QALevel == RuntimeGlobalValue.QualityLevel.Fuck)
		{
			UIManager.UIEventNotify(UIEventType.ShowPoints, point);
		}
		else if(GameFlow.Instance.CurrentState == StateType.EndlessMode || GameFlow.Instance.CurrentState == StateType.LevelMode)
		{
			Vector3 pos = item.transform.position;
			Vector3 screenPos = RuntimeGlobalValue.FollowCamera.camera.WorldToScreenPoint(pos);
			// A small positive z keeps the point just in front of the UI camera when converting
			// back to world space.
			screenPos.z = 0.0001f;
			Vector3 uiPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
			
			if(effectCount >= 6)
			{
				UIManager.UIEventNotify(UIEventType.ShowPoints, point);
				return;
			}
		
			EffectAssetManager.CreateEffect("Effect_chijinbi_piao", uiPos, 
				(GameObject o) => {
				// The count rises when the icon exists and falls when it arrives, so the cap of 6
				// counts only icons in flight.
				effectCount++;
				
				PathMoveControl ctr = o.AddComponent<PathMoveControl>();
				List<Vector3> list = new List<Vector3>();
				list.Add(o.transform.position);
				Vector3 v1 = new Vector3(o.transform.position.x, o.transform.position.y + 0.2f, 0);
				Vector3 v2 = new Vector3(o.transform.position.x, o.transform.position.y - 0.2f, 0);
				Vector3 v3 = new Vector3(o.transform.position.x + 0.2f, o.transform.position.y, 0);
				Vector3 v4 = new Vector3(o.transform.position.x - 0.2f, o.transform.position.y, 0);
				// The path has three points: the start, one point 0.2 away up, down, right or
				// left, and the logo. For example, rand 2 adds x + 0.2.
				int rand =  Random.Range(0, 4);
				if(rand == 0)
				{
					list.Add(v1);
				}
				else if(rand == 1)
				{
					list.Add(v2);
				}
				else if(rand == 2)
				{
					list.Add(v3);
				}
				else if(rand == 3)
				{
					list.Add(v4);
				}
				
				Vector3 logoPos = UI_Main._logoPos.position;
				list.Add(logoPos);
				
				
				
				System.Action action = () => {
					EffectAssetManager.DestroyEffect(o, 0f);
					effectCount--;
					EffectAssetManager.CreateEffect("UI_jinbi_shan",logoPos, 
					(GameObject s) =>
					{
						foreach(Renderer r in s.GetComponentsInChildren<Renderer>())
						{
							// Render queue 3010 draws the flash after default transparent
							// geometry, which uses queue 3000.
							r.renderer.sharedMaterial.renderQueue = 3010;
						}
						
						EffectAssetManager.DestroyEffect(s, 0.3f);
						// Points are sent only once the flash exists, that is, after the icon
						// reaches the logo.
						UIManager.UIEventNotify(UIEventType.ShowPoints, point);
						UIManager.UIEventNotify(UIEventType.ShowPointsEffect, "");
					});
				};
				
				ctr.MoveInWorldSpace(0.5f, list, action, false);
			});
		}
		
	}
	
	private IEnumerator bigCoin(ScenceInteractItem item)
	{
		if (item.GetComponent<FlyObjControl> ())
		{
			Destroy (item.GetComponent<FlyObjControl> ());
		}
		iTween.RotateTo (item.gameObject, Vector3.up * 180, 1.0f);
		EffectAssetManager.CreateEffect("jinbi_glow", item.transform.position, (GameObject o) =>
		{
			EffectAssetManager.DestroyEffect(o, 1.0f);
		});
		// The 0.2 s wait lets the turn and glow start. OnGetPoint has already returned the item's
		// model to the pool, so this recycle only finds the item gone.
		yield return new WaitForSeconds (0.2f);
		
		InteractAssetManager.Instance.RecycleItem(item);
	}
	
	/// <summary>
	/// b true clears both PetRenderOff and isFollow on each pet; b false sets both.
	/// </summary>
	public void DisableFollowPets(bool b)
	{
		foreach(PetBehaviour p in FollowPets)
		{
			if(p != null)
			{
				p.PetRenderOff = !b;
				p.isFollow = !b;
			}
		}
	}
	
	public void ResetPetPosition()
	{
		if(FollowPets == null)
		{
			return;
		}
		foreach(PetBehaviour p in FollowPets)
		{
			if(p != null)
			{
				// A pet that matches none of the listed types keeps offset zero and sits at the
				// player origin.
				Vector3 localPos = Vector3.zero;
				if(p.PType == PetType.Mount)
				{
					localPos = new Vector3(0,0.5f,-1f);
				}
				if(p.PType == PetType.Skill)
				{
					localPos = new Vector3(0,1.15f,0.1f);
				}
				if(p.PType == PetType.PropertyAddtion)
				{
					localPos = new Vector3(0,0.8f,-0.5f);
				}
				p.SetFollow(this, localPos, 0.0f);
			}
		}		
	}
}
