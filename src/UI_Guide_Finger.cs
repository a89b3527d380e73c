/*
 * Shows pointing-finger hints for the tutorial, chosen from save-data progress flags each time the
 * UI is shown. OnShow hides every finger. It may open a common mask and read a tip index or pet
 * model name from _parameterExtend, then defers to a coroutine that activates fingers for each
 * guide step. At step 3, stage 1, three coroutines share the egg, the swipe counters and
 * BeginFlashAnimation: one loops the tap animation, one counts swipes, and one cracks the egg and
 * creates the pet.
 */
using UnityEngine;
using System.Collections;

public class UI_Guide_Finger : UIBase
{
	
	public UILabel Tip;
	public GameObject SlideFinger;
	//滑动手指
	public GameObject JumpFinger;
	//跳跃手指
	public GameObject TaskFinger;
	//任务界面滑动手指
	public GameObject SelectFinger;
	//选择界面选人
	public GameObject EnterFinger;
	//选择界面进入关卡
	public GameObject TaskFinger1;
	//任务界面滑动手指
	//宠物获取动画
	public GameObject Prefab_Egg;
	GameObject egg;
	public GameObject TouchFinger;
	
	public GameObject ShopFinger;
	
	public GameObject FeedFinger;


	public GameObject ReturnFinger;
	public GameObject Return_PetsFinger;
	
	

	public GameObject FoodFinger_1;
	public GameObject FoodFinger_2;
	public GameObject FoodFinger_3;
    public GameObject FeedFinger_1;
	public GameObject FeedFinger_2;
	public GameObject FeedFinger_3;

	public GameObject GoFinger;
	public GameObject SelectFinger_Mode;
	public GameObject EnterFinger_Endless;
	public GameObject RoleFinger;
	public GameObject ClothesFinger;
	public GameObject SelectClothesFinger;
	public GameObject SureFinger;


	/// <summary>
	/// Timer shared by both tap loops. Starting at 2.1 makes the first tap cycle of either loop
	/// begin on its first frame, since both thresholds are at most 2.1.
	/// </summary>
	float time = 2.1f;

	public GameObject[] ShowClick;
	
	/// <summary>
	/// Set by OnTouchEggAction after four swipes and polled by OnEggAnimation to start the crack.
	/// </summary>
	bool BeginFlashAnimation;
	/// <summary>
	/// Horizontal touch drag is summed per direction in movedRight and movedLeft. swipeCount counts
	/// the times both sums pass their thresholds.
	/// </summary>
	int swipeCount;
	float movedRight;
	float movedLeft;
	GameObject UI_Guide_FingerEffect;
	string ModelName = string.Empty; 

	/// <summary>
	/// Tip texts for guide progress 1 and 11, picked by a 1-based index in _parameterExtend: value
	/// 1 shows the first of the 14 entries and 14 shows the last.
	/// </summary>
	static string[] tipWords = new string[] {"跳起来躲过它！",
    											"好险！",
    											"快铲一下~！",
    											"撞到就糟啦~",	
    											"跳过去！",	
    											"再来一下~",	
    											"好悬啊！",	
    											"跳上去！",	
    											"跳得更高！",	
    											"快到顶儿了！",	
    											"身手矫健！",
    								"跳起来！",
    								"再跳一下！",
    								"开始飞翔吧！",};

