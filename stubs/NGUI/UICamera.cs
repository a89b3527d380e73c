// Stand-in for NGUI 3's UICamera: no touch processing; UICamera.Click(name) delivers a click the way a tap on that object would.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// The UICamera sending the current event.
	/// </summary>
	public static UICamera current;

	static Camera mCurrentCamera;

	/// <summary>
	/// The camera of the last event, or else the one beside the first UICamera.
	/// </summary>
	public static Camera currentCamera
	{
		get
		{
			if (mCurrentCamera == null)
			{
				UICamera cam = FindObjectOfType<UICamera>();
				if (cam != null) mCurrentCamera = cam.GetComponent<Camera>();
			}
			return mCurrentCamera;
		}
		set { mCurrentCamera = value; }
	}

	/// <summary>
	/// Clicks the active object of that name that has an enabled collider (the last one in
	/// hierarchy order when several match, as later screens lie on top): it is sent OnClick,
	/// which reaches its scripts, UIEventListener.onClick and UIButton.onClick. False when no
	/// such object is shown.
	/// </summary>
	public static bool Click(string objectName)
	{
		GameObject target = null;
		foreach (GameObject go in ScreenDump.ActiveObjects())
		{
			if (go.name == objectName && Clickable(go)) target = go;
		}
		return Click(target);
	}

	/// <summary>
	/// Clicks the nth (from 1) clickable object of that name in the screen dump's order.
	/// </summary>
	public static bool Click(string objectName, int nth)
	{
		System.Collections.Generic.List<GameObject> found = ScreenDump.Clickables(objectName);
		return Click(nth >= 1 && nth <= found.Count ? found[nth - 1] : null);
	}

	static bool Click(GameObject target)
	{
		if (target == null) return false;

		UICamera before = current;
		current = FindObjectOfType<UICamera>();
		target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		current = before;
		return true;
	}

	/// <summary>
	/// NGUI only hits colliders: an object is clickable when it has an enabled one.
	/// </summary>
	internal static bool Clickable(GameObject go)
	{
		Collider col = go.GetComponent<Collider>();
		return col != null && col.enabled;
	}
}
