/*
 * Drives the in-game HUD: score and distance labels, a reward progress bar, pet skill and mount
 * cooldown buttons, boss and player face pop-ins, and a centred logo animation. Init subscribes
 * one OnEvent handler to eight UIManager event types and Dispose removes the same set, so each
 * update arrives as an event with its value in a boxed parameter. Most branches either write a
 * widget directly or start a named coroutine that chains NGUI scale and alpha tweens with timed
 * waits. OnShow and OnHide switch the anchor groups and publish the points logo transform through
 * a static field.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("UI/UI_Main/UI_Main")]
public class UI_Main : UIBase
{
	public GameObject[] Anchors;
	public UISprite petSkillSprite;
	public UISprite petMountSprite;
	public GameObject petSkillEffect;
	public GameObject petMountEffect;
	public UILabel _pointsLabel;
	public UILabel _distanceLabel;
	public GameObject pointsLogo;
	public GameObject parent;
	public GameObject GameStartLogo;
	public GameObject GameStartLogoParticle;
	private GameObject PreviewCamera;
	private GameObject showPrefabTip;
	public UISlider RewardProgress;
	/// <summary>
	/// Set on every OnShow to the points logo, so other code can read where the points display
	/// sits.
	/// </summary>
	public static Transform _logoPos;
	public UISprite BossFace;
	public UISprite PlayerFace;
	public UIButton PauseBtn;
	public UI_Main()
	{
	}

	protected override void Init()
	{
		base.Init();
		UIManager.RegisterUIEventHander(UIEventType.ShowPoints, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.RegisterUIEventHander(UIEventType.ShowDisctance, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.RegisterUIEventHander(UIEventType.ShowRewardProgress, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.RegisterUIEventHander(UIEventType.ShowLogoEffect, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.RegisterUIEventHander(UIEventType.ShowPointsEffect, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.RegisterUIEventHander(UIEventType.BossFaceControl, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.RegisterUIEventHander(UIEventType.CD_PetSkill, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.RegisterUIEventHander(UIEventType.CD_PetMount, new System.Action<UIEventType, object>(this.OnEvent));
		// Both labels start at "0" because the ShowPoints handler later parses the label text as
		// an int.
		this._pointsLabel.text = string.Format("0", new object[0]);
		this._distanceLabel.text = string.Format("0", new object[0]);
	}

	protected override void Dispose()
	{
		UIManager.UnregisterUIEventHander(UIEventType.ShowPoints, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.UnregisterUIEventHander(UIEventType.ShowDisctance, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.UnregisterUIEventHander(UIEventType.ShowRewardProgress, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.UnregisterUIEventHander(UIEventType.ShowLogoEffect, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.UnregisterUIEventHander(UIEventType.ShowPointsEffect, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.UnregisterUIEventHander(UIEventType.BossFaceControl, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.UnregisterUIEventHander(UIEventType.CD_PetSkill, new System.Action<UIEventType, object>(this.OnEvent));
		UIManager.UnregisterUIEventHander(UIEventType.CD_PetMount, new System.Action<UIEventType, object>(this.OnEvent));
		base.Dispose();
	}

	private void OnEvent(UIEventType eventType, object parma)
	{
		// Points handling is skipped while hidden. Otherwise the label only grows, except that 0
		// resets it: with the label at "120", 150 replaces it, 100 is ignored and 0 sets it back
		// to "0".
		if (eventType == UIEventType.ShowPoints)
		{
			if (!base.IsShowing)
			{
				return;
			}
			if (int.Parse(parma.ToString()) == 0 || int.Parse(this._pointsLabel.text) < int.Parse(parma.ToString()))
			{
				this._pointsLabel.text = parma.ToString();
			}
		}
		else if (eventType == UIEventType.ShowPointsEffect)
		{
			base.StartCoroutine("PointsEffect");
		}
		else if (eventType == UIEventType.ShowDisctance)
		{
			// The "{0:0}" format rounds to a whole number, so 123.6 shows as "124". Each distance
			// update also re-sends the current score as a ShowPoints event, which refreshes the
			// points label.
			this._distanceLabel.text = string.Format("{0:0}", parma);
			UIManager.UIEventNotify(UIEventType.ShowPoints, RewardAssetManager.Instance.CurrentScore());
		}
		else if (eventType == UIEventType.ShowRewardProgress)
		{
			this.RewardProgress.value = float.Parse(parma.ToString());
		}
		else if (eventType == UIEventType.ShowLogoEffect)
		{
			this.PlayEffect(parma.ToString());
		}
		else if (eventType == UIEventType.BossFaceControl)
		{
			base.StartCoroutine("OnBoss", parma.ToString());
		}
		else if (eventType == UIEventType.CD_PetSkill)
		{
			// The button's parent is hidden in OnShow and appears with the first cooldown update.
			if (!this.petSkillSprite.transform.parent.gameObject.active)
			{
				this.petSkillSprite.transform.parent.gameObject.SetActive(true);
			}
			// The parameter is cooldown progress as a float. Approximately also catches values a
			// hair under 1, which count as ready.
			if (Mathf.Approximately(1f, (float)parma) || (float)parma >= 1f)
			{
				// The effect is spawned only if none exists, so repeated "ready" updates do not
				// stack effects. The fill drops to 0 at the same time.
				if (!this.petSkillEffect)
				{
					EffectAssetManager.CreateEffect("UI_jinenganniu", this.petSkillSprite.transform, delegate(GameObject o)
					{
						this.petSkillEffect = o;
					});
					this.petSkillSprite.fillAmount = 0f;
				}
			}
			else
			{
				// The fill shows the remaining cooldown. At progress 0.25 the fill is 0.75. Any
				// ready effect is removed while charging.
				this.petSkillSprite.fillAmount = 1f - (float)parma;
				if (this.petSkillEffect)
				{
					UnityEngine.Object.Destroy(this.petSkillEffect);
				}
			}
		}
		else if (eventType == UIEventType.CD_PetMount)
		{
			// Same logic as the pet skill branch, applied to the mount button with its own effect.
			if (!this.petMountSprite.transform.parent.gameObject.active)
			{
				this.petMountSprite.transform.parent.gameObject.SetActive(true);
			}
			if (Mathf.Approximately(1f, (float)parma) || (float)parma >= 1f)
			{
				if (!this.petMountEffect)
				{
					EffectAssetManager.CreateEffect("UI_jinenganniu_lan", this.petMountSprite.transform, delegate(GameObject o)
					{
						this.petMountEffect = o;
					});
					this.petMountSprite.fillAmount = 0f;
				}
			}
			else
			{
				this.petMountSprite.fillAmount = 1f - (float)parma;
				if (this.petMountEffect)
				{
					UnityEngine.Object.Destroy(this.petMountEffect);
				}
			}
		}
	}

	public override void OnClickEventEntry(GameObject clickedObj)
	{
		base.OnClickEventEntry(clickedObj);
		// The slide and jump buttons fall through with no action here. Only pause and the two pet
		// buttons react.
		if (clickedObj.name == "PauseButton")
		{
			// The guide mode blocks the pause menu.
			if (GameFlow.Instance.CurrentState != StateType.GuideMode)
			{
				UIManager.Instance.ShowUI("UI_PauseMenu", null, UIManager.UIRootType.Normal);
			}
		}
		else if (!(clickedObj.name == "SlideButton"))
		{
			if (!(clickedObj.name == "JumpButton"))
			{
				if (clickedObj.name == "PetSkillButton")
				{
					// Both pet buttons send the same global event and are told apart by the
					// PetType argument.
					GlobalEvent.Instance.Notify("Pet_Skill_Used", GameCommon.PetType.Skill);
				}
				else if (clickedObj.name == "PetMountButton")
				{
					GlobalEvent.Instance.Notify("Pet_Skill_Used", GameCommon.PetType.Mount);
				}
			}
		}
	}

	protected override void OnShow()
	{
		base.OnShow();
		// The anchors are switched on here and off in OnHide. Both pet button groups stay hidden
		// until their first cooldown event.
		UI_Main._logoPos = this.pointsLogo.transform;
		GameObject[] anchors = this.Anchors;
		for (int i = 0; i < anchors.Length; i++)
		{
			GameObject anchor = anchors[i];
			anchor.SetActive(true);
		}
		UIManager.Instance.CloseUI("UI_TaskAndAchieve", false);
		this.petSkillSprite.transform.parent.gameObject.SetActive(false);
		this.petMountSprite.transform.parent.gameObject.SetActive(false);
	}

	protected override void OnHide()
	{
		GameObject[] anchors = this.Anchors;
		for (int i = 0; i < anchors.Length; i++)
		{
			GameObject anchor = anchors[i];
			anchor.SetActive(false);
		}
	}

	/// <summary>
	/// The points logo pops to double size and then shrinks back to normal scale, about 0.3 seconds
	/// in all.
	/// </summary>
	private IEnumerator PointsEffect()
	{
		yield return new WaitForSeconds(0.1f);
		TweenScale.Begin(this.pointsLogo, 0.3f, Vector3.one * 2f);
		yield return new WaitForSeconds(0.15f);
		TweenScale.Begin(this.pointsLogo, 0.05f, Vector3.one);
		yield break;
	}

	/// <summary>
	/// The sequence runs for about 2.75 seconds. The logo punches to 1.2, snaps back, holds for 1.5
	/// seconds, then grows and fades out over 1 second. At the end the logo is reset to half scale
	/// and full alpha and hidden, ready for the next play.
	/// </summary>
	private IEnumerator LogoEffect()
	{
		ParticleSystem p = this.GameStartLogoParticle.GetComponent<ParticleSystem>();
		p.gameObject.SetActive(true);
		p.Play();
		TweenScale.Begin(this.GameStartLogo, 0.25f, Vector3.one * 1.2f);
		yield return new WaitForSeconds(0.25f);
		TweenScale.Begin(this.GameStartLogo, 0.01f, Vector3.one * 1f);
		yield return new WaitForSeconds(1.5f);
		TweenScale.Begin(this.GameStartLogo, 1f, Vector3.one * 2f);
		TweenAlpha.Begin(this.GameStartLogo, 1f, 0f);
		yield return new WaitForSeconds(1f);
		TweenScale.Begin(this.GameStartLogo, 0f, Vector3.one * 0.5f);
		TweenAlpha.Begin(this.GameStartLogo, 0f, 1f);
		NGUITools.SetActive(this.GameStartLogo, false);
		p.Stop(true);
		p.gameObject.SetActive(false);
		yield break;
	}

	public void SetPauseBtnAvailable(bool isAvailable)
	{
		// Enabling or disabling the collider decides whether the pause button receives clicks,
		// without hiding it.
		if (this.PauseBtn != null)
		{
			BoxCollider component = this.PauseBtn.GetComponent<BoxCollider>();
			component.enabled = isAvailable;
		}
	}

	private void PlayEffect(string logoName)
	{
		NGUITools.SetActive(this.GameStartLogo, true);
		// For this one logo name, the top-left anchor group is hidden as well.
		if (logoName == "boss来袭")
		{
			Helper.FindChildByName(base.transform, "TopLeftAnchor").gameObject.SetActive(false);
		}
		this.GameStartLogo.GetComponent<UISprite>().spriteName = logoName;
		this.GameStartLogo.GetComponent<UISprite>().MakePixelPerfect();
		// Any running logo sequence is stopped first, so a new logo restarts the animation instead
		// of two running at once. The string overloads are needed for StopCoroutine to find it.
		base.StopCoroutine("LogoEffect");
		base.StartCoroutine("LogoEffect");
	}

	private IEnumerator OnBoss(string spriteName)
	{
		// "start" animates the player face. Any other value is used as the boss face sprite name.
		// Both faces pop, settle, and shrink to zero about 0.6 seconds later.
		if (spriteName == "start")
		{
			TweenScale.Begin(this.PlayerFace.gameObject, 0.05f, Vector3.one * 1.5f);
			yield return new WaitForSeconds(0.1f);
			TweenScale.Begin(this.PlayerFace.gameObject, 0.1f, Vector3.one * 1.2f);
			yield return new WaitForSeconds(0.5f);
			TweenScale.Begin(this.PlayerFace.gameObject, 0.2f, Vector3.zero);
		}
		else
		{
			this.BossFace.spriteName = spriteName;
			this.BossFace.MakePixelPerfect();
			TweenScale.Begin(this.BossFace.gameObject, 0.05f, Vector3.one * 1.2f);
			yield return new WaitForSeconds(0.1f);
			TweenScale.Begin(this.BossFace.gameObject, 0.1f, Vector3.one * 1f);
			yield return new WaitForSeconds(0.5f);
			TweenScale.Begin(this.BossFace.gameObject, 0.2f, Vector3.zero);
		}
		yield break;
	}
}