	protected override void OnShow ()
	{
		base.OnShow ();
		// The mask opens from progress 2 onward, except at 5 and 11. Progress 0, 1, 5 and 11 show
		// fingers with no mask.
		if(SaveDataManager.GuideProgress >= 2 && SaveDataManager.GuideProgress != 5 && SaveDataManager.GuideProgress != 11)
			UIManager.Instance.ShowUI("UI_Mask_Common",null,UIManager.UIRootType.Normal);
		// The same parameter means a tip index at progress 1 or 11 and a pet model name at
		// progress 3. The step-3 branches below also cast it to int to choose a food or feed
		// finger.
		if (_parameterExtend != null) {
			if (SaveDataManager.GuideProgress == 1 || SaveDataManager.GuideProgress == 11) {
				try {
					TweenScale.Begin (Tip.gameObject, 0.1f, Vector3.one);
					Tip.text =tipWords[(int)_parameterExtend-1];
				} catch (System.Exception) {
					throw;
				}
			} else if (SaveDataManager.GuideProgress == 3) {
				ModelName = _parameterExtend.ToString();
			}
		}
		// Every finger and click marker starts hidden, so only the ones the coroutine turns on are
		// visible.
		EnterFinger.SetActive (false);
		SelectFinger.SetActive (false);
		TaskFinger.SetActive (false);
		TaskFinger1.SetActive (false);
		
		SlideFinger.SetActive (false);
		JumpFinger.SetActive (false);
		TouchFinger.SetActive (false);
		
		ReturnFinger.SetActive (false);
		Return_PetsFinger.SetActive (false);
		
		FoodFinger_1.SetActive (false);
		FoodFinger_2.SetActive (false);
		FoodFinger_3.SetActive (false);
		FeedFinger_1.SetActive (false);
		FeedFinger_2.SetActive (false);
		FeedFinger_3.SetActive (false);
		
		ShopFinger.SetActive (false);
		FeedFinger.SetActive (false);
		EnterFinger_Endless.SetActive (false);
		GoFinger.SetActive (false);
		SelectFinger_Mode.SetActive (false);
		RoleFinger.SetActive (false);
		ClothesFinger.SetActive (false);
		SelectClothesFinger.SetActive (false);
		SureFinger.SetActive(false);
		for (int i = 0; i < ShowClick.Length; i++) {
			ShowClick [i].SetActive (false);
		}	
		StartCoroutine (OnMaskCommonShowing ());
	}
	
	IEnumerator OnMaskCommonShowing ()
	{


		// Defers the flag checks to a later frame, after OnShow has returned.
		yield return new WaitForSeconds (0);
		// Only the first matching flag in this chain shows a finger: the jump hint beats the slide
		// hint, which beats task statuses 1 to 4. The step-3, step-4 and step-8 chains below are
		// checked on their own and can add more fingers.
		if (SaveDataManager.FingerGuide_JumpStatus == 0) {

			JumpFinger.SetActive (true);
			ShowClick [0].SetActive (true);
			// At step 11, stage 2, the jump finger stops looping its sprite animation and holds
			// the plain finger sprite.
			if(SaveDataManager.GetGuideProgress_Step(11) == 2){
				JumpFinger.GetComponent<UISpriteAnimation> ().loop = false;
				JumpFinger.GetComponent<UISprite> ().spriteName = "UI_Guide_Finger";
			}
		} else if (SaveDataManager.FingerGuide_SlideStatus == 0) {

			SlideFinger.SetActive (true);
			ShowClick [1].SetActive (true);
		} else if (SaveDataManager.FingerGuide_TaskStatus == 1) {

			TaskFinger.SetActive (true);
		} else if (SaveDataManager.FingerGuide_TaskStatus == 2) {

			SelectFinger.SetActive (true);
		} else if (SaveDataManager.FingerGuide_TaskStatus == 3) {

			EnterFinger.SetActive (true);
		} else if (SaveDataManager.FingerGuide_TaskStatus == 4) {

			TaskFinger1.SetActive (true);
		}
		
		
		if (SaveDataManager.GetGuideProgress_Step(3) == 1) {
			// OnBeginFingerAction creates the egg before its first yield, and OnEggAnimation waits
			// for it. OnTouchEggAction sets BeginFlashAnimation after four swipes, which lets the
			// egg crack.
			StartCoroutine (OnTouchEggAction ());

			StartCoroutine (OnBeginFingerAction ());

			StartCoroutine (OnEggAnimation ());
		} else if (SaveDataManager.GetGuideProgress_Step(3) == 2) {
			// Clears any egg left from stage 1, both the scene object with that clone name and the
			// one this UI made.
			if( GameObject.Find("UI_chongwudan(Clone)") ) Destroy( GameObject.Find("UI_chongwudan(Clone)"));
			if(egg) Destroy(egg);
			
			ShopFinger.SetActive (true);
		} else if (SaveDataManager.GetGuideProgress_Step(3) == 3) {
			// 1 and 2 each show their own food finger; any other value shows the third.
			if((int)_parameterExtend == 1){
				FoodFinger_1.SetActive (true);
			}else if((int)_parameterExtend == 2){
				FoodFinger_2.SetActive (true);
			}else{
				FoodFinger_3.SetActive (true);
			}

		}else if (SaveDataManager.GetGuideProgress_Step(3) == 4) {
		
			ReturnFinger.SetActive (true);
		}else if (SaveDataManager.GetGuideProgress_Step(3) == 5) {
			
			StartCoroutine (OnFeedAction ());
		}else if (SaveDataManager.GetGuideProgress_Step(3) == 6) {
			
			Return_PetsFinger.SetActive (true);
		}


		if (SaveDataManager.GetGuideProgress_Step(4) == 2) {
			SelectFinger_Mode.SetActive (true);
			
		} else if (SaveDataManager.GetGuideProgress_Step(4) == 1) {
			GoFinger.SetActive (true);
		}else if (SaveDataManager.GetGuideProgress_Step (4) == 3) {
			EnterFinger_Endless.SetActive (true);
		}

		if (SaveDataManager.GetGuideProgress_Step(8) == 1) {
			RoleFinger.SetActive (true);
		}else if (SaveDataManager.GetGuideProgress_Step(8) == 2) {
			ClothesFinger.SetActive (true);
		}else if (SaveDataManager.GetGuideProgress_Step(8) == 3) {
			SelectClothesFinger.SetActive (true);
		}else if (SaveDataManager.GetGuideProgress_Step(8) == 4) {
			SureFinger.SetActive(true);
		}


	}
	
