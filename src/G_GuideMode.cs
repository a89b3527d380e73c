/*
 * Drives the game's tutorial and story-cutscene state: the first visit to each menu feature, the
 * in-run jump, slide and glide lessons, and the dialogue cutscenes before and after levels. Enter
 * picks the work from enterMode and the saved GuideProgress and StoryProgress, then starts one
 * coroutine on the GameFlow owner. The guide coroutines freeze or slow Time.timeScale, show
 * numbered UI_Guide_Finger hints and poll player state or UI visibility until the expected action
 * happens. When they finish, they write the next progress values and hand control to G_LevelMode,
 * G_RunEndState or RunReady. The story coroutines and OnSkipCutscene share cutsceneObj,
 * cutsceneObj_UI, allCuts and enterMode, so a skip tears down whatever a running coroutine is
 * still waiting on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Aperture;
using GameCommon;
using UnityEngine;

public class G_GuideMode : G_BaseMode
{
	public const long MODEID = StateType.GuideMode;
	public enum EnterMode
	{
		OnGuide,
		BeforeLevel,
		AfterLevel,
		OnLevel,
		OnUI,
		OnStroy,
		None
	}

	/// <summary>
	/// Starts true so that OnStory's wait passes at once when the player declines the movement
	/// guide; OnGuide sets it false while the lesson runs and true again at its end.
	/// </summary>
	private bool isGuideFinished = true;

	private int id;

	private int clothes;

	/// <summary>
	/// Cutscene components of the instantiated cutscene prefab, taken from its CutSceneList in
	/// Enter and read by OnStory and OnConversation.
	/// </summary>
	private List<Cutscene> allCuts = new List<Cutscene>();

	/// <summary>
	/// OnStory polls this until it equals the last entry of allCuts, so whatever plays the cutscene
	/// chain has to advance it for the story to end.
	/// </summary>
	public static Cutscene currentCut;

	/// <summary>
	/// Instance of the level cutscene prefab; OnConversation stops looping once it has been
	/// destroyed, which is how a skip interrupts it.
	/// </summary>
	private GameObject cutsceneObj;

	/// <summary>
	/// Instance of a named conversation prefab opened from menu guides; if it exists,
	/// OnSkipCutscene only destroys it and returns before the level-flow handling.
	/// </summary>
	private GameObject cutsceneObj_UI;

	/// <summary>
	/// While true, Run eases Time.timeScale toward 0.4 each frame to slow the run before a finger
	/// hint appears.
	/// </summary>
	private bool changing;

	/// <summary>
	/// Rate per second for that easing; the final jump hints raise it to 2 and set it back to 1
	/// afterwards.
	/// </summary>
	private float deltaSpeed = 1f;

	/// <summary>
	/// Set by LoadCutsceneAsset when the cutscene without a mode suffix exists; Enter reads it to
	/// choose OnStory over OnConversation and clears it.
	/// </summary>
	private bool enterModeMovie;

	/// <summary>
	/// Set by OnTimer 0.1 scaled seconds after a hint appears, so each "wait for press" loop also
	/// ends without input.
	/// </summary>
	private bool timeOut;

	/// <summary>
	/// Set when the player declines the guide in the OnGuide tip frame; the whole lesson block is
	/// then bypassed.
	/// </summary>
	private bool skiped;

	private GameObject effectYanhua1;

	private GameObject effectYanhua2;

	private GameObject effectYanhua_Caidai;

	public static bool IsOpenGuideMode
	{
		get
		{
			// True only for the progress pairs (guide 2, story 1), (3, 2), (4, 4 after the run has
			// reached its end), (5, 5) and (8, 9); the guide values are the same ones Enter
			// dispatches on in OnGuide mode.
			if (SaveDataManager.GuideProgress == 2 && SaveDataManager.StoryProgress == 1 || (SaveDataManager.GuideProgress == 3 && SaveDataManager.StoryProgress == 2) || (SaveDataManager.GuideProgress == 4 && SaveDataManager.StoryProgress == 4 && SaveDataManager.HasRunToEnd) || (SaveDataManager.GuideProgress == 5 && SaveDataManager.StoryProgress == 5) || (SaveDataManager.GuideProgress == 8 && SaveDataManager.StoryProgress == 9))
			{
				return true;
			}
			return false;
		}
	}

	public G_GuideMode(long id)
		: base(id)
	{
	}

	public override void Reset()
	{
		base.Reset();
		// Runs in guide mode start at z = 15 with no overrun distance, and the action counter of
		// UI_ActionPro is cleared.
		startPos = new Vector3(0f, 0f, 15f);
		overrunDistance = 0f;
		UI_ActionPro.ClearUserCount();
	}

	private EnterMode enterMode = EnterMode.None;

	/// <summary>
	/// With clear set, the mode argument is discarded: enterMode becomes None and StoryProgress
	/// goes up by one, e.g. 4 becomes 5. This is how each finished cutscene or guide advances the
	/// story.
	/// </summary>
	public void SetParam(EnterMode mode, bool clear = false)
	{
		enterMode = mode;
		if (clear)
		{
			enterMode = EnterMode.None;
			SaveDataManager.StoryProgress++;
		}
	}

	/// <summary>
	/// Looks first for the story's shared cutscene and only then for one specific to the mode.
	/// Progress below 10 is zero-padded: story 3 gives "Cutscenes/Cutscene_03"; if that is missing,
	/// BeforeLevel (enum value 1) gives "Cutscenes/Cutscene_03_1". Story 12 with AfterLevel gives
	/// "Cutscene_12", then "Cutscene_12_2". Finding the shared asset also sets enterModeMovie as a
	/// side effect.
	/// </summary>
	private GameObject LoadCutsceneAsset(EnterMode appointMode = EnterMode.None)
	{
		int storyProgress = SaveDataManager.StoryProgress;
		GameObject cutsceneAsset = null;
		cutsceneAsset = ((storyProgress >= 10) ? AssetLoader.Instance.LoadAsset<GameObject>(string.Format("Cutscenes/Cutscene_{0}", storyProgress)) : AssetLoader.Instance.LoadAsset<GameObject>(string.Format("Cutscenes/Cutscene_0{0}", storyProgress)));
		if (cutsceneAsset == null)
		{
			cutsceneAsset = ((storyProgress >= 10) ? AssetLoader.Instance.LoadAsset<GameObject>(string.Format("Cutscenes/Cutscene_{0}_{1}", storyProgress, (int)appointMode)) : AssetLoader.Instance.LoadAsset<GameObject>(string.Format("Cutscenes/Cutscene_0{0}_{1}", storyProgress, (int)appointMode)));
		}
		else
		{
			enterModeMovie = true;
		}
		return cutsceneAsset;
	}

	private GameObject LoadCutsceneAsset(string name)
	{
		return AssetLoader.Instance.LoadAsset<GameObject>(string.Format("Cutscenes/Cutscene_{0}", name));
	}

	public bool HasCutsceneAsset
	{
		get
		{
			// Loads the asset just to test for it, so reading this property can also set
			// enterModeMovie.
			return LoadCutsceneAsset(enterMode) ? true : false;
		}
	}

	/// <summary>
	/// Ends a cutscene both when the player skips and when OnConversation runs out of cuts. isStory
	/// selects the teardown that matches OnStory; otherwise the branch follows enterMode.
	/// </summary>
	public void OnSkipCutscene(GameFlow owner, bool isStory = false)
	{
		if (!isStory)
		{
			if (UIManager.Instance.GetUI("UI_LevelConversation"))
			{
				(UIManager.Instance.GetUI("UI_LevelConversation") as UI_LevelConversation).UnloadAsset();
				UIManager.Instance.CloseUI("UI_LevelConversation", true);
			}
			// A menu conversation only needs its prefab removed; the early return also leaves the
			// background volume and scene visibility as they are.
			if (cutsceneObj_UI)
			{
				UnityEngine.Object.Destroy(cutsceneObj_UI);
				return;
			}
			UIManager.Instance.ShowUI("UI_SplashScreen", false, UIManager.UIRootType.Normal);
			UnityEngine.Object.Destroy(cutsceneObj);
			// Switches to AfterLevel only to probe for an after-level cutscene. If one exists, the
			// mode is reset without advancing the story; if not, the story advances now, since no
			// later cutscene will.
			if (enterMode == EnterMode.BeforeLevel)
			{
				SetParam(EnterMode.AfterLevel);
				if (HasCutsceneAsset)
				{
					SetParam(EnterMode.None);
				}
				else
				{
					SetParam(EnterMode.None, true);
				}
				EasyTouch.SetEnabled(true);
				RuntimeGlobalValue.FollowCamera.enableFollow = true;
				pb.PawnContorl.enablePawnMove = true;
				pb.AnimStats._animation.gameObject.SetActive(true);
				pb.DisableFollowPets(false);
				// Story step 9 goes into guide 8 through the run-end state instead of resuming the
				// level; this return also skips the volume restore below.
				if (SaveDataManager.StoryProgress == 9)
				{
					SaveDataManager.GuideProgress = 8;
					owner.SetState(G_RunEndState.MODEID);
					return;
				}
				else
				{
					(owner.GetState(G_LevelMode.MODEID) as G_LevelMode).Resume(owner, true, ScenceInteractObjectManager.Instance.spawnPoint);
				}
			}
			else if (enterMode == EnterMode.AfterLevel)
			{
				// Finishing an after-level conversation advances the story and ends the level with
				// OnGuide as its follow-up mode.
				SetParam(EnterMode.None, true);
				(owner.GetState(G_LevelMode.MODEID) as G_LevelMode).EndLevelGame(true, EnterMode.OnGuide);
			}
		}
		else
		{
			// Same teardown as the tail of OnStory, for a story that was skipped part way through.
			UIManager.Instance.CloseUI("UI_Guide_Conversation", true);
			UIManager.Instance.CloseUI("UI_LevelConversation", true);
			RuntimeGlobalValue.FollowCameraObj.SetActive(true);
			pb.AnimStats._animation.gameObject.SetActive(true);
			pb.PawnContorl.enablePawnMove = true;
			UnityEngine.Object.Destroy(cutsceneObj);
			// Guide 1 (the movement lesson) and guide 11 (the glide lesson) run inside the level
			// after the story; any other progress just resumes the level at the spawn point.
			if (SaveDataManager.GuideProgress == 1)
			{
				owner.StartCoroutine(OnGuide(owner));
			}
			else if (SaveDataManager.GuideProgress == 11)
			{
				owner.StartCoroutine(OnGuide11(owner));
			}
			else
			{
				UIManager.Instance.ShowUI("UI_SplashScreen", false, UIManager.UIRootType.Normal);
				pb.DisableFollowPets(false);
				SetParam(EnterMode.None, true);
				(owner.GetState(G_LevelMode.MODEID) as G_LevelMode).Resume(owner, true, ScenceInteractObjectManager.Instance.spawnPoint);
				EasyTouch.SetEnabled(true);
			}
		}
		// Undoes the muting and hidden scene objects set up by OnStory and OnConversation.
		AudioController.Instance.SetBGAudiaoVolume(1f);
		ScenceInteractObjectManager.Instance.SetVisible(true);
	}

	public override void Enter(GameFlow owner)
	{
		base.Enter(owner);
		if (owner.LocalPlayerObj)
		{
			pb = owner.LocalPlayerObj.GetComponent<PlayerBehaviour>();
		}
		// OnGuide entry serves the menu tutorials, one coroutine per guide progress value 2, 3, 4,
		// 5 and 8; any other value starts nothing.
		if (enterMode == EnterMode.OnGuide)
		{
			if (SaveDataManager.GuideProgress == 2)
			{
				owner.StartCoroutine(OnGuide02(owner));
			}
			else if (SaveDataManager.GuideProgress == 3)
			{
				owner.StartCoroutine(OnGuide03(owner));
			}
			else if (SaveDataManager.GuideProgress == 4)
			{
				owner.StartCoroutine(OnGuide04(owner));
			}
			else if (SaveDataManager.GuideProgress == 5)
			{
				owner.StartCoroutine(OnGuide05(owner));
			}
			else if (SaveDataManager.GuideProgress == 8)
			{
				owner.StartCoroutine(OnGuide08(owner));
			}
		}
		else
		{
			// Story 99 is treated as done, so no cutscene is loaded.
			if (SaveDataManager.StoryProgress == 99)
			{
				return;
			}
			// With no cutscene for this story step and mode, play continues in the level at the
			// spawn point.
			GameObject cutsceneAsset = LoadCutsceneAsset(enterMode);
			if (cutsceneAsset == null)
			{
				(owner.GetState(G_LevelMode.MODEID) as G_LevelMode).Resume(owner, true, ScenceInteractObjectManager.Instance.spawnPoint);
				return;
			}
			cutsceneObj = UnityEngine.Object.Instantiate(cutsceneAsset) as GameObject;
			allCuts = cutsceneObj.GetComponent<CutSceneList>().CutScenes;
			// Only a before-level entry whose shared cutscene exists plays as a full story; all
			// other cases step through as a tap-to-advance conversation.
			if (enterMode == EnterMode.BeforeLevel && enterModeMovie)
			{
				enterModeMovie = false;
				owner.StartCoroutine(OnStory(owner));
			}
			else
			{
				owner.StartCoroutine(OnConversation(owner));
			}
		}
	}

	public override void Run(GameFlow owner)
	{
		base.Run(owner);
		if (changing)
		{
			// Time.deltaTime is itself scaled, so the steps shrink as the scale falls. From 1.0 at
			// deltaSpeed 1 the first 60 fps frame moves about 0.017; the scale settles at 0.4 and
			// never goes below it here.
			Time.timeScale = Mathf.MoveTowards(Time.timeScale, 0.4f, Time.deltaTime * deltaSpeed);
		}
	}

	/// <summary>
	/// Plays the whole cutscene chain with the player hidden, frozen and out of input, then either
	/// starts the in-level guide or resumes the level and advances the story.
	/// </summary>
	private IEnumerator OnStory(GameFlow owner)
	{
		AudioController.Instance.SetBGAudiaoVolume(0f);
		ScenceInteractObjectManager.Instance.SetVisible(false);
		currentCut = allCuts[0];
		RuntimeGlobalValue.FollowCameraObj.SetActive(false);
		EasyTouch.SetEnabled(false);
		// Lifts the player by 0.2 units while the cutscene plays; OnConversation does the same.
		pb.transform.position += Vector3.up * 0.2f;
		pb.PawnContorl.enablePawnMove = false;
		pb.AnimStats._animation.gameObject.SetActive(false);
		pb.DisableFollowPets(true);
		UIManager.Instance.ShowUI("UI_LevelConversation", true, UIManager.UIRootType.Top);
		SaveDataManager.FingerGuide_JumpStatus = 0;
		SaveDataManager.FingerGuide_SlideStatus = 1;
		currentCut.Play();
		// Two waits: first until the last cut has become current, then until it stops playing.
		// Waiting only on playing would end after the first cut.
		while (currentCut != allCuts[allCuts.Count - 1])
		{
			yield return null;
		}
		while (currentCut.playing)
		{
			yield return null;
		}
		UIManager.Instance.CloseUI("UI_LevelConversation", true);
		yield return new WaitForSeconds(0.5f);
		RuntimeGlobalValue.FollowCameraObj.SetActive(true);
		pb.AnimStats._animation.gameObject.SetActive(true);
		pb.PawnContorl.enablePawnMove = true;
		UnityEngine.Object.Destroy(cutsceneObj);
		yield return new WaitForSeconds(0.5f);
		UIManager.Instance.CloseUI("UI_Guide_Conversation", true);
		if (SaveDataManager.GuideProgress == 1)
		{
			owner.StartCoroutine(OnGuide(owner));
			// OnGuide runs separately and ends by switching to the run-end state; this loop only
			// keeps the volume and visibility restore below from running before the lesson ends.
			while (!isGuideFinished)
			{
				yield return null;
			}
		}
		else if (SaveDataManager.GuideProgress == 11)
		{
			Debuger.LogError("enter cat guide");
			yield return owner.StartCoroutine(OnGuide11(owner));
		}
		else
		{
			UIManager.Instance.ShowUI("UI_SplashScreen", false, UIManager.UIRootType.Normal);
			UIManager.Instance.CloseUI("UI_LevelConversation", true);
			pb.DisableFollowPets(false);
			SetParam(EnterMode.None, true);
			(owner.GetState(G_LevelMode.MODEID) as G_LevelMode).Resume(owner, true, ScenceInteractObjectManager.Instance.spawnPoint);
			EasyTouch.SetEnabled(true);
		}
		AudioController.Instance.SetBGAudiaoVolume(1f);
		ScenceInteractObjectManager.Instance.SetVisible(true);
	}

	/// <summary>
	/// Shows a level conversation. Each cut is found by the name "Cutscene" plus its index, played,
	/// and left on screen until UI_LevelConversation shows and the player clicks. The cuts must be
	/// named Cutscene0 to Cutscene(Count-1); a missing name gives null from Find and Play then
	/// throws.
	/// </summary>
	private IEnumerator OnConversation(GameFlow owner)
	{
		AudioController.Instance.SetBGAudiaoVolume(0f);
		EasyTouch.SetEnabled(false);
		UIManager.Instance.CloseUI("UI_Main", false);
		RuntimeGlobalValue.FollowCamera.enableFollow = false;
		// Fixed camera pose beside the player for the dialogue: 8.56 units to the side, facing -90
		// degrees on y, with a narrow 20-degree field of view.
		RuntimeGlobalValue.FollowCameraObj.transform.localPosition = pb.transform.localPosition + new Vector3(8.55660057f, 0.2f, 2f);
		RuntimeGlobalValue.FollowCameraObj.transform.localEulerAngles = new Vector3(-6.83f, -90f, 0f);
		RuntimeGlobalValue.FollowCamera.camera.fieldOfView = 20f;
		pb.transform.position += Vector3.up * 0.2f;
		pb.PawnContorl.enablePawnMove = false;
		pb.AnimStats._animation.gameObject.SetActive(false);
		pb.DisableFollowPets(true);
		// Stops every cut first so only the one played by the loop is running.
		foreach (Cutscene cutscene in allCuts)
		{
			cutscene.Stop();
		}
		for (int i = 0; i < allCuts.Count; i++)
		{
			// A skip destroys cutsceneObj, which ends the loop before the next cut is looked up.
			if (!cutsceneObj)
			{
				break;
			}
			Cutscene playingCut = allCuts.Find((Cutscene a) => a.cutsceneName == "Cutscene" + i);
			playingCut.Play();
			while (!UIManager.Instance.IsShowing("UI_LevelConversation"))
			{
				yield return null;
			}
			while (!Input.GetMouseButtonDown(0))
			{
				yield return null;
			}
			// The short delay keeps the same click from carrying into the next cut before the
			// conversation UI is closed.
			yield return new WaitForSeconds(0.2f);
			UIManager.Instance.CloseUI("UI_LevelConversation");
		}
		// Running out of cuts goes through the same exit as a skip.
		OnSkipCutscene(owner);
	}

	/// <summary>
	/// Menu version of the conversation. It instantiates the given prefab into cutsceneObj_UI, so
	/// the closing OnSkipCutscene call only destroys that prefab; the caller resumes after it with
	/// yield return.
	/// </summary>
	private IEnumerator OnConversation(GameObject cut, GameFlow owner)
	{
		cutsceneObj_UI = (UnityEngine.Object.Instantiate(cut) as GameObject);
		List<Cutscene> cuts = cutsceneObj_UI.GetComponent<CutSceneList>().CutScenes;
		foreach (Cutscene cutscene in cuts)
		{
			cutscene.Stop();
		}
		for (int i = 0; i < cuts.Count; i++)
		{
			if (!cutsceneObj_UI)
			{
				break;
			}
			Cutscene playingCut = cuts.Find((Cutscene a) => a.cutsceneName == "Cutscene" + i);
			playingCut.Play();
			while (!UIManager.Instance.IsShowing("UI_LevelConversation"))
			{
				yield return null;
			}
			while (!Input.GetMouseButtonDown(0))
			{
				yield return null;
			}
			yield return new WaitForSeconds(0.2f);
			UIManager.Instance.CloseUI("UI_LevelConversation");
		}
		OnSkipCutscene(owner);
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so while Run is slowing the game toward 0.4 this lasts
	/// longer than 0.1 real seconds.
	/// </summary>
	private IEnumerator OnTimer()
	{
		yield return new WaitForSeconds(0.1f);
		timeOut = true;
	}

	/// <summary>
	/// The movement lesson for guide progress 1. After a yes/no tip, it walks through finger hints
	/// 1 to 11, teaching jump, slide and repeated jumps. For each one it slows time, waits for a
	/// press or the timer, freezes time at 0 and waits for the matching player state before setting
	/// the scale back to 1. It finishes with the logo scene and always ends in G_RunEndState.
	/// </summary>
	private IEnumerator OnGuide(GameFlow owner)
	{
		ScenceInteractObjectManager.Instance.SetVisible(true);
		if (UIManager.Instance.GetUI("UI_LevelConversation"))
		{
			(UIManager.Instance.GetUI("UI_LevelConversation") as UI_LevelConversation).UnloadAsset();
			UIManager.Instance.CloseUI("UI_LevelConversation", true);
		}
		// A false answer marks the guide skipped and sets both finger-guide flags to 1; either
		// answer restores timeScale to 1 and closes the tip.
		UI_TipFrame.ShowTip("新手教学", "是否体验操作引导", 2, delegate(bool b)
		{
			if (!b)
			{
				skiped = true;
				Time.timeScale = 1f;
				SaveDataManager.FingerGuide_JumpStatus = 1;
				SaveDataManager.FingerGuide_SlideStatus = 1;
				UIManager.Instance.CloseUI("UI_TipFrame", true);
			}
			else
			{
				isGuideFinished = false;
				Time.timeScale = 1f;
				UIManager.Instance.CloseUI("UI_TipFrame", true);
			}
		});
		// Freezes the run behind the tip; the loop below still advances because yield return null
		// does not depend on timeScale.
		Time.timeScale = 0f;
		while (UIManager.Instance.IsShowing("UI_TipFrame"))
		{
			yield return null;
		}
		if (!skiped)
		{
			isGuideFinished = false;
			pb.SetState((long)PlayerState.eRun);
			EasyTouch.SetEnabled(false);
			// Scaled delays: the player runs for 2.1 seconds, then Run spends 0.5 seconds slowing
			// time before hint 1 appears.
			yield return new WaitForSeconds(2.1f);
			changing = true;
			yield return new WaitForSeconds(0.5f);
			UIManager.Instance.ShowUI("UI_Guide_Finger", 1, UIManager.UIRootType.Top);
			EasyTouch.SetEnabled(true);
			owner.StartCoroutine(OnTimer());
			// Ends on a held mouse button or on the OnTimer flag, and resets the flag so the next
			// hint's wait starts clean.
			while (true)
			{
				yield return null;
				if (Input.GetMouseButton(0) || timeOut)
				{
					timeOut = false;
					break;
				}
			}
			changing = false;
			// Time stops until the player's state machine reaches the taught action; input is
			// enabled here, and later hints turn it off again once the state is reached.
			Time.timeScale = 0f;
			while (pb.CurrentState != (long)PlayerState.eJump_1)
			{
				yield return null;
			}
			EasyTouch.SetEnabled(false);
			Time.timeScale = 1f;
			UIManager.Instance.CloseUI("UI_Guide_Finger");
			while (pb.CurrentState != (long)PlayerState.eRun)
			{
				yield return null;
			}
			SaveDataManager.FingerGuide_SlideStatus = 1;
			SaveDataManager.FingerGuide_JumpStatus = 1;
			UIManager.Instance.ShowUI("UI_Guide_Finger", 2, UIManager.UIRootType.Top);
			yield return new WaitForSeconds(1f);
			UIManager.Instance.CloseUI("UI_Guide_Finger");
			yield return new WaitForSeconds(0.9f);
			SaveDataManager.FingerGuide_SlideStatus = 0;
			changing = true;
			yield return new WaitForSeconds(0.5f);
			UIManager.Instance.ShowUI("UI_Guide_Finger", 3, UIManager.UIRootType.Top);
			EasyTouch.SetEnabled(true);
			owner.StartCoroutine(OnTimer());
			while (true)
			{
				yield return null;
				if (Input.GetMouseButton(0) || timeOut)
				{
					timeOut = false;
					break;
				}
			}
			changing = false;
			Time.timeScale = 0f;
			while (pb.CurrentState != (long)PlayerState.eSlide)
			{
				yield return null;
			}
			EasyTouch.SetEnabled(false);
			Time.timeScale = 1f;
			UIManager.Instance.CloseUI("UI_Guide_Finger");
			yield return new WaitForSeconds(0.7f);
			pb.SetState((long)PlayerState.eRun);
			SaveDataManager.FingerGuide_SlideStatus = 1;
			SaveDataManager.FingerGuide_JumpStatus = 1;
			UIManager.Instance.ShowUI("UI_Guide_Finger", 4, UIManager.UIRootType.Top);
			yield return new WaitForSeconds(0.5f);
			UIManager.Instance.CloseUI("UI_Guide_Finger");
			yield return new WaitForSeconds(0.05f);
			SaveDataManager.FingerGuide_JumpStatus = 0;
			changing = true;
			// The later jump hints ease time down twice as fast and wait only 0.15 seconds.
			deltaSpeed = 2f;
			yield return new WaitForSeconds(0.15f);
			UIManager.Instance.ShowUI("UI_Guide_Finger", 5, UIManager.UIRootType.Top);
			EasyTouch.SetEnabled(true);
			owner.StartCoroutine(OnTimer());
			while (true)
			{
				yield return null;
				if (Input.GetMouseButton(0) || timeOut)
				{
					timeOut = false;
					break;
				}
			}
			changing = false;
			deltaSpeed = 1f;
			SaveDataManager.FingerGuide_JumpStatus = 0;
			Time.timeScale = 0f;
			while (pb.CurrentState != (long)PlayerState.eJump_1)
			{
				yield return null;
			}
			UIManager.Instance.CloseUI("UI_Guide_Finger");
			EasyTouch.SetEnabled(false);
			Time.timeScale = 1f;
			yield return new WaitForSeconds(0.25f);
			UIManager.Instance.ShowUI("UI_Guide_Finger", 6, UIManager.UIRootType.Top);
			EasyTouch.SetEnabled(true);
			// A second hint at once while time is frozen asks for the follow-up jump; the run
			// resumes only after eJump_2.
			Time.timeScale = 0f;
			while (pb.CurrentState != (long)PlayerState.eJump_2)
			{
				yield return null;
			}
			UIManager.Instance.CloseUI("UI_Guide_Finger");
			EasyTouch.SetEnabled(false);
			Time.timeScale = 1f;
			while (pb.CurrentState != (long)PlayerState.eRun)
			{
				yield return null;
			}
			SaveDataManager.FingerGuide_SlideStatus = 1;
			SaveDataManager.FingerGuide_JumpStatus = 1;
			UIManager.Instance.ShowUI("UI_Guide_Finger", 7, UIManager.UIRootType.Top);
			yield return new WaitForSeconds(1f);
			UIManager.Instance.CloseUI("UI_Guide_Finger");
			yield return new WaitForSeconds(1.8f);
			SaveDataManager.FingerGuide_JumpStatus = 0;
			changing = true;
			yield return new WaitForSeconds(0.5f);
			UIManager.Instance.ShowUI("UI_Guide_Finger", 8, UIManager.UIRootType.Top);
			EasyTouch.SetEnabled(true);
			owner.StartCoroutine(OnTimer());
			while (true)
			{
				yield return null;
				if (Input.GetMouseButton(0) || timeOut)
				{
					timeOut = false;
					break;
				}
			}
			changing = false;
			EasyTouch.SetEnabled(true);
			Time.timeScale = 0f;
			while (pb.CurrentState != (long)PlayerState.eJump_1)
			{
				yield return null;
			}
			UIManager.Instance.CloseUI("UI_Guide_Finger");
			EasyTouch.SetEnabled(false);
			Time.timeScale = 1f;
			yield return new WaitForSeconds(0.25f);
			UIManager.Instance.ShowUI("UI_Guide_Finger", 9, UIManager.UIRootType.Top);
			EasyTouch.SetEnabled(true);
			Time.timeScale = 0f;
			while (pb.CurrentState != (long)PlayerState.eJump_1)
			{
				yield return null;
			}
			UIManager.Instance.CloseUI("UI_Guide_Finger");
			EasyTouch.SetEnabled(false);
			Time.timeScale = 1f;
			yield return new WaitForSeconds(0.25f);
			UIManager.Instance.ShowUI("UI_Guide_Finger", 10, UIManager.UIRootType.Top);
			EasyTouch.SetEnabled(true);
			Time.timeScale = 0f;
			while (pb.CurrentState != (long)PlayerState.eJump_1)
			{
				yield return null;
			}
			UIManager.Instance.CloseUI("UI_Guide_Finger");
			EasyTouch.SetEnabled(false);
			Time.timeScale = 1f;
			while (pb.CurrentState != (long)PlayerState.eRun)
			{
				yield return null;
			}
			SaveDataManager.FingerGuide_SlideStatus = 1;
			SaveDataManager.FingerGuide_JumpStatus = 1;
			UIManager.Instance.ShowUI("UI_Guide_Finger", 11, UIManager.UIRootType.Top);
			yield return new WaitForSeconds(1f);
			UIManager.Instance.CloseUI("UI_Guide_Finger", true);
			yield return new WaitForSeconds(1.5f);
			UIManager.Instance.CloseUI("UI_Main");
			// The ending scene: the player slows to speed 3, a logo item with looping sound
			// appears 3 units aside and 5 ahead, and fireworks are placed on either side at x = 0.
			pb.PawnContorl.moveSpeed = 3f;
			EasyTouch.SetEnabled(false);
			ScenceInteractItem sii = ScenceInteractObjectManager.Instance.CreatItem(InteractItemType.Logo, pb.transform.position, -1);
			Animation anima = sii.GetComponentInChildren<Animation>();
			anima["mupai"].speed = 0.6f;
			anima.CrossFade("mupai");
			sii.transform.eulerAngles = Vector3.up * 90f;
			sii.transform.position += new Vector3(-3f, 0.7f, 5f);
			sii.transform.localScale = Vector3.one * 38f;
			AudioSource as_Logo = sii.gameObject.AddComponent<AudioSource>();
			as_Logo.clip = (AssetLoader.Instance.LoadAsset("yanhua", "Prefabs/Audios/") as AudioClip);
			as_Logo.loop = true;
			as_Logo.Play();
			// The ribbon effect is attached to the camera and placed in front of it; the effect
			// fields hold the created objects so they can be destroyed later.
			EffectAssetManager.CreateEffect("Logo_caidai", RuntimeGlobalValue.FollowCameraObj.transform, delegate(GameObject o)
			{
				o.transform.eulerAngles = Vector3.up * 90f;
				o.transform.localPosition = new Vector3(0.25f, 0.71f, 3.73f);
				effectYanhua_Caidai = o;
			});
			EffectAssetManager.DestroyEffect(effectYanhua_Caidai, 2f);
			EffectAssetManager.CreateEffect("LOGO_yanhua", sii.transform.position + new Vector3(-sii.transform.position.x, 0f, -3f), delegate(GameObject o)
			{
				effectYanhua1 = o;
			});
			EffectAssetManager.CreateEffect("LOGO_yanhua", sii.transform.position + new Vector3(-sii.transform.position.x, 0f, 3f), delegate(GameObject o)
			{
				effectYanhua2 = o;
			});
			RuntimeGlobalValue.FollowCamera.lookAtTarget = null;
			// Clearing the look-at target lets iTween move the camera freely: 5.5 seconds toward a
			// point 12 units from the logo, retargeted to 7 units after 2 seconds.
			iTween.MoveTo(RuntimeGlobalValue.FollowCameraObj, sii.transform.position + new Vector3(12f, 1.8f, 0f), 5.5f);
			iTween.RotateTo(RuntimeGlobalValue.FollowCameraObj, new Vector3(0f, -90f, 0f), 5.5f);
			yield return new WaitForSeconds(2f);
			iTween.MoveTo(RuntimeGlobalValue.FollowCameraObj, sii.transform.position + new Vector3(7f, 1.8f, 0f), 5.5f);
			yield return new WaitForSeconds(1f);
			pb.PawnContorl.Stop();
			yield return new WaitForSeconds(3f);
			EffectAssetManager.DestroyEffect(effectYanhua1, 0f);
			EffectAssetManager.DestroyEffect(effectYanhua2, 0f);
			isGuideFinished = true;
		}
		AudioController.Instance.SetBGAudiaoVolume(1f);
		EasyTouch.SetEnabled(true);
		// Progress ends at guide 2, and SetParam with clear sets mode None and advances the story
		// before the run-end state opens without its reward.
		SaveDataManager.GuideProgress = 99;
		SaveDataManager.GuideProgress = 2;
		SetParam(EnterMode.OnGuide, true);
		(GameFlow.Instance.GetState(G_RunEndState.MODEID) as G_RunEndState).showReward = false;
		GameFlow.Instance.SetState(G_RunEndState.MODEID);
	}

	/// <summary>
	/// The level-mode tutorial. It highlights the menu start button, then the LevelMode button,
	/// then the single allowed button in UI_LevelReady, each time waiting for the next screen to
	/// open or close. OnGuide03 reuses it at guide 3, where the allowed button is "Get" instead of
	/// "Go". It always ends by writing guide progress 3.
	/// </summary>
	private IEnumerator OnGuide02(GameFlow owner)
	{
		while (!UIManager.Instance.IsShowing("UI_Coin"))
		{
			yield return null;
		}
		// Locks every button except the highlighted one; the final SetAllButtonEnable(true) undoes
		// this.
		SetAllButtonEnable(false, "UI_Menu_StartButton");
		SaveDataManager.FingerGuide_TaskStatus = 1;
		GameObject startButton = Helper.FindChildByName(UIManager.Instance.UIRoot.transform, "StartButton").gameObject;
		// The raised button is put back on the 2D UI layer once the next screen opens, and
		// RecoverDisplayOrder_All at the end restores the rest.
		UIManagerHelper.ChangeDisplayOrder_2D(startButton, 1);
		UIManager.Instance.ShowUI("UI_Guide_Finger", null, UIManager.UIRootType.Top);
		while (!UIManager.Instance.IsShowing("UI_SelectMode"))
		{
			yield return null;
		}
		SaveDataManager.FingerGuide_TaskStatus = 2;
		UIManager.SetLayerRecursively(startButton, GlobalEnumDefine.LayerIdFor2DUI);
		UIManager.Instance.CloseUI("UI_Guide_Finger");
		yield return null;
		SetAllButtonEnable(false, "LevelMode");
		GameObject levelButton = Helper.FindChildByName(UIManager.Instance.UIRoot.transform, "LevelMode").gameObject;
		UIManagerHelper.ChangeDisplayOrder_2D(levelButton, 1);
		UIManager.Instance.ShowUI("UI_Guide_Finger", null, UIManager.UIRootType.Top);
		while (UIManager.Instance.IsShowing("UI_SelectMode"))
		{
			yield return null;
		}
		SaveDataManager.FingerGuide_TaskStatus = 3;
		UIManager.Instance.CloseUI("UI_Guide_Finger");
		UIManager.Instance.CloseUI("UI_Mask_Common", true);
		yield return new WaitForSeconds(0.3f);
		while (!UIManager.Instance.IsShowing("UI_LevelReady"))
		{
			yield return null;
		}
		if (levelButton)
		{
			UIManager.SetLayerRecursively(levelButton, GlobalEnumDefine.LayerIdFor2DUI);
		}
		UIManager.Instance.ShowUI("UI_Guide_Finger", null, UIManager.UIRootType.Top);
		// Here BoxColliders across the scene are also disabled, keeping only the one named Go
		// (guide 2) or Get (guide 3).
		if (SaveDataManager.GuideProgress == 2)
		{
			UIManagerHelper.ChangeDisplayOrder_2D(UIManager.Instance.GetUI("UI_LevelReady").gameObject, 1);
			SetAllButtonEnable(false, "Go");
			UnityEngine.BoxCollider[] colliders = UnityEngine.Object.FindObjectsOfType<UnityEngine.BoxCollider>();
			colliders.ToList().ForEach(delegate(UnityEngine.BoxCollider c)
			{
				if (c.name != "Go")
				{
					c.enabled = false;
				}
			});
		}
		if (SaveDataManager.GuideProgress == 3)
		{
			UIManagerHelper.ChangeDisplayOrder_2D(UIManager.Instance.GetUI("UI_LevelReady").gameObject, 1);
			SetAllButtonEnable(false, "Get");
			UnityEngine.BoxCollider[] colliders = UnityEngine.Object.FindObjectsOfType<UnityEngine.BoxCollider>();
			colliders.ToList().ForEach(delegate(UnityEngine.BoxCollider c)
			{
				if (c.name != "Get")
				{
					c.enabled = false;
				}
			});
		}
		// Guide 2 waits for UI_LevelMode to close, guide 3 for UI_LevelReady; with any other
		// progress there is no wait.
		if (SaveDataManager.GuideProgress == 2)
		{
			while (UIManager.Instance.IsShowing("UI_LevelMode"))
			{
				yield return null;
			}
		}
		else if (SaveDataManager.GuideProgress == 3)
		{
			while (UIManager.Instance.IsShowing("UI_LevelReady"))
			{
				yield return null;
			}
		}
		UIManagerHelper.RecoverDisplayOrder_All();
		UIManager.Instance.CloseUI("UI_Guide_Finger", true);
		UIManager.Instance.CloseUI("UI_Mask_Common");
		SaveDataManager.FingerGuide_TaskStatus = 5;
		SaveDataManager.GuideProgress = 3;
		SetAllButtonEnable(true);
	}

	/// <summary>
	/// The pet tutorial, run as numbered sub-steps 1 to 7 of guide 3. Each block checks the step,
	/// does its part and writes the next step, so the blocks run one after another in a single
	/// pass. The steps are: choose and name a pet, open the shop, buy the food that pet wants,
	/// return, drag the food onto the pet, leave the pets screen, and replay OnGuide02.
	/// </summary>
	private IEnumerator OnGuide03(GameFlow owner)
	{
		int fingerType_food = 1;
		// Setting step 1 on entry means the chain always starts from pet selection, with pet
		// levels 1 to 3 and food ids 1 to 7 reset to 0 below.
		SaveDataManager.SetGuideProgress_Step(3, 1);
		SaveDataManager.FingerGuide_TaskStatus = 5;
		SaveDataManager.SetPetLevel(1, 0);
		SaveDataManager.SetPetLevel(2, 0);
		SaveDataManager.SetPetLevel(3, 0);
		for (int i = 0; i < 7; i++)
		{
			SaveDataManager.SetFoodCount(i + 1, 0);
		}
		if (SaveDataManager.GetGuideProgress_Step(3) == 1)
		{
			yield return new WaitForSeconds(0.1f);
			if (UIManager.Instance.IsShowing("UI_LevelMode"))
			{
				yield return new WaitForSeconds(2f);
				UIManager.Instance.CloseAllUI();
			}
			UIManager.Instance.CloseAllUI();
			UI_Menu_PreShow.Instance.DesCurrentRole();
			int petId = 0;
			UI_InsPetSel.ShowInitialPets(delegate(int id)
			{
				petId = id;
			});
			while (UIManager.Instance.IsShowing("UI_InsPetSel"))
			{
				yield return null;
			}
			yield return owner.StartCoroutine(OnConversation(LoadCutsceneAsset("ChoosePet"), owner));
			string modelName = PetAssetManager.Instance.GetModel(petId);
			UIManager.Instance.ShowUI("UI_Guide_Finger", modelName, UIManager.UIRootType.Top);
			UIManager.Instance.CloseUI("UI_Mask_Common");
			while (UIManager.Instance.IsShowing("UI_Guide_Finger"))
			{
				yield return null;
			}
			// Fixed list of 30 suggested names passed to the naming dialog.
			string[] randomNames = new string[30]
			{
				"Neo", "Shadow", "Roller", "King", "Sandy", "Don", "Martin", "Mikey", "Winston", "Alex",
				"米小涛", "小跟班", "随风如云", "柏拉图图", "路人甲", "泷泽", "萱萱", "绯色琉璃", "牛奶糖", "荷包蛋",
				"肉小瘦", "棉花糖", "向乞丐求面包", "桐少", "南笙几梦", "锅大侠", "战神", "小海绵哟", "倔强的小草", "苍月"
			};
			// A sensitive name only shows a tip; a non-empty allowed name is stored for the chosen
			// pet. The loop below waits for the dialog to close either way.
			UI_Name.ShowName("你的名字", randomNames, delegate(string choosedName)
			{
				if (UI_Name.IsSensitiveTxt(choosedName))
				{
					UI_TipFrame.ShowTip("提示", "不能包含敏感词汇", 1);
				}
				else if (!string.IsNullOrEmpty(choosedName) && choosedName.Length > 0)
				{
					PetAssetManager.Instance.NameSetting(petId, choosedName);
				}
			});
			while (UIManager.Instance.IsShowing("UI_Name"))
			{
				yield return null;
			}
			UIManager.Instance.ShowUI("UI_Pets", null, UIManager.UIRootType.Normal);
			yield return new WaitForSeconds(0.3f);
			SaveDataManager.SetGuideProgress_Step(3, 2);
		}
		if (SaveDataManager.GetGuideProgress_Step(3) == 2)
		{
			SetAllButtonEnable(false, "UI_AddFoodbtn");
			// Uses the first occupied slot of 1 to 3. Coins are set to exactly 25 times the price
			// of the first desired food, e.g. a price of 10 gives 250. That food also picks the
			// hint: Milk 1, Sardine 2, anything else 3. The break stops after that one pet.
			for (int i = 1; i <= 3; i++)
			{
				int petIDInPos = PetAssetManager.Instance.GetPetIDInPos(i);
				if (petIDInPos != 0)
				{
					Dictionary<GameCommon.PetFoodData.FoodType, int> desiredFoods = PetAssetManager.Instance.GetDesiredFoods(petIDInPos);
					SaveDataManager.CoinCount = PetAssetManager.Instance.GetFoodPrice((int)desiredFoods.ToList()[0].Key) * 25;
					if (desiredFoods.ToList()[0].Key == GameCommon.PetFoodData.FoodType.Milk)
					{
						fingerType_food = 1;
					}
					else if (desiredFoods.ToList()[0].Key == GameCommon.PetFoodData.FoodType.Sardine)
					{
						fingerType_food = 2;
					}
					else
					{
						fingerType_food = 3;
					}
					UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
					break;
				}
			}
			GameObject buyButton = Helper.FindChildByName(UIManager.Instance.UIRoot.transform, "UI_AddFoodbtn").gameObject;
			UIManagerHelper.ChangeDisplayOrder_2D(buyButton, 1);
			UIManager.Instance.ShowUI("UI_Guide_Finger", null, UIManager.UIRootType.Top);
			while (!UIManager.Instance.IsShowing("UI_Shop"))
			{
				yield return null;
			}
			UIManager.SetLayerRecursively(buyButton, GlobalEnumDefine.LayerIdFor2DUI);
			UIManager.Instance.CloseUI("UI_Guide_Finger");
			UIManagerHelper.RecoverDisplayOrder_All();
			SaveDataManager.SetGuideProgress_Step(3, 3);
		}
		if (SaveDataManager.GetGuideProgress_Step(3) == 3)
		{
			// Only the background sprite of the matching shop entry stays clickable: its parent is
			// named fingerType_food - 1, e.g. "1" for Sardine. Scroll dragging on it is turned
			// off.
			SetAllButtonEnable(false);
			UIButton[] buttons = UnityEngine.Object.FindObjectsOfType<UIButton>();
			buttons.ToList().ForEach(delegate(UIButton b)
			{
				b.enabled = false;
				b.gameObject.GetComponent<UnityEngine.BoxCollider>().enabled = false;
			});
			buttons.ToList().ForEach(delegate(UIButton b)
			{
				if (b.gameObject.name == "0_Sprite_Bg" && b.gameObject.transform.parent.name == (fingerType_food - 1).ToString())
				{
					b.gameObject.GetComponent<UIDragScrollView>().enabled = false;
					b.enabled = true;
					b.gameObject.GetComponent<UnityEngine.BoxCollider>().enabled = true;
				}
			});
			GameObject foodIcon = Helper.FindChildByName(UIManager.Instance.UIRoot.transform, (fingerType_food - 1).ToString()).gameObject;
			UIManagerHelper.ChangeDisplayOrder_2D(foodIcon, 1);
			UIManager.Instance.ShowUI("UI_Guide_Finger", fingerType_food, UIManager.UIRootType.Top);
			while (!UIManager.Instance.IsShowing("UI_BuySuccess"))
			{
				yield return null;
			}
			UIManagerHelper.RecoverDisplayOrder(foodIcon);
			UIManager.SetLayerRecursively(foodIcon, GlobalEnumDefine.LayerIdFor2DUI);
			GameObject successBox = Helper.FindChildByName(UIManager.Instance.UIRoot.transform, "UI_BuySuccess(Clone)").gameObject;
			UIManagerHelper.ChangeDisplayOrder_2D(successBox, 1);
			UIManager.Instance.CloseUI("UI_Guide_Finger");
			SaveDataManager.SetGuideProgress_Step(3, 4);
		}
		if (SaveDataManager.GetGuideProgress_Step(3) == 4)
		{
			UIButton[] buttons = UnityEngine.Object.FindObjectsOfType<UIButton>();
			buttons.ToList().ForEach(delegate(UIButton b)
			{
				b.enabled = true;
				b.gameObject.GetComponent<UnityEngine.BoxCollider>().enabled = true;
			});
			while (UIManager.Instance.IsShowing("UI_BuySuccess"))
			{
				yield return null;
			}
			buttons = UnityEngine.Object.FindObjectsOfType<UIButton>();
			buttons.ToList().ForEach(delegate(UIButton b)
			{
				// After the purchase only ReturnButton stays active, and the container holding it
				// is highlighted.
				if (b.gameObject.name != "ReturnButton")
				{
					b.enabled = false;
					b.gameObject.GetComponent<UnityEngine.BoxCollider>().enabled = false;
				}
			});
			GameObject returnButton = Helper.FindChildByName(UIManager.Instance.UIRoot.transform, "1_Container_Top").gameObject;
			UIManagerHelper.ChangeDisplayOrder_2D(returnButton, 1);
			UIManager.Instance.ShowUI("UI_Guide_Finger", null, UIManager.UIRootType.Top);
			while (UIManager.Instance.IsShowing(typeof(UI_Shop).Name))
			{
				yield return null;
			}
			UIManager.SetLayerRecursively(returnButton, GlobalEnumDefine.LayerIdFor2DUI);
			UIManagerHelper.RecoverDisplayOrder_All();
			UIManager.Instance.CloseUI("UI_Guide_Finger");
			SaveDataManager.SetGuideProgress_Step(3, 5);
		}
		if (SaveDataManager.GetGuideProgress_Step(3) == 5)
		{
			UIManager.Instance.ShowUI("UI_Guide_Finger", fingerType_food, UIManager.UIRootType.Top);
			GameObject levels = Helper.FindChildByName(UIManager.Instance.UIRoot.transform, "UI_Pets_Levels").gameObject;
			UIManagerHelper.ChangeDisplayOrder_2D(levels, 2);
			string foodName = string.Empty;
			if (fingerType_food == 1)
			{
				foodName = "Milk";
			}
			else if (fingerType_food == 2)
			{
				foodName = "Sardine";
			}
			else
			{
				foodName = "Cooky";
			}
			SetAllButtonEnable(true);
			UIButton[] buttons = UnityEngine.Object.FindObjectsOfType<UIButton>();
			buttons.ToList().ForEach(delegate(UIButton b)
			{
				b.enabled = false;
				b.gameObject.GetComponent<UnityEngine.BoxCollider>().enabled = false;
			});
			UIDragDropItem[] items = UIManager.Instance.UIRoot.GetComponentsInChildren<UIDragDropItem>(true);
			// Only the drag item named after the chosen food is raised, and it stays active along
			// with UI_Pets_type1. Every other drag item loses both its component and its collider.
			items.ToList().ForEach(delegate(UIDragDropItem i)
			{
				if (i.gameObject.name == foodName)
				{
					UIManagerHelper.ChangeDisplayOrder_2D(i.gameObject, 2);
				}
				if (i.gameObject.name != foodName && i.name != "UI_Pets_type1")
				{
					i.enabled = false;
					i.GetComponent<UnityEngine.BoxCollider>().enabled = false;
				}
			});
			// Puts a placeholder object in PeteatFood.savefood and waits until that field no
			// longer refers to a live object, which is how the completed feed is detected.
			UnityEngine.Object.FindObjectOfType<UICamera>().GetComponent<PeteatFood>().savefood = new GameObject("_GuideModeTmpObj");
			while (true)
			{
				if (!UnityEngine.Object.FindObjectOfType<UICamera>().GetComponent<PeteatFood>().savefood)
				{
					break;
				}
				yield return null;
			}
			UIManager.Instance.CloseUI("UI_Guide_Finger");
			SaveDataManager.SetGuideProgress_Step(3, 6);
			SetAllButtonEnable(false);
		}
		if (SaveDataManager.GetGuideProgress_Step(3) == 6)
		{
			yield return new WaitForSeconds(2f);
			UIManagerHelper.RecoverDisplayOrder_All();
			UIManager.Instance.CloseUI("UI_Mask_Common");
			UIButton[] buttons = UnityEngine.Object.FindObjectsOfType<UIButton>();
			buttons.ToList().ForEach(delegate(UIButton b)
			{
				if (b.gameObject.name == "ReturnButton")
				{
					b.enabled = true;
					b.gameObject.GetComponent<UnityEngine.BoxCollider>().enabled = true;
				}
			});
			GameObject returnButton = Helper.FindChildByName(UIManager.Instance.GetUI("UI_Pets").transform, "ReturnButton").gameObject;
			UIManagerHelper.ChangeDisplayOrder_2D(returnButton, 1);
			UIManager.Instance.ShowUI(typeof(UI_Guide_Finger).Name, null, UIManager.UIRootType.Top);
			while (UIManager.Instance.IsShowing(typeof(UI_Pets).Name))
			{
				yield return null;
			}
			UIManagerHelper.RecoverDisplayOrder_All();
			UIManager.Instance.CloseUI(typeof(UI_Guide_Finger).Name);
			SaveDataManager.SetGuideProgress_Step(3, 7);
			yield return new WaitForSeconds(0.2f);
			if (UIManager.Instance.IsShowing(typeof(UI_Menu).Name))
			{
				UIManager.Instance.GetUI(typeof(UI_Menu).Name).GetComponent<UI_Menu>().Playunlock();
			}
			yield return new WaitForSeconds(1f);
		}
		// Replays the level-mode tutorial at guide 3, then moves on to guide 4 step 1.
		if (SaveDataManager.GetGuideProgress_Step(3) == 7)
		{
			yield return owner.StartCoroutine(OnGuide02(owner));
			SaveDataManager.GuideProgress = 4;
			SaveDataManager.SetGuideProgress_Step(4, 1);
		}
		SetAllButtonEnable(true);
	}

	/// <summary>
	/// The endless-mode tutorial as steps 1 to 3 of guide 4: the start button, then the unlock
	/// animation and the UnlockEndless conversation, then the EndlessMode button through
	/// UI_Name4Sex to UI_Ready, then the ready button. It writes guide 5, step 1.
	/// </summary>
	private IEnumerator OnGuide04(GameFlow owner)
	{
		UIManager.Instance.CloseUI("UI_Main");
		SaveDataManager.SetGuideProgress_Step(4, 1);
		if (SaveDataManager.GetGuideProgress_Step(4) == 1)
		{
			while (!UIManager.Instance.IsShowing("UI_Coin"))
			{
				yield return null;
			}
			// If the mode select screen already exists, the LevelMode button raised by OnGuide02
			// is put back on the 2D UI layer first.
			if (UIManager.Instance.GetUI("UI_SelectMode"))
			{
				GameObject levelButton = Helper.FindChildByName(UIManager.Instance.UIRoot.transform, "LevelMode").gameObject;
				UIManager.SetLayerRecursively(levelButton, GlobalEnumDefine.LayerIdFor2DUI);
			}
			SetAllButtonEnable(false, "UI_Menu_StartButton");
			GameObject startButton = Helper.FindChildByName(UIManager.Instance.UIRoot.transform, "StartButton").gameObject;
			UIManagerHelper.ChangeDisplayOrder_2D(startButton, 1);
			UIManager.Instance.ShowUI("UI_Guide_Finger", null, UIManager.UIRootType.Top);
			while (!UIManager.Instance.IsShowing("UI_SelectMode"))
			{
				yield return null;
			}
			UIManager.SetLayerRecursively(startButton, GlobalEnumDefine.LayerIdFor2DUI);
			UIManager.Instance.CloseUI("UI_Guide_Finger");
			yield return new WaitForSeconds(0.5f);
			if (UIManager.Instance.IsShowing(typeof(UI_SelectMode).Name))
			{
				UIManager.Instance.GetUI(typeof(UI_SelectMode).Name).GetComponent<UI_SelectMode>().Playunlock();
			}
			SetAllButtonEnable(false);
			yield return new WaitForSeconds(1f);
			yield return owner.StartCoroutine(OnConversation(LoadCutsceneAsset("UnlockEndless"), owner));
			SaveDataManager.SetGuideProgress_Step(4, 2);
			SetAllButtonEnable(true);
		}
		if (SaveDataManager.GetGuideProgress_Step(4) == 2)
		{
			SetAllButtonEnable(false, "EndlessMode");
			GameObject endlessButton = Helper.FindChildByName(UIManager.Instance.UIRoot.transform, "EndlessMode").gameObject;
			UIManagerHelper.ChangeDisplayOrder_2D(endlessButton, 1);
			UIManager.Instance.ShowUI("UI_Guide_Finger", null, UIManager.UIRootType.Top);
			// The name dialog opened by the endless button is raised in place of the button, and
			// the finger hint goes away.
			while (!UIManager.Instance.IsShowing("UI_Name4Sex"))
			{
				yield return null;
			}
			GameObject nameButton = Helper.FindChildByName(UIManager.Instance.UIRoot.transform, "UI_Name4Sex(Clone)").gameObject;
			UIManagerHelper.ChangeDisplayOrder_2D(nameButton, 1);
			UIManager.SetLayerRecursively(endlessButton, GlobalEnumDefine.LayerIdFor2DUI);
			UIManager.Instance.CloseUI("UI_Guide_Finger");
			while (!UIManager.Instance.IsShowing("UI_Ready"))
			{
				yield return null;
			}
			UIManagerHelper.RecoverDisplayOrder_All();
			yield return new WaitForSeconds(0.3f);
			SaveDataManager.SetGuideProgress_Step(4, 3);
			SetAllButtonEnable(true);
		}
		if (SaveDataManager.GetGuideProgress_Step(4) == 3)
		{
			SetAllButtonEnable(false, "UI_Ready_Go");
			GameObject readyButton = Helper.FindChildByName(UIManager.Instance.UIRoot.transform, "UI_Ready_Go").gameObject;
			UIManagerHelper.ChangeDisplayOrder_2D(readyButton, 1);
			UIManager.Instance.ShowUI("UI_Guide_Finger", null, UIManager.UIRootType.Top);
			while (UIManager.Instance.IsShowing("UI_Ready"))
			{
				yield return null;
			}
			UIManager.SetLayerRecursively(readyButton, GlobalEnumDefine.LayerIdFor2DUI);
			UIManager.Instance.CloseUI("UI_Guide_Finger", true);
			UIManager.Instance.CloseUI("UI_Mask_Common");
			UIManager.Instance.CloseUI("UI_SelectMode", true);
			UIManagerHelper.RecoverDisplayOrder_All();
			SaveDataManager.GuideProgress = 5;
			SaveDataManager.SetGuideProgress_Step(4, 4);
			SaveDataManager.SetGuideProgress_Step(5, 1);
			yield return null;
			SetAllButtonEnable(true);
		}
	}

	/// <summary>
	/// The task tutorial. It unlocks "Key_Daily", highlights the task button and listens for
	/// OnShowUI events to learn which UI the player opens next. Only UI_TaskAndAchieve plays the
	/// UnlockTask conversation; any other UI still ends the guide. Either way progress becomes 99.
	/// </summary>
	private IEnumerator OnGuide05(GameFlow owner)
	{
		SaveDataManager.FingerGuide_TaskStatus = 4;
		SaveDataManager.SetUnlockStatus("Key_Daily", 1);
		while (!UIManager.Instance.IsShowing("UI_Coin"))
		{
			yield return null;
		}
		GameObject taskButton = Helper.FindChildByName(UIManager.Instance.UIRoot.transform, "UI_Menu_Task").gameObject;
		UIManagerHelper.ChangeDisplayOrder_2D(taskButton, 1);
		UIManager.Instance.ShowUI("UI_Guide_Finger", null, UIManager.UIRootType.Top);
		string uiName = string.Empty;
		// Records the component type name of each shown UI; the handler is unregistered as soon as
		// a name other than the finger hint arrives.
		System.Action<UIEventType, object> onShowUI = delegate(UIEventType t, object o)
		{
			uiName = (o as Transform).GetComponent<UIBase>().GetType().Name;
		};
		UIManager.RegisterUIEventHander(UIEventType.OnShowUI, onShowUI);
		// This waits for the first UI opened after the hint; the finger UI itself does not count.
		while (uiName == string.Empty || uiName == "UI_Guide_Finger")
		{
			yield return null;
		}
		UIManager.UnregisterUIEventHander(UIEventType.OnShowUI, onShowUI);
		// Opening the task screen closes the mask and hint before the conversation; the check
		// below closes them in the other case.
		if (uiName == "UI_TaskAndAchieve")
		{
			UIManager.Instance.CloseUI("UI_Mask_Common", true);
			UIManager.Instance.CloseUI("UI_Guide_Finger", true);
			yield return new WaitForSeconds(0.5f);
			yield return owner.StartCoroutine(OnConversation(LoadCutsceneAsset("UnlockTask"), owner));
		}
		if (UIManager.Instance.GetUI("UI_Guide_Finger"))
		{
			UIManager.Instance.CloseUI("UI_Mask_Common", true);
			UIManager.Instance.CloseUI("UI_Guide_Finger", true);
		}
		if (taskButton != null)
		{
			UIManager.SetLayerRecursively(taskButton, GlobalEnumDefine.LayerIdFor2DUI);
		}
		UIManagerHelper.RecoverDisplayOrder_All();
		SaveDataManager.FingerGuide_TaskStatus = 5;
		SaveDataManager.GuideProgress = 99;
		yield return new WaitForSeconds(0.5f);
		SetAllButtonEnable(true);
	}

	/// <summary>
	/// The costume tutorial. It walks the role button, the change-clothes button, the second
	/// costume and the use button, then sets guide 11 and starts level 9 in BeforeLevel mode
	/// through RunReady. Guide 11 is what later makes OnStory or OnSkipCutscene start the glide
	/// lesson.
	/// </summary>
	private IEnumerator OnGuide08(GameFlow owner)
	{
		// Progress is written as 99 up front and replaced by 11 only when the whole sequence
		// completes.
		SaveDataManager.GuideProgress = 99;
		SaveDataManager.FingerGuide_JumpStatus = 1;
		SaveDataManager.FingerGuide_SlideStatus = 1;
		while (!UIManager.Instance.IsShowing("UI_Coin"))
		{
			yield return null;
		}
		SetAllButtonEnable(false, "UI_Menu_SelRole");
		SaveDataManager.SetGuideProgress_Step(8, 1);
		GameObject roleButton = Helper.FindChildByName(UIManager.Instance.UIRoot.transform, "UI_Menu_SelRole").gameObject;
		UIManagerHelper.ChangeDisplayOrder_2D(roleButton, 1);
		UIManager.Instance.ShowUI("UI_Guide_Finger", null, UIManager.UIRootType.Top);
		UI_SelRole.roleidtoGuide = 1;
		while (!UIManager.Instance.IsShowing("UI_SelRole"))
		{
			yield return null;
		}
		SetAllButtonEnable(true);
		UIManager.SetLayerRecursively(roleButton, GlobalEnumDefine.LayerIdFor2DUI);
		UIManager.Instance.CloseUI("UI_Guide_Finger");
		yield return new WaitForSeconds(0.3f);
		while (UIManager.Instance.IsShowing("UI_TipFrame"))
		{
			yield return null;
		}
		SetAllButtonEnable(false, "UI_SelRole_ChangeClother");
		SaveDataManager.SetGuideProgress_Step(8, 2);
		GameObject clothesButton = Helper.FindChildByName(UIManager.Instance.UIRoot.transform, "UI_SelRole_ChangeClother").gameObject;
		UIManagerHelper.ChangeDisplayOrder_2D(clothesButton, 1);
		UIManager.Instance.ShowUI("UI_Guide_Finger", null, UIManager.UIRootType.Top);
		UI_ShowClothers.roleidtoGuide = 1;
		while (!UIManager.Instance.IsShowing("UI_ShowClothers"))
		{
			yield return null;
		}
		SetAllButtonEnable(true);
		UIManager.SetLayerRecursively(clothesButton, GlobalEnumDefine.LayerIdFor2DUI);
		UIManager.Instance.CloseUI("UI_Guide_Finger");
		yield return new WaitForSeconds(0.3f);
		SetAllButtonEnable(false, "UI_Clothers2Btn");
		SaveDataManager.SetGuideProgress_Step(8, 3);
		GameObject clothesIcon = Helper.FindChildByName(UIManager.Instance.UIRoot.transform, "UI_Clothers2Btn").gameObject;
		UIManagerHelper.ChangeDisplayOrder_2D(clothesIcon, 1);
		UIManager.Instance.ShowUI("UI_Guide_Finger", null, UIManager.UIRootType.Top);
		// The costume counts as chosen once the preview role's object name contains "huanzhuang".
		while (true)
		{
			yield return null;
			if (UI_Menu_PreShow.Instance.Role && UI_Menu_PreShow.Instance.Role.name.Contains("huanzhuang"))
			{
				break;
			}
		}
		UIManagerHelper.RecoverDisplayOrder(clothesIcon);
		SetAllButtonEnable(true);
		UIManager.SetLayerRecursively(clothesIcon, GlobalEnumDefine.LayerIdFor2DUI);
		UIManager.Instance.CloseUI("UI_Guide_Finger");
		yield return new WaitForSeconds(0.3f);
		AudioController.Instance.Play(SoundID.Unlock, false, AudioType.Sound);
		SetAllButtonEnable(false, "UI_UseBtn");
		SaveDataManager.SetGuideProgress_Step(8, 4);
		GameObject useButton = Helper.FindChildByName(UIManager.Instance.UIRoot.transform, "UI_UseBtn").gameObject;
		UIManagerHelper.ChangeDisplayOrder_2D(useButton, 1);
		UIManager.Instance.ShowUI("UI_Guide_Finger", null, UIManager.UIRootType.Top);
		// UI_ShowClothers sets IsChange when a costume is applied; it is cleared here so the next
		// check starts false.
		while (!UI_ShowClothers.IsChange)
		{
			yield return null;
		}
		UI_ShowClothers.IsChange = false;
		UIManager.SetLayerRecursively(useButton, GlobalEnumDefine.LayerIdFor2DUI);
		UIManager.Instance.CloseUI("UI_Guide_Finger", true);
		SaveDataManager.SetGuideProgress_Step(8, 5);
		SaveDataManager.GuideProgress = 11;
		SetParam(EnterMode.BeforeLevel);
		(GameFlow.Instance.GetState(G_LevelMode.MODEID) as G_LevelMode).SetLevelId(9);
		UIManager.Instance.CloseAllUI();
		GameFlow.Instance.mode = GameFlow.GameMode.Level;
		owner.SetState(StateType.RunReady);
		SaveDataManager.CurUseClothers = 0;
		SetAllButtonEnable(true);
	}

	/// <summary>
	/// The glide lesson for guide 11. The player restarts at the spawn point, runs until within 1.2
	/// units of the nearest silver coin ahead, and is then taught jump (hint 12), second jump (hint
	/// 13) and glide (hint 14). It advances the story, writes guide 12 and resumes the level where
	/// the player is.
	/// </summary>
	private IEnumerator OnGuide11(GameFlow owner)
	{
		UIManager.Instance.CloseUI("UI_Mask_Common", true);
		UIManager.Instance.CloseUI("UI_Guide_Conversation", true);
		UIManager.Instance.CloseUI("UI_LevelConversation", true);
		ScenceInteractObjectManager.Instance.SetVisible(true);
		pb.transform.position = ScenceInteractObjectManager.Instance.spawnPoint;
		pb.transform.rotation = Quaternion.identity;
		yield return null;
		pb.SetState((long)PlayerState.eRun);
		// Picks the first silver coin ahead in z; GetNearestItem needs at least one coin in front
		// of the player.
		ScenceInteractItem item = GetNearestItem(InteractItemType.SilverCoin);
		while (Vector3.Distance(pb.transform.position, item.worldPos) > 1.2f)
		{
			yield return null;
		}
		SaveDataManager.FingerGuide_JumpStatus = 0;
		changing = true;
		deltaSpeed = 2f;
		yield return new WaitForSeconds(0.15f);
		UIManager.Instance.ShowUI("UI_Guide_Finger", 12, UIManager.UIRootType.Top);
		EasyTouch.SetEnabled(true);
		owner.StartCoroutine(OnTimer());
		while (true)
		{
			yield return null;
			if (Input.GetMouseButton(0) || timeOut)
			{
				timeOut = false;
				break;
			}
		}
		changing = false;
		deltaSpeed = 1f;
		SaveDataManager.FingerGuide_JumpStatus = 0;
		Time.timeScale = 0f;
		while (pb.CurrentState != (long)PlayerState.eJump_1)
		{
			yield return null;
		}
		UIManager.Instance.CloseUI("UI_Guide_Finger");
		EasyTouch.SetEnabled(false);
		Time.timeScale = 1f;
		yield return new WaitForSeconds(0.25f);
		UIManager.Instance.ShowUI("UI_Guide_Finger", 13, UIManager.UIRootType.Top);
		EasyTouch.SetEnabled(true);
		Time.timeScale = 0f;
		while (pb.CurrentState != (long)PlayerState.eJump_2)
		{
			yield return null;
		}
		UIManager.Instance.CloseUI("UI_Guide_Finger");
		EasyTouch.SetEnabled(false);
		Time.timeScale = 1f;
		yield return new WaitForSeconds(0.4f);
		SaveDataManager.SetGuideProgress_Step(11, 2);
		UIManager.Instance.ShowUI("UI_Guide_Finger", 14, UIManager.UIRootType.Top);
		EasyTouch.SetEnabled(true);
		Time.timeScale = 0f;
		// Time stays frozen until the glide state starts. The loop below then holds the glide for
		// 1.5 scaled seconds by calling PerformTransition every frame.
		while (pb.CurrentState != (long)PlayerState.eGliding)
		{
			yield return null;
		}
		Time.timeScale = 1f;
		float glideTime = 1.5f;
		while (glideTime > 0f)
		{
			glideTime -= Time.deltaTime;
			pb.PerformTransition((long)PlayerState.eGliding);
			yield return null;
		}
		while (pb.CurrentState != (long)PlayerState.eRun)
		{
			yield return null;
		}
		SaveDataManager.FingerGuide_JumpStatus = 1;
		SaveDataManager.FingerGuide_SlideStatus = 1;
		UIManager.Instance.CloseUI("UI_Guide_Finger", true);
		// Clearing the parameter advances the story before the level resumes at the player's
		// current position rather than the spawn point.
		SetParam(EnterMode.None, true);
		SaveDataManager.GuideProgress = 12;
		SetAllButtonEnable(true);
		(owner.GetState(G_LevelMode.MODEID) as G_LevelMode).Resume(owner, true, pb.transform.position);
	}

	/// <summary>
	/// Keeps only items of the type strictly ahead of the player (larger z) and returns the closest
	/// in z. With none ahead, the list is empty and index 0 throws.
	/// </summary>
	private ScenceInteractItem GetNearestItem(InteractItemType type)
	{
		List<ScenceInteractItem> itemsByType = ScenceInteractObjectManager.Instance.GetItemsByType(type);
		itemsByType = itemsByType.FindAll((ScenceInteractItem l) => l.worldPos.z > pb.transform.position.z);
		return itemsByType.OrderBy((ScenceInteractItem o) => o.worldPos.z).ToList()[0];
	}

	/// <summary>
	/// Sets every UIButton, BoxCollider and UIDragDropItem under the UI root, inactive ones
	/// included, to enable, except objects whose name equals expendName, which get the opposite.
	/// (false, "Go") therefore disables everything but Go, and (true) enables everything. The empty
	/// default only matches objects with an empty name.
	/// </summary>
	private void SetAllButtonEnable(bool enable, string expendName = "")
	{
		UIButton[] buttons = UIManager.Instance.UIRoot.GetComponentsInChildren<UIButton>(true);
		buttons.ToList().ForEach(delegate(UIButton b)
		{
			if (b.name == expendName)
			{
				b.enabled = !enable;
			}
			else
			{
				b.enabled = enable;
			}
		});
		UnityEngine.BoxCollider[] colliders = UIManager.Instance.UIRoot.GetComponentsInChildren<UnityEngine.BoxCollider>(true);
		colliders.ToList().ForEach(delegate(UnityEngine.BoxCollider c)
		{
			if (c.name == expendName)
			{
				c.enabled = !enable;
			}
			else
			{
				c.enabled = enable;
			}
		});
		UIDragDropItem[] dragItems = UIManager.Instance.UIRoot.GetComponentsInChildren<UIDragDropItem>(true);
		dragItems.ToList().ForEach(delegate(UIDragDropItem d)
		{
			if (d.name == expendName)
			{
				d.enabled = !enable;
			}
			else
			{
				d.enabled = enable;
			}
		});
	}

	/// <summary>
	/// Closes any level conversation still open when the state is left.
	/// </summary>
	public override void Exit(GameFlow owner)
	{
		base.Exit(owner);
		UIManager.Instance.CloseUI("UI_LevelConversation");
	}
}
