/*
 * Timed prompt offering relay, ghost or sprint actions. ShowPro packs a type string and callback
 * into the dictionary OnShow reads; OnShow closes at once if the matching static counter is
 * already 1, otherwise reveals the matching button group, refills the sliders and starts
 * ProProgress every 0.05 s. A click passes "relay", "sprint" or "ghost" to the callback, hides the
 * prompt and sets that counter; if a slider runs low first, the callback gets an empty string and
 * sprint is marked used. The counters are static, so they stay set across showings until
 * ClearUserCount zeroes them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameCommon;

public class UI_ActionPro : UIBase {

	public UIButton actionRelay;
	public UIButton actionGhost;
	public UIButton actionSprint;

	public UIGrid itemGrid;
	public UIScrollView itemView;
	public UISlider[] slider;

	static int ghostCount = 0;
	static int sprintCount = 0;
	static int relayCount=0;
	private Action<string> _callback;
	
	protected override void OnShow()
	{
		base.OnShow();
		// Re-enabled on each showing because the timeout in ProProgress disables them.
		actionRelay.enabled = true;
		actionGhost.enabled = true;
		actionSprint.enabled = true;
		// _parameterExtend must be the dictionary ShowPro builds, with "type" and "callback" keys.
		Dictionary<string,object> parmeterDic = (Dictionary<string, object>)_parameterExtend;
		_callback = (Action<string>)parmeterDic["callback"];
		if(parmeterDic["type"].ToString()=="actionSprint")
		{     
			if(sprintCount==1)
			{               
				// Sprint checks only its own counter, while ghost, relay and "both" all close if
				// either ghost or relay has been used.
				UIManager.Instance.CloseUI(typeof(UI_ActionPro).Name,false);
			}
			else
			{
				actionSprint.transform.parent.gameObject.SetActive(true);
				// Sprint gets a 156 by 156 collider; the other types get 10000 by 10000.
				base.gameObject.GetComponent<BoxCollider>().size = new Vector3(156f,156f,1);
			}
		}
		else if(parmeterDic["type"].ToString()=="actionGhost")
		{
			if(ghostCount==1 || relayCount==1)
			{               
				UIManager.Instance.CloseUI(typeof(UI_ActionPro).Name,false);
			}
			else
			{
				actionGhost.transform.parent.gameObject.SetActive(true);
				base.gameObject.GetComponent<BoxCollider>().size = new Vector3(10000,10000,1);
			}
		}
		else if(parmeterDic["type"].ToString()=="actionRelay")
		{
			if(ghostCount==1 || relayCount==1)
			{               
				UIManager.Instance.CloseUI(typeof(UI_ActionPro).Name,false);
			}
			else
			{
				actionRelay.transform.parent.gameObject.SetActive(true);
				base.gameObject.GetComponent<BoxCollider>().size = new Vector3(10000,10000,1);
			}
		}
		else if(parmeterDic["type"].ToString()=="both")
		{
			if(ghostCount==1 || relayCount==1)
			{               
				UIManager.Instance.CloseUI(typeof(UI_ActionPro).Name,false);
			}
			else
			{
				actionRelay.transform.parent.gameObject.SetActive(true);
				actionGhost.transform.parent.gameObject.SetActive(true);
				base.gameObject.GetComponent<BoxCollider>().size = new Vector3(10000,10000,1);
				
			}
		}
			
			itemView.ResetPosition();

			for(int i=0; i<slider.Length; i++)
			{
				slider[i].value = 1f;
			}	
		// From 1.0, a 0.01 drop per tick reaches the 0.05 cutoff after about 95 ticks, roughly
		// 4.75 s.
		InvokeRepeating("ProProgress",0f,0.05f);
	}

	public static void ShowPro(string type,Action<string> callback=null)
	{
		Dictionary<string, object> parmeterDic = new Dictionary<string, object>();
		parmeterDic["type"] = type;
		parmeterDic["callback"] = callback;
		UIManager.Instance.ShowUI(typeof(UI_ActionPro).Name,parmeterDic);
		
	}

	protected override void OnHide()
	{
		base.OnHide();
		// Stops the countdown and hides all three groups, so the next showing reveals only the
		// groups its type asks for.
		CancelInvoke("ProProgress");

		actionSprint.transform.parent.gameObject.SetActive(false);
		actionGhost.transform.parent.gameObject.SetActive(false);
		actionRelay.transform.parent.gameObject.SetActive(false);
	}
	public override void OnClickEventEntry(GameObject clickedObj)
	{
		base.OnClickEventEntry(clickedObj);
		if (clickedObj.name == "ActionRelay")
		{
			if(_callback!=null)
				_callback("relay");
			Hide();
			relayCount=1;
		}
		else if(clickedObj.name == "StartSprint")
		{
			AudioController.Instance.Play(SoundID.Sprint, false, 3);	
			if(_callback!=null)
				_callback("sprint");
			Hide();
			sprintCount=1;
		}
		else if(clickedObj.name == "GhostDrug")
		{
			if(_callback!=null)
				_callback("ghost");
			Hide();
			ghostCount=1;
		}

	}
	private void ProProgress()
	{
		for(int i=0; i<slider.Length; i++)
		{
			slider[i].value -= 0.01f;
			if (slider[i].value <= 0.05)
			{
				if(_callback!=null)
					_callback(string.Empty);

				actionRelay.enabled = false;
				actionGhost.enabled = false;
				actionSprint.enabled = false;
				// A timeout marks sprint as used but leaves relay and ghost counts unchanged.
				sprintCount=1;
				Hide();
				// Leaving the loop keeps the callback and Hide to one call per tick even if
				// several sliders cross the cutoff together.
				break;
			}
		}
	}
	public static void ClearUserCount()
	{
		relayCount=0;
		ghostCount = 0;
		sprintCount = 0;
	}
}