	protected override void OnHide ()
	{
		base.OnHide ();
		// Collapses the tip to zero scale, so a later show that sets no tip leaves it hidden. The
		// trail effect is freed with no delay.
		TweenScale.Begin (Tip.gameObject, 0, Vector3.zero);
		if (UI_Guide_FingerEffect != null) {
			EffectAssetManager.DestroyEffect (UI_Guide_FingerEffect, 0);
		}
	}
	IEnumerator OnEggAnimation ()
	{
        
        // Wait for the egg to be instantiated.
		while( egg == null ) { yield return null; }
		// If the egg has no Animation, the whole sequence is skipped, including pet creation and
		// Hide.
		Animation anim = egg.GetComponentInChildren<Animation> ();
		if (anim != null) {
			if (anim ["static"] != null) {
				anim ["static"].speed = 1;
				anim ["static"].wrapMode = WrapMode.Loop;
				anim.Play ("static");
			}
			
			while (!BeginFlashAnimation) {
				yield return null;
			}
			if (anim ["flash"] != null) {
				anim ["flash"].speed = 1;
				anim ["flash"].wrapMode = WrapMode.Once;
				anim.Play ("flash");
			}
			AudioController.Instance.Play(GameCommon.SoundID.PetEggBroken,false,AudioType.Sound);
			EffectAssetManager.CreateEffect ("chongwudan_flash", egg.transform.position, delegate(GameObject o) {
				EffectAssetManager.DestroyEffect(o,6);
			});
			// After the crack: 1 s, the evolve sound, 1 s, then the egg is removed and a pet built
			// from ModelName becomes the first follow pet. The UI hides 4 s later.
			yield return new WaitForSeconds (1);
			AudioController.Instance.Play(GameCommon.SoundID.PetEvolve,false,AudioType.Sound);
			yield return new WaitForSeconds (1);
			Destroy (egg);
			
			UI_Menu_PreShow.Instance.FollowPets[0] = PetAssetManager.CreatPet (ModelName, 13, false);
			yield return new WaitForSeconds (4);
			
			Hide ();
		}
		
		
		
		
	}
	
