/*
 * Fits a background sprite behind a pet skill description label according to how many lines the
 * label spans. Awake subscribes to the Playlveffect UI event and OnDestroy removes that
 * subscription. When the event fires, the label text is read, and if it is not null the background
 * is resized and repositioned.
 */
using UnityEngine;
using Aperture;
using System.Collections.Generic;

public class UI_PetSkillItem : MonoBehaviour 
{
	//声明UI
	public UILabel   petskills;		//技能描述
	public UISprite  petskillssel;   //描述背景框

	/// <summary>
	/// Background positions for labels of 3, 4, 5 and 6 lines, in that order.
	/// </summary>
	private Vector3[] labelpos = new Vector3[]
	{
		new Vector3(0f,-29f,0f),
		new Vector3(0,-37,0f),
		new Vector3(0,-47,0f),
		new Vector3(0,-51,0f)
	};
	private Vector3[] effectpos = new Vector3[]
	{
		new Vector3(49,-45,0f),
		new Vector3(63.45f,-45,0f),
		new Vector3(49,-88,0f),
		new Vector3(63.45f,-88,0f)
	};

	private int lineCount;			//行数
	private string labeltext; //文本描述
	private int posy;   //计算Y轴坐标值
	private Vector3 npos;	

	public static List<string> skills;

	void Awake()
	{
		// Paired with the unregister in OnDestroy, so a destroyed item stops receiving events.
		UIManager.RegisterUIEventHander(UIEventType.Playlveffect, OnEvent);
	}

	void OnEvent(UIEventType eventType, object parma)
	{
		labeltext = petskills.text;
		if(labeltext != null && eventType == UIEventType.Playlveffect)
		{
			Setpetskilldescript();
		}
	}

	void Start()
	{
	}

	/// <summary>
	/// Lines are the label height divided by 20 and truncated. For example, a height of 85 gives 4
	/// lines, so the background gets height 80 at labelpos[1].
	/// </summary>
	void Setpetskilldescript()
	{
		//label的一个大小行数
		lineCount = (int)petskills.height / 20;
		//判读当前多少行
		if(lineCount == 3)
		{
			petskillssel.gameObject.SetActive(true);
			petskillssel.height = 64;
			petskillssel.transform.localPosition = labelpos[0];//设置背景的坐标
		}
		else if(lineCount == 4)
		{
			petskillssel.gameObject.SetActive(true);
			petskillssel.height = 80;
			petskillssel.transform.localPosition = labelpos[1];
		}
		else if(lineCount == 5)
		{
			petskillssel.gameObject.SetActive(true);
			petskillssel.height = 99;
			petskillssel.transform.localPosition = labelpos[2];
		}
		else if(lineCount == 6)
		{
			petskillssel.gameObject.SetActive(true);
			petskillssel.height = 120;
			petskillssel.transform.localPosition = labelpos[3];
		}
		else
		{
			// Labels under 3 or over 6 lines get no background.
			petskillssel.gameObject.SetActive(false);
		}

		posy = -(lineCount * 20);
	}

	void OnDestroy()
	{
		UIManager.UnregisterUIEventHander(UIEventType.Playlveffect, OnEvent);
	}

	void Update()
	{
	}
}
