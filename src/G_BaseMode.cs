/*
 * Handles what happens when the player touches scene interact items during a run, as a GameFlow
 * state that subclasses extend. OnGetPoint, OnMeetTrap, OnTriggerSomething, OnGetItem and
 * OutTriggerSomething each branch on item.InnerData.type and then update the turn data in
 * GameFlow.Instance.OneTurnData, play sounds and effects, switch the player's state, attach
 * control components to the player object, recycle items and raise task and achievement events.
 * The private OnTread handlers are reached only through OnMeetTrap. All handlers share the pb
 * player reference, which must be set before they run: OnMeetTrap and OnTriggerSomething return
 * early when it is null or destroyed, but the others use it directly. They also share
 * invincibleCounter, a count of invincibility holders read through invincible. Enter and Exit hand
 * their work to coroutines that subclasses override.
 */
using System ;
using UnityEngine ;
using Aperture ;
using System.Collections ;
using System.Collections.Generic ;
using GameCommon ;

public class G_BaseMode : FSMState<GameFlow> {
		/// <summary>
		/// Exposed through StartPosition and set back to zero by Reset.
		/// </summary>
		protected Vector3 startPos = Vector3.zero ;
		protected PlayerBehaviour pb ;

		/// <summary>
		/// Set to 0 by Reset along with overrunDistance.
		/// </summary>
		protected float totalDistance ;

		protected float overrunDistance ;

		/// <summary>
		/// Number of outstanding invincibility holders. The player is invincible while this is
		/// above 0.
		/// </summary>
		protected int invincibleCounter ;

		/// <summary>
		/// Reset is virtual, so a subclass override runs here before the subclass constructor body
		/// does.
		/// </summary>
		public G_BaseMode( long id ): base( id ) {
				Reset() ;
		}

		public Vector3 StartPosition {
				get {
						return startPos ;
				}

				set {
						startPos = value ;
				}
		}

		/// <summary>
		/// Works as a counter, not a flag. Setting true adds a holder and setting false removes
		/// one, never going below 0. For example, shield and flight both set true (count 2); when
		/// flight ends and sets false the count is 1 and the player is still invincible; an extra
		/// false at 0 leaves 0.
		/// </summary>
		public bool invincible {
				get {
						if ( invincibleCounter > 0 ) {
								return true ;
						}

						return false ;
				}

				set {
						if ( value ) {
								invincibleCounter++ ;
						} else if ( invincibleCounter > 0 ) {
								invincibleCounter-- ;
						}
				}
		}

		//------------------------------------------------------
		public virtual void Reset() {
				// Clears every invincibility holder at once, no matter how many were outstanding.
				startPos = Vector3.zero ;
				totalDistance = 0 ;
				overrunDistance = 0 ;
				invincibleCounter = 0 ;
		}

		public override void Enter( GameFlow owner ) {
				// Enter returns at once; the transition then runs over later frames as a coroutine
				// on the owner.
				owner.StartCoroutine( OnEnterTransition( owner ) ) ;
		}

		/// <summary>
		/// The base state has no per-frame work.
		/// </summary>
		public override void Run( GameFlow owner ) {
		}

		public override void Exit( GameFlow owner ) {
				owner.StartCoroutine( OnExitTransition( owner ) ) ;
		}

		/// <summary>
		/// 因为使用关联的model还没赋值
		/// </summary>
		/// <returns>The enter transition.</returns>
		/// <param name="owner">Owner.</param>
		public virtual IEnumerator OnEnterTransition( GameFlow owner ) {
				// The default transition just waits one frame.
				yield return null ;
		}

		/// <returns>The exit transition.</returns>
		/// <param name="owner">Owner.</param>
		public virtual IEnumerator OnExitTransition( GameFlow owner ) {
				// Same as the enter transition: it finishes after one frame.
				yield return null ;
		}