	IEnumerator OnBeginFingerAction ()
	{
		
		
		
		// Spawned at the origin, turned 180 degrees about Y and lifted 0.01 units.
		egg = Instantiate (Prefab_Egg, Vector3.zero, Quaternion.Euler (Vector3.up * 180)) as GameObject;
		
		egg.transform.position += Vector3.up * 0.01f;
		TouchFinger.SetActive (true);
        // The trail effect is made at most once per instance and stored by its callback so OnHide
        // can free it.
        if (UI_Guide_FingerEffect == null)
        {
            EffectAssetManager.CreateEffect("UI_Guide_tuowei", TouchFinger.transform, delegate (GameObject o) {
                UI_Guide_FingerEffect = o;
            });
        }
		


		// Each cycle shows the pressed sprite with the slide tween off for 0.4 s, then the plain
		// sprite for 0.3 s, then restarts the tween. time only grows in frames outside those
		// waits, so one tap takes about 2.1 + 0.7 = 2.8 s.
		while (true) {
			time += Time.deltaTime;
			if (time >= 2.1f) {
				TouchFinger.GetComponent<UISprite> ().spriteName = "UI_Guide_Finger2";
				TouchFinger.GetComponent<TweenPosition> ().enabled = false;
				yield return new WaitForSeconds (0.4f);
				TouchFinger.GetComponent<UISprite> ().spriteName =  "UI_Guide_Finger";
				yield return new WaitForSeconds (0.3f);
				TouchFinger.GetComponent<TweenPosition> ().ResetToBeginning ();
				TouchFinger.GetComponent<TweenPosition> ().enabled = true ;
				time = 0;
			}
			yield return null;
		}
		
		
	}
	
	IEnumerator OnTouchEggAction ()
	{
		while (true) {
			yield return null;
			// Swipes are counted only while the touch finger is showing.
			if (TouchFinger.active) {
				if (Input.GetMouseButton (0) && Input.touchCount > 0) {
					// GetTouch(0) is read only while a touch exists, as a held mouse button alone
					// has none.
					float deltaX = Input.GetTouch (0).deltaPosition.x;
					if (deltaX > 0 || deltaX < 0) {
						if (Input.touchCount > 0) {
							if (Input.GetTouch (0).phase == TouchPhase.Moved) {
								
								if (deltaX > 0)
									movedRight += deltaX;
								if (deltaX < 0)
									movedLeft += deltaX;	
							}
						}
					}
				}
				// Both directions must pass 7 since the last count, in either order. Drags of +5,
				// +3 and -8 make one swipe and reset both sums.
				if (movedRight >= 7 && movedLeft <= -7) {
					swipeCount++;
					movedLeft = 0;
					movedRight = 0;
					
				}
				// Four swipes hide the finger and release OnEggAnimation, and this loop then ends.
				if (swipeCount >= 4) {
					TouchFinger.SetActive (false);
					BeginFlashAnimation = true;
					break;
				}
			}
			
		}
	}
	IEnumerator OnFeedAction ()
	{
		GameObject controledFinger = null;
		// Same rule as the food finger: 1 or 2 picks its own feed finger, and any other value
		// picks the third.
		if((int)_parameterExtend == 1){
			FeedFinger_1.SetActive (true);
			controledFinger = FeedFinger_1;
		}else if((int)_parameterExtend == 2){
			FeedFinger_2.SetActive (true);
			controledFinger = FeedFinger_2;
		}else{
			FeedFinger_3.SetActive (true);
			controledFinger = FeedFinger_3;
		}
		controledFinger.GetComponent<TweenPosition> ().enabled = false;
		UIManagerHelper.ChangeDisplayOrder_3D (UI_Menu_PreShow.Instance.FollowPets[0], 1);
        if (UI_Guide_FingerEffect == null)
        {
            EffectAssetManager.CreateEffect("UI_Guide_tuowei", controledFinger.transform, delegate (GameObject o) {
                UI_Guide_FingerEffect = o;
            });
        }

		while (true) {
			time += Time.deltaTime;
			// A faster cycle than the egg finger: 1.1 s counted plus 0.3 s pressed and 0.28 s
			// released, about 1.68 s per tap.
			if (time >= 1.1f) {
				controledFinger.GetComponent<UISprite> ().spriteName = "UI_Guide_Finger2";
				controledFinger.GetComponent<TweenPosition> ().enabled = false;
				yield return new WaitForSeconds (0.3f);
				controledFinger.GetComponent<UISprite> ().spriteName = "UI_Guide_Finger";
				yield return new WaitForSeconds (0.28f);
				controledFinger.GetComponent<TweenPosition> ().ResetToBeginning ();
				controledFinger.GetComponent<TweenPosition> ().enabled = true ;
				time = 0;
			}
			yield return null;
		}
		
		
	}
}
