using UnityEngine;
using System.Collections;

/// <summary>
/// The boss of the boss stage, on the Boss interact item made by GameFlow.CreateBoss. It roars
/// (UI_Main shows the player's face), chases the runner at the distance it was created at for
/// fightTime seconds (UI_Main shows its face as it comes on; its attack is the layout's missiles,
/// fireballs in this stage), and then falls (Death), which ends the fight in G_BossMode. The runner
/// has to stay alive that long.
/// </summary>
public class BossBehaviour : MonoBehaviour
{
	public enum eBossState
	{
		Appear,
		Chase,
		Death,
	}

	public eBossState State = eBossState.Appear;
	public float fightTime = 30f;
	public string runClip = "run";
	public string roarClip = "roar";
	public string deathClip = "dead";
	public string faceSprite = "boss_01";

	PlayerBehaviour pb;
	Animation _animation;
	Vector3 offset;

	void Start()
	{
		pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
		_animation = GetComponentInChildren<Animation>();
		offset = transform.position - pb.transform.position;
		StartCoroutine(OnFight());
	}

	IEnumerator OnFight()
	{
		State = eBossState.Appear;
		UIManager.UIEventNotify(UIEventType.BossFaceControl, "start");
		AudioController.Instance.Play(GameCommon.SoundID.BossRoar, false, 3);
		Play(roarClip, WrapMode.Once);
		yield return new WaitForSeconds(1f);

		State = eBossState.Chase;
		UIManager.UIEventNotify(UIEventType.BossFaceControl, faceSprite);
		Play(runClip, WrapMode.Loop);
		float time = fightTime;
		while (time > 0)
		{
			time -= Time.deltaTime;
			yield return null;
		}

		State = eBossState.Death;
		AudioController.Instance.Play(GameCommon.SoundID.BossHurt, false, 3);
		Play(deathClip, WrapMode.ClampForever);
	}

	void LateUpdate()
	{
		if (State == eBossState.Chase && pb)
		{
			Vector3 pos = pb.transform.position + offset;
			pos.y = transform.position.y;
			transform.position = pos;
		}
	}

	void Play(string clip, WrapMode mode)
	{
		if (_animation == null || _animation[clip] == null)
		{
			return;
		}
		_animation[clip].wrapMode = mode;
		_animation.CrossFade(clip);
	}

	/// <summary>
	/// Leaving the boss stage: the item goes back to the pool without this component.
	/// </summary>
	public void OnExit()
	{
		StopAllCoroutines();
		ScenceInteractItem item = GetComponent<ScenceInteractItem>();
		Destroy(this);
		if (item != null)
		{
			InteractAssetManager.Instance.RecycleItem(item);
		}
	}
}
