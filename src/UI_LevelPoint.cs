using UnityEngine;

/// <summary>
/// One level on the map scene (UI_LevelMode finds them all and sorts them by levelId). It plays the
/// point's state animation, greys out a level not yet opened, and a tap on a level already opened
/// shows its start panel (UI_LevelReady).
/// </summary>
public class UI_LevelPoint : MonoBehaviour
{
	public int levelId;				//关卡ID, 1 = first level
	public float endZ;				//迷雾点: the map camera may not pass this z until the level is reached
	public GameObject openEffect;	//迷雾特效, destroyed once the fog is cleared

	private float grayValue;

	void Start()
	{
		// Levels beyond the saved progress start grey; UI_LevelMode removes the grey when one opens.
		SetGrayValue(levelId - 1 > SaveDataManager.LevelProgress ? 1f : 0f);
	}

	/// <summary>
	/// Plays a clip of the point's Animation ("tongguan", "daikaiqi", "weikaiqi", "weikaiqi-daikaiqi",
	/// "daikaiqi-tongguan"). A clip the point does not hold is skipped.
	/// </summary>
	public void PlayAnim(string animName, WrapMode mode, float speed = 1f)
	{
		Animation anim = GetComponentInChildren<Animation>();
		if (anim == null || anim[animName] == null)
		{
			return;
		}
		anim[animName].wrapMode = mode;
		anim[animName].speed = speed;
		anim.CrossFade(animName);
	}

	/// <summary>
	/// 0 = full colour, 1 = grey; set on every material of the point as "_GrayValue".
	/// </summary>
	public void SetGrayValue(float value)
	{
		grayValue = value;
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			foreach (Material m in r.materials)
			{
				m.SetFloat("_GrayValue", grayValue);
			}
		}
	}

	/// <summary>
	/// A tap on an opened level (up to the saved progress) while the map is up and no start panel is
	/// open shows that level's start panel.
	/// </summary>
	void OnClick()
	{
		if (!UIManager.Instance.IsShowing("UI_LevelMode") || UIManager.Instance.IsShowing("UI_LevelReady"))
		{
			return;
		}
		if (levelId - 1 > SaveDataManager.LevelProgress)
		{
			return;
		}
		UIManager.Instance.ShowUI("UI_LevelReady", this);
	}
}
