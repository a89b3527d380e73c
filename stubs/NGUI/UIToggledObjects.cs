// Stand-in for NGUI 3's UIToggledObjects: a view-set list of objects shown while the toggle beside it is checked (tab pages).
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();
	public List<GameObject> deactivate = new List<GameObject>();

	void Awake()
	{
		UIToggle toggle = GetComponent<UIToggle>();
		if (toggle != null) EventDelegate.Add(toggle.onChange, Toggle);
	}

	public void Toggle()
	{
		if (!enabled || UIToggle.current == null) return;
		bool on = UIToggle.current.value;
		foreach (GameObject go in activate) NGUITools.SetActive(go, on);
		foreach (GameObject go in deactivate) NGUITools.SetActive(go, !on);
	}
}
