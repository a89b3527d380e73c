/*
 * Plays a list of ConversationContent entries, received through _parameterExtend, one at a time in
 * a single coroutine started from OnShow. Each entry either pops up the speech dialog or attaches
 * the EffectLog sprite to a world transform, and Update keeps that sprite turned toward the
 * entry's camera. When the list ends, both widgets are destroyed, a follow-up cutscene may play,
 * and the UI closes itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_Guide_Conversation : UIBase

{
	public UI_Guide_Dialog Dialog;
	public UILabel DialogContent;
	public UISprite DialogBG;
	public UISprite EffectLog;
	List<ConversationContent> Conversations;
	Transform targetCamera;

	protected override void Init ()
	{
		base.Init ();
	}

	protected override void OnShow ()
	{
		base.OnShow ();
		Conversations = _parameterExtend as List<ConversationContent>;
		StartCoroutine ("OnConversation");
	}

	protected override void OnHide ()
	{
		base.OnHide ();
	}

	IEnumerator OnConversation ()
	{
		int curId = 0;
		int totalId = Conversations.Count;
		while (curId < totalId) {
			ConversationContent cc = Conversations [curId];
			if (cc.isFace) {
				targetCamera = cc.TargetCamera;
				// The target gets a UIPanel of its own, if it has none, before EffectLog is moved
				// under it.
				if (!cc.TargetTrans.gameObject.GetComponent<UIPanel> ()) {
					cc.TargetTrans.gameObject.AddComponent<UIPanel> ();
				}				
				EffectLog.transform.parent = cc.TargetTrans;
				EffectLog.transform.localPosition = Vector3.zero;
				EffectLog.spriteName = cc.SpriteName;
				EffectLog.MakePixelPerfect ();
				float scal = 0.002777f;
				EffectLog.transform.localScale = Vector3.one * scal;
				// The "duang" sprite pulses to 4x, 3x, 4x and 3x base scale over 0.6 s, then snaps
				// back to base scale and stays visible. Any other sprite holds for 0.5 s and
				// shrinks to zero.
				if (cc.SpriteName == "duang") {
					TweenScale.Begin (EffectLog.gameObject, 0.3f, Vector3.one * scal * 4);
					yield return new WaitForSeconds (0.3f);
					
					TweenScale.Begin (EffectLog.gameObject, 0.1f, Vector3.one * scal * 3);
					yield return new WaitForSeconds (0.1f);
					
					TweenScale.Begin (EffectLog.gameObject, 0.1f, Vector3.one * scal * 4);
					yield return new WaitForSeconds (0.1f);
					
					TweenScale.Begin (EffectLog.gameObject, 0.1f, Vector3.one * scal * 3);
					yield return new WaitForSeconds (0.1f);
					
					TweenScale.Begin (EffectLog.gameObject, 0, Vector3.one * scal);
				} else {
					TweenScale.Begin (EffectLog.gameObject, 0.1f, Vector3.one * scal);
					yield return new WaitForSeconds (0.5f);

					TweenScale.Begin (EffectLog.gameObject, 0.1f, Vector3.zero );
					yield return new WaitForSeconds (0.1f);

					TweenScale.Begin (EffectLog.gameObject, 0, Vector3.zero);
				}
			} else {
				Dialog.Name.text = cc.Name;
				Dialog.Content.text = "                 ：" + cc.Conversation;
				TweenScale.Begin (Dialog.gameObject, 0.07f, Vector3.one * 1.1f);
				yield return new WaitForSeconds (0.07f);

				TweenScale.Begin (Dialog.gameObject, 0.06f, Vector3.one * 0.95f);
				yield return new WaitForSeconds (0.06f);

				TweenScale.Begin (Dialog.gameObject, 0.04f, Vector3.one * 1f);
				yield return new WaitForSeconds (0.04f);
			}
			// DurtionTime 0 means wait for a left click. Face entries with any other DurtionTime
			// don't wait at all after their animation.
			if (cc.DurtionTime == 0) {
				while (true) {
					yield return null;
					if (Input.GetMouseButtonDown(0)) {
						break;
					}
				}
			}
			if (!cc.isFace) {
				// A fixed 0.527 s is taken off the entry's time. With DurtionTime 0 the wait is
				// negative, so the fade begins right after the click.
				yield return new WaitForSeconds (cc.DurtionTime - 0.527f);

				TweenAlpha.Begin (Dialog.gameObject, 0.5f, 0);
				TweenAlpha.Begin (DialogContent.gameObject, 0.5f, 0);
				yield return new WaitForSeconds (0.5f);


				// Leaves the dialog at zero scale but full alpha, so the next entry's pop tween
				// starts from nothing and ends opaque.
				TweenScale.Begin (Dialog.gameObject, 0.01f, Vector3.zero);
				TweenAlpha.Begin (Dialog.gameObject, 0.01f, 1);
				TweenAlpha.Begin (DialogContent.gameObject, 0.01f, 1);
				yield return new WaitForSeconds (0.01f);
			}
			curId++;
		}

		Destroy (Dialog.gameObject);
		Destroy (EffectLog.gameObject);
		Cutscene nextCutscene = null;
		// ForEach overwrites on every match, so the last entry with a cutscene wins. For cutscenes
		// [A, null, B], B is played.
		Conversations.ForEach(delegate(ConversationContent e) {
			if(e.NextCutscene != null)nextCutscene = e.NextCutscene;
		});
		if (nextCutscene != null) {
			G_GuideMode.currentCut = nextCutscene;
			nextCutscene.Play();
		}
		UIManager.Instance.CloseUI ("UI_Guide_Conversation");


	}

	private void Update ()
	{
		if(targetCamera){
			EffectLog.transform.rotation = targetCamera.rotation;
			EffectLog.transform.localPosition = Vector3.zero;
		}
	}
}
