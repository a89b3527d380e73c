// Stand-in for NGUI 3's UIButtonMessage: a view-set link from a click to a method of a script (the shop's items use it); the method gets the clicked object.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	/// <summary>
	/// The object whose scripts get the message (the clicked object itself when not set).
	/// </summary>
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject go = target != null ? target : gameObject;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