		/// <summary>
		/// Works in three steps: a per-type counter, sound and event update; then score reporting,
		/// for coin-like types only; then recycling the item. Recycling happens for every type.
		/// </summary>
		public void OnGetPoint( ScenceInteractItem item ) {
				if ( item.InnerData.type == InteractItemType.CopperCoin ) {
						GameFlow.Instance.OneTurnData.copperCoins++ ;
						AudioController.Instance.Play( SoundID.EatCopperCoin, false, 5 ) ;
						// Copper, silver and gold coins each report 1 toward the GetCoin task,
						// whatever their worth.
						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.GetCoin, 1 ) ;
						GlobalEvent.NotifyAchieveChanged( AchieveData.eAchieveConditionType.GetCopperCoin, 1 ) ;
				} else if ( item.InnerData.type == InteractItemType.SilverCoin ) {
						GameFlow.Instance.OneTurnData.silverCoins++ ;
						AudioController.Instance.Play( SoundID.EatSilverCoin, false, 5 ) ;
						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.GetCoin, 1 ) ;
						GlobalEvent.NotifyAchieveChanged( AchieveData.eAchieveConditionType.GetSilverCoin, 1 ) ;
				} else if ( item.InnerData.type == InteractItemType.Coin ) {
						GameFlow.Instance.OneTurnData.AddCoin( 1 ) ;
						AudioController.Instance.Play( SoundID.EatCoin, false, 5 ) ;
						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.GetCoin, 1 ) ;
						GlobalEvent.NotifyAchieveChanged( AchieveData.eAchieveConditionType.GetGoldCoin, 1 ) ;
				} else if ( item.InnerData.type == InteractItemType.BigCoin ) {
						// BigCoin adds 100 coins with no sound and no task or achievement event of
						// its own.
						GameFlow.Instance.OneTurnData.AddCoin( 100 ) ;
				} else if ( item.InnerData.type == InteractItemType.Diamond ) {
						// Diamond adds 20 coins and uses the gem sound.
						GameFlow.Instance.OneTurnData.AddCoin( 20 ) ;
						AudioController.Instance.Play( SoundID.EatGem, false, 5 ) ;
				} else if ( item.InnerData.type == InteractItemType.Feather ) {
						// Feather only counts a pet fragment. It plays no sound and is left out of
						// the score block below.
						GameFlow.Instance.OneTurnData.petDebris++ ;
				} else if ( item.InnerData.type == InteractItemType.Gem ) {
						AudioController.Instance.Play( SoundID.EatGem, false, 5 ) ;
						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.CollectGem, 1 ) ;
				} else {
						// Any type not listed above only plays the generic pickup sound.
						AudioController.Instance.Play( SoundID.EatItem, false, 5 ) ;
				}

				// Feather and the unlisted types skip this block, so they report no points and
				// never reach pb.EatCoin.
				if ( item.InnerData.type == InteractItemType.CopperCoin ||
						item.InnerData.type == InteractItemType.SilverCoin ||
						item.InnerData.type == InteractItemType.Coin ||
						item.InnerData.type == InteractItemType.BigCoin ||
						item.InnerData.type == InteractItemType.Diamond ||
						item.InnerData.type == InteractItemType.Gem ) {
						// The score is read after the counters above have been updated and is
						// reported as a value, not an increment, to both the GetPoints task and
						// the GetScore achievement.
						int RunPoint = RewardAssetManager.Instance.CurrentScore() ;
						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.GetPoints, RunPoint ) ;
						
						GlobalEvent.NotifyAchieveChanged( AchieveData.eAchieveConditionType.GetScore, RunPoint ) ;

						pb.EatCoin( item, RunPoint ) ;
				}

				// The item is recycled last, after pb.EatCoin has been given it.
				InteractAssetManager.Instance.RecycleItem( item ) ;
		}

		//treaded monster 事件处理
		private void OnTreadMonster( ScenceInteractItem item, bool invincibled ) {
				// Has three outcomes. While a StartSprintControl is on the player, any contact
				// bounces the player and knocks the monster away, but the monsters counter and the
				// coin reward are skipped. When the touch is from Up, the player bounces, the
				// monster is counted, and a coin is spawned that flies to the player. Otherwise
				// the invincibled argument chooses between knocking the monster away and death.
				if ( pb.GetComponent<StartSprintControl>() ) {
						EffectAssetManager.CreateEffect( "hudun_tanguai", pb.gameObject.transform, ( GameObject o ) => {
								EffectAssetManager.DestroyEffect( o, 0.2f ) ;
						} ) ;

						( pb.GetState( (long)PlayerState.eJump_Monster ) as P_Jump_MonsterState ).SetParam( true ) ;
						// The jump state is given its parameter before the switch, so the value is
						// in place when the state is entered.
						pb.SetState( (long)PlayerState.eJump_Monster ) ;
						PathMoveControl.FlyOff( item.gameObject, true, false ) ;

						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.StampMonster, 1 ) ;
						GlobalEvent.NotifyAchieveChanged( AchieveData.eAchieveConditionType.WipeMonsterCount, 1 ) ;

						return ;
				}

				if ( item.touchSide == ScenceInteractItem.TouchSide.Up ) {
						( pb.GetState( (long)PlayerState.eJump_Monster ) as P_Jump_MonsterState ).SetParam( true ) ;
						pb.SetState( (long)PlayerState.eJump_Monster ) ;
						GameFlow.Instance.OneTurnData.monsters++ ;

						//添加击飞怪物的机制
						PathMoveControl.FlyOff( item.gameObject, false, true ) ;
						// The reward coin is created where the monster was, and FlyObjControl
						// sends it toward the player's transform.
						ScenceInteractItem coin = ScenceInteractObjectManager.Instance.CreatItem( InteractItemType.Coin, item.gameObject.transform.position, -1 ) ;
						FlyObjControl fc = coin.gameObject.AddComponent<FlyObjControl>() ;
						fc.FlyCoinMove( pb.gameObject.transform, 0.1f ) ;
						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.StampMonster, 1 ) ;
						GlobalEvent.NotifyAchieveChanged( AchieveData.eAchieveConditionType.WipeMonsterCount, 1 ) ;

						// Points are shown in the UI and reported to the GetPoints task; unlike
						// OnGetPoint, no GetScore achievement is raised here.
						int RunPoint = RewardAssetManager.Instance.CurrentScore() ;
						UIManager.UIEventNotify( UIEventType.ShowPoints, RunPoint ) ;
						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.GetPoints, RunPoint ) ;

				} else if ( invincibled ) {
						EffectAssetManager.CreateEffect( "Hero_daji", pb.transform.position + Vector3.up * 0.47f, delegate( GameObject o ) {
								EffectAssetManager.DestroyEffect( o, 1f ) ;
						} ) ;
						PathMoveControl.FlyOff( item.gameObject, true, false ) ;
				} else {
						// Reached only when the player has no sprint shield, is not invincible and
						// did not land from Up.
						pb.Dead() ;
				}
		}

		/// <summary>
		/// The TreadMonster sound plays before any branch, so it is heard even under the sprint
		/// shield. In that case the method returns before the fly-off and the brick events, so the
		/// block stays in place.
		/// </summary>
		private void OnTreadBlock( ScenceInteractItem item ) {
				AudioController.Instance.Play( SoundID.TreadMonster, false, 3 ) ;
				if ( pb.GetComponent<StartSprintControl>() ) {
						EffectAssetManager.CreateEffect( "hudun_tanguai", pb.gameObject.transform, ( GameObject o ) => {
								EffectAssetManager.DestroyEffect( o, 0.2f ) ;
						} ) ;
						return ;
				}

				// A Down touch forces the player into eFallForce; every other side gives a bounce
				// with SetParam(false). Both paths then count the brick and knock the block away.
				if ( item.touchSide == ScenceInteractItem.TouchSide.Down ) {
						EffectAssetManager.CreateEffect( "zhuankuai_xiaoshi", item.transform.position + Vector3.up * 0.3f, delegate( GameObject o ) {
								EffectAssetManager.DestroyEffect( o, 1f ) ;    // 上跳
						} ) ;
						pb.SetState( (long)PlayerState.eFallForce ) ;
				} else {
						EffectAssetManager.CreateEffect( "zhuankuai_xiaoshi", item.transform.position, delegate( GameObject o ) {
								EffectAssetManager.DestroyEffect( o, 1f ) ;    // 其他方向都飞走
						} ) ;

						( pb.GetState( (long)PlayerState.eJump_Monster ) as P_Jump_MonsterState ).SetParam( false ) ;
						pb.SetState( (long)PlayerState.eJump_Monster ) ;
				}

				GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.WipeBricks, 1 ) ;
				GlobalEvent.NotifyAchieveChanged( AchieveData.eAchieveConditionType.WipeBricks, 1 ) ;

				PathMoveControl.FlyOff( item.gameObject, false, true ) ;
		}

		/// <summary>
		/// Branches on touchSide like OnTreadBlock but has no sprint-shield check, sound or task
		/// events. Both branches play the same effect at the player's position.
		/// </summary>
		private void OnTreadRandomBlock( ScenceInteractItem item ) {
				if ( item.touchSide == ScenceInteractItem.TouchSide.Down ) {
						EffectAssetManager.CreateEffect( "organ_03_tanhuang_effect", pb.transform.position + Vector3.up * 0.1f, delegate( GameObject o ) {
								EffectAssetManager.DestroyEffect( o, 1f ) ;    // 上跳
						} ) ;

						pb.SetState( (long)PlayerState.eFallForce ) ;
				} else {
						EffectAssetManager.CreateEffect( "organ_03_tanhuang_effect", pb.transform.position + Vector3.up * 0.1f, delegate( GameObject o ) {
								EffectAssetManager.DestroyEffect( o, 1f ) ;    // 其他方向都飞走
						} ) ;

						( pb.GetState( (long)PlayerState.eJump_Monster ) as P_Jump_MonsterState ).SetParam( false ) ;
						pb.SetState( (long)PlayerState.eJump_Monster ) ;
				}

				// A random item is spawned at the block's position with a RandomBlockControl
				// attached, and then the block itself is knocked away.
				RandomBlockControl rbc = ScenceInteractObjectManager.Instance.CreateRandomItem( item.gameObject.transform.position ).gameObject.AddComponent<RandomBlockControl>() ;
				PathMoveControl.FlyOff( item.gameObject, false, true ) ;
		}

		/// <summary>
		/// Reached only from the invincible branch of OnMeetTrap. When not invincible, a missile
		/// falls into the default death branch there.
		/// </summary>
		private void OnTreadMissile( ScenceInteractItem item ) {
				EffectAssetManager.CreateEffect( "Hero_daji", pb.transform.position + Vector3.up * 0.47f, delegate( GameObject o ) {
						EffectAssetManager.DestroyEffect( o, 1f ) ;
				} ) ;
				PathMoveControl.FlyOff( item.gameObject, false, true ) ;

				GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.WipeFlybomb, 1 ) ;
		}

		/// <summary>
		/// Hazard dispatch. Abyss kills even while invincible. Invincible contacts with anything
		/// not handled by name, BigMonster included, just knock the item away. Without
		/// invincibility, SmallMonster can still be survived by stepping on it, Block and
		/// RandomBlock are handled the same way as when invincible, and every other type kills.
		/// </summary>
		public void OnMeetTrap( ScenceInteractItem item ) {
				if ( !pb ) {
						return ;
				}

				if ( invincible ) {
						if ( item.InnerData.type == InteractItemType.Abyss ) {
								pb.Dead() ;
								return ;
						}

						// The collide sound is used while invincible and the tread sound
						// otherwise. Block contacts also play the tread sound inside OnTreadBlock.
						AudioController.Instance.Play( SoundID.CollideMonster, false, 4 ) ;

						if ( item.InnerData.type == InteractItemType.SmallMonster ) {
								OnTreadMonster( item, true ) ;
						} else if ( item.InnerData.type == InteractItemType.Block ) {
								OnTreadBlock( item ) ;
						} else if ( item.InnerData.type == InteractItemType.RandomBlock ) {
								OnTreadRandomBlock( item ) ;
						} else if ( item.InnerData.type == InteractItemType.Missile ) {
								OnTreadMissile( item ) ;
						} else {

								EffectAssetManager.CreateEffect( "Hero_daji", pb.transform.position + Vector3.up * 0.47f, delegate( GameObject o ) {
										EffectAssetManager.DestroyEffect( o, 1f ) ;
								} ) ;
								PathMoveControl.FlyOff( item.gameObject, true, false ) ;
						}
				} else {
						AudioController.Instance.Play( SoundID.TreadMonster, false, 3 ) ;
						if ( item.InnerData.type == InteractItemType.SmallMonster ) { //小怪
								OnTreadMonster( item, false ) ;
						} else if ( item.InnerData.type == InteractItemType.BigMonster ) {
								pb.Dead() ;
						} else if ( item.InnerData.type == InteractItemType.Block ) { //砖块
								OnTreadBlock( item ) ;
						} else if ( item.InnerData.type == InteractItemType.RandomBlock ) {
								OnTreadRandomBlock( item ) ;
						} else {
								pb.Dead() ;
						}
				}
		}

		/// <summary>
		/// Handles passive triggers. Nothing is handled while the player is in eFly, so a mushroom,
		/// a second flight item or even the level EndPoint is ignored during flight.
		/// </summary>
		public void OnTriggerSomething( ScenceInteractItem item ) {
				if ( !pb ) {
						return ;
				}

				if ( pb.CurrentState == (long)PlayerState.eFly ) {
						return ; //飞行状态
				}

				if ( item.InnerData.type == InteractItemType.Mushroom ) {
						EffectAssetManager.CreateEffect( "organ_03_tanhuang_effect", pb.transform.position, delegate( GameObject o ) {
								o.transform.rotation = item.transform.rotation ;

								EffectAssetManager.DestroyEffect( o, 1f ) ;
						} ) ;

						// Range with int arguments excludes the upper bound, so rc is 0 to 100.
						// The values 0 to 10 are 11 of 101 outcomes, about an 11% chance of the
						// character's jump voice.
						int rc = UnityEngine.Random.Range( 0, 101 ) ;
						if ( rc <= 10 ) {
								AudioController.Instance.Play( SoundID.JumpHigh, SaveDataManager.CurrentRoleID, false, 2 ) ;
						}

						Animation mushroomAnim = Helper.GetComponentInChildren<Animation>( item.gameObject, false ) ;
						if ( mushroomAnim ) {
								mushroomAnim.Play() ;
						}

						// With a move parameter the mushroom launches the player along a path in
						// eJumpFly, and the path's end callback sets eFall. Without one it is a
						// plain eJump_2.
						IIParam_Move move = item.InnerData.GetParam<IIParam_Move>() ;
						if ( move != null ) {
								( pb.GetState( (long)PlayerState.eJumpFly ) as P_JumpFlyState ).SetParam( item.InnerData.simpleData2, move.costTime, true ) ;
								pb.SetState( (long)PlayerState.eJumpFly ) ;

								if ( move.moveMode == IIParam_Move.MoveModel.WhiteCat ) {
										pb.gameObject.AddComponent<PathMoveControl>().WhiteCatMove( move.whiteCatKey, delegate() {
												pb.SetState( (long)PlayerState.eFall ) ;
										}, false, item.transform ) ;
								} else {
										// The default path speed is 22 in Endless or Level mode
										// and 7 otherwise. A non-empty simpleData replaces it, for
										// example "15" gives 15.
										float speed = GameFlow.Instance.CurrentState == StateType.EndlessMode || GameFlow.Instance.CurrentState == StateType.LevelMode ? 22f : 7f ;
										string speedSt = item.InnerData.simpleData ;
										if ( !string.IsNullOrEmpty( speedSt ) ) {
												speed = float.Parse( speedSt ) ;
										}

										pb.gameObject.AddComponent<PathMoveControl>().MoveWorldBySpeed( speed, Helper.ToWorldPoints( item.transform, Helper.ToUnityVector3List( move.points ) ), delegate() {
												pb.SetState( (long)PlayerState.eFall ) ;
										}, false ) ;
								}
						} else {
								pb.SetState( (long)PlayerState.eJump_2 ) ;
						}

						AudioController.Instance.Play( SoundID.Pudding, false, 3 ) ;
				} else if ( item.InnerData.type == InteractItemType.Fly ) {
						//飞行道具
						AudioController.Instance.Play( SoundID.Fly, false, 3 ) ;
						// Flight pushes the player into eFly, which also blocks further triggers
						// through the check at the top of this method.
						pb.SetState( (long)PlayerState.eFly ) ;
						// Flight counts as one invincibility holder. It is released by the
						// path-completion callbacks below, or at once with no move parameter.
						invincible = true ;

						IIParam_Move move = item.InnerData.GetParam<IIParam_Move>() ;
						if ( move != null ) {

								if ( move.moveMode == IIParam_Move.MoveModel.WhiteCat ) {
										pb.gameObject.AddComponent<PathMoveControl>().WhiteCatMove( move.whiteCatKey, delegate() {
												pb.SetState( (long)PlayerState.eFall ) ;
												invincible = false ;
										}, true, item.transform ) ;
								} else {
										pb.gameObject.AddComponent<PathMoveControl>().MoveInWorldSpace( move.costTime, Helper.ToWorldPoints( item.transform, Helper.ToUnityVector3List( move.points ) ), delegate() {
												pb.SetState( (long)PlayerState.eFall ) ;
												invincible = false ;
										}, false ) ;
								}
						} else {
								invincible = false ;
						}

						// The item is recycled right after the flight has been started, whichever
						// path branch was taken.
						InteractAssetManager.Instance.RecycleItem( item ) ;

						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.CollectFlyProps, 1 ) ;

						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.CollectItem, 1 ) ;
				} else if ( item.InnerData.type == InteractItemType.FlyChannel ) {
						//飞行通道


				} else if ( item.InnerData.type == InteractItemType.ClimbingWall ) {
						pb.gameObject.AddComponent<ClimbingWallControl>().Begin( item ) ;
				} else if ( item.InnerData.type == InteractItemType.BlackHole ) {
						// Only one BlackHoleControl exists at a time; triggers while one is active
						// are ignored.
						if ( pb.gameObject.GetComponent<BlackHoleControl>() == null ) {
								pb.gameObject.AddComponent<BlackHoleControl>().Begin( item ) ;
						}
				} else if ( item.InnerData.type == InteractItemType.Chain ) { //铁索
						IIParam_Move move = item.InnerData.GetParam<IIParam_Move>() ;
						// The ride starts only with a path and no ChainControl already present,
						// but the looping slide sound plays on every trigger.
						if ( move != null && pb.gameObject.GetComponent<ChainControl>() == null ) {
								pb.gameObject.AddComponent<ChainControl>().Begin( Helper.ToWorldPoints( item.transform, Helper.ToUnityVector3List( move.points ) ), item.InnerData.simpleData ) ;
						}

						AudioController.Instance.Play( SoundID.SlideLine, true, 4 ) ;
				} else if ( item.InnerData.type == InteractItemType.Transport ) {
						AudioController.Instance.Play( SoundID.IntoTravel, false, 3 ) ;

						item.GetComponent<TransportControl>().InitTransport() ;
				} else if ( item.InnerData.type == InteractItemType.RewardTransport ) {
						AudioController.Instance.Play( SoundID.IntoTravel, false, 3 ) ;

						// The item is consumed before the check below, so in relay or ghost state
						// it vanishes without entering reward mode.
						InteractAssetManager.Instance.RecycleItem( item ) ;

						if ( pb.RelayOrGhostState ) {
								return ;
						}

						GameFlow.Instance.SetState( StateType.RewardMode ) ;
						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.IntoSuperMode, 1 ) ;

				} else if ( item.InnerData.type == InteractItemType.SceneStartPoint ) {
						//重生点
				} else if ( item.InnerData.type == InteractItemType.Watercart ) {
						if ( item.GetComponent<WatercartControl>() ) {
								item.GetComponent<WatercartControl>().OnStepCart() ;
						}
				} else if ( item.InnerData.type == InteractItemType.SlideRoad ) {
						// With SlideFlag 0 the player just enters eSlideRoad. Otherwise
						// simpleData, when present, sets the shared static speed, and an existing
						// SlideRoadController is re-armed through SetControl rather than adding a
						// second one.
						if ( pb.SlideFlag == 0 ) {
								pb.SetState( (long)PlayerState.eSlideRoad ) ;
						} else {
								string speedSt = item.InnerData.simpleData ;
								if ( !string.IsNullOrEmpty( speedSt ) ) {
										SlideRoadController.SlideRoadSpeed = int.Parse( speedSt.ToString() ) ;
								}
								if ( pb.gameObject.GetComponent<SlideRoadController>() != null ) {
										pb.gameObject.GetComponent<SlideRoadController>().SetControl() ;
								} else {
										pb.gameObject.AddComponent<SlideRoadController>() ;
								}
						}
				} else if ( item.InnerData.type == InteractItemType.Ponding ) {
						if ( item.GetComponent<PondingControl>() ) {
								item.GetComponent<PondingControl>().OnStepWater() ;
						}
				} else if ( item.InnerData.type == InteractItemType.Rope ) {
						if ( item.GetComponent<RopeNodeControl>() ) {
								item.GetComponent<RopeNodeControl>().IntoRope( item ) ;
						}
				} else if ( item.InnerData.type == InteractItemType.CameraAnimation ) {
						RuntimeGlobalValue.FollowCameraObj.AddComponent<CameraControl>().Begin( item ) ;
				} else if ( item.InnerData.type == InteractItemType.BrickDisintegrate ) {
						if ( item.GetComponent<BrickDisintegrateControl>() != null ) {
								item.GetComponent<BrickDisintegrateControl>().SetBrick() ;
						}
				} else if ( item.InnerData.type == InteractItemType.Stalactite ) {//钟乳石                        
						// Both branches play the break animation and recycle the stalactite; only
						// the non-invincible branch also kills the player.
						Animation ani = item.GetComponentInChildren<Animation>() ;
						if ( invincible ) {
								if ( ani != null ) {
										ani["zhongrushi_posui"].wrapMode = WrapMode.Once ;
										ani.Play( "zhongrushi_posui" ) ;
								}

								InteractAssetManager.Instance.RecycleItem( item ) ;
						} else {
								if ( ani != null ) {
										ani["zhongrushi_posui"].wrapMode = WrapMode.Once ;
										ani.Play( "zhongrushi_posui" ) ;
								}
								InteractAssetManager.Instance.RecycleItem( item ) ;
								pb.Dead() ;
						}
				} else if ( item.InnerData.type == InteractItemType.TrvalAddSpeed ) {//直道终点加速
				} else if ( item.InnerData.type == InteractItemType.Slide ) {
						pb.gameObject.AddComponent<SlideControl>().Begin( item ) ;
				} else if ( item.InnerData.type == InteractItemType.EndPoint ) {
						// The end point does nothing in Endless mode. Otherwise the level mode
						// state ends the level as a success with the AfterLevel guide mode, and
						// the run-to-end flag is saved.
						if ( GameFlow.Instance.mode == GameFlow.GameMode.Endless ) {
								return ;
						}

						( GameFlow.Instance.GetState( G_LevelMode.MODEID ) as G_LevelMode ).EndLevelGame( true, G_GuideMode.EnterMode.AfterLevel ) ;

						AudioController.Instance.Play( SoundID.PassLevel, false, 1 ) ;

						SaveDataManager.HasRunToEnd = true ;


						GlobalEvent.NotyfyTaskChangedOther( TaskData.eTaskConditionType_Other.PlayInLevelMode, 1 ) ;
				}
		}

		/// <summary>
		/// Plays the pickup effect for every item, including types with no branch below. Types not
		/// listed are left unrecycled.
		/// </summary>
		public void OnGetItem( ScenceInteractItem item ) {
				//拾取特效
				EffectAssetManager.CreateEffect( "paoku_eat_daoju_effect_01", item.transform.position, delegate( GameObject o ) {
						EffectAssetManager.DestroyEffect( o, 1f ) ;
				} ) ;

				if ( item.InnerData.type == InteractItemType.Magnet ) { //磁铁道具
						AudioController.Instance.Play( SoundID.EatItem, false, 3 ) ;
						pb.gameObject.AddComponent<MagnetControl>() ;
						InteractAssetManager.Instance.RecycleItem( item ) ;

						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.CollectMagneticProps, 1 ) ;

						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.CollectItem, 1 ) ;

						GlobalEvent.NotifyAchieveChanged( AchieveData.eAchieveConditionType.GetMagneticProp, 1 ) ;
				} else if ( item.InnerData.type == InteractItemType.Shield ) {//加护盾
						AudioController.Instance.Play( SoundID.EatItem, false, 3 ) ;
						pb.gameObject.AddComponent<ShieldControl>().ControlType = InteractItemType.Shield ;
						InteractAssetManager.Instance.RecycleItem( item ) ;
						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.CollectItem, 1 ) ;
						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.CollectUnbeatableProps, 1 ) ;
						GlobalEvent.NotifyAchieveChanged( AchieveData.eAchieveConditionType.GetUnbeatableProp, 1 ) ;
				} else if ( item.InnerData.type == InteractItemType.Invincible ) {//无敌
						// Unlike Shield, this plays no sound and raises no CollectItem task.
						pb.gameObject.AddComponent<ShieldControl>().ControlType = InteractItemType.Invincible ;
						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.CollectUnbeatableProps, 1 ) ;
						InteractAssetManager.Instance.RecycleItem( item ) ;
				} else if ( item.InnerData.type == InteractItemType.SpeedUp ) {//加速
						AudioController.Instance.Play( SoundID.Sprint, false, 3 ) ;
						InteractAssetManager.Instance.RecycleItem( item ) ;
						// In time travel the raw simpleData string goes to SpeedupControl.
						// Otherwise it is parsed as a speed, and 0 becomes 4: "0" gives 4 and "6"
						// gives 6.
						if ( pb.CurrentState == (long)PlayerState.eTimetravel ) {
								pb.gameObject.AddComponent<SpeedupControl>().Begin( item.InnerData.simpleData ) ;
						} else {
								float speed = float.Parse( item.InnerData.simpleData.ToString() ) ;
								speed = speed == 0f ? 4f : speed ;
								pb.PawnContorl.MoveDefault( speed ) ;
								UIManager.UIEventNotify( UIEventType.ShowLogoEffect, "加速前进" ) ;
						}
				} else if ( item.InnerData.type == InteractItemType.SpeedDown ) {
						InteractAssetManager.Instance.RecycleItem( item ) ;

						// The slowdown is relative and undone by a 4-second timer. Two pickups
						// within 4 seconds lower the speed by 4 in total, and each timer then
						// gives back 2.
						pb.PawnContorl.moveSpeed -= 2 ;
						CustomerUpdateMono.Instance.SetTimer( 4f, () => {
								pb.PawnContorl.moveSpeed += 2 ;
						} ) ;
				} else if ( item.InnerData.type == InteractItemType.FullScreenCoin ) {
						pb.gameObject.AddComponent<FullScreenCoinControl>() ;
						InteractAssetManager.Instance.RecycleItem( item ) ;
						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.CollectItem, 1 ) ;
				} else if ( item.InnerData.type == InteractItemType.GoldConverter ) {
						AudioController.Instance.Play( SoundID.EatItem, false, 3 ) ;
						pb.gameObject.AddComponent<GoldConverterControl>() ;

						InteractAssetManager.Instance.RecycleItem( item ) ;

						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.CollectChangeCoinProps, 1 ) ;
						GlobalEvent.NotifyTaskChanged( TaskData.eTaskConditionType.CollectItem, 1 ) ;
						GlobalEvent.NotifyAchieveChanged( AchieveData.eAchieveConditionType.GetChangeCoinProp, 1 ) ;

				} else if ( item.InnerData.type == InteractItemType.Key ) {
						// A key only removes itself from the scene.
						InteractAssetManager.Instance.RecycleItem( item ) ;
				}
		}

		/// <summary>
		/// Exit counterpart of OnTriggerSomething for the three types that keep state while the
		/// player is inside them: Watercart, Ponding and CameraAnimation.
		/// </summary>
		public void OutTriggerSomething( ScenceInteractItem item ) {
				if ( item.InnerData.type == InteractItemType.Watercart ) {
						if ( item.GetComponent<WatercartControl>() ) {
								item.GetComponent<WatercartControl>().OutStepCart() ;
						}
				} else if ( item.InnerData.type == InteractItemType.Ponding ) {
						if ( item.GetComponent<PondingControl>() ) {
								item.GetComponent<PondingControl>().OutStepWater() ;
						}
				} else if ( item.InnerData.type == InteractItemType.CameraAnimation ) {
						//如果是 AlwaysFollow 需要还原摄像机的设置
						IIParam_Camera param = item.InnerData.GetParam<IIParam_Camera>() ;
						if ( param.cameraMode == IIParam_Camera.CameraMode.AlwaysFollow ) {
								// The cast gives null for any other camera type, so the reset is
								// skipped unless the follow camera is a FollowCamera_Normal.
								FollowCamera_Normal cr = RuntimeGlobalValue.FollowCamera as FollowCamera_Normal ;
								if ( cr ) {
										cr.ForceSmoothY = false ;
								}
						}
				}
		}
}
