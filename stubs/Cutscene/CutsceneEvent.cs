// Stand-in for the cutscene library's CutsceneEvent (Aperture): a component that, at its time, calls one of its own public methods with arguments given as text.
using System.Collections.Generic;
using UnityEngine;
using Aperture.DataDriven;

public class CutsceneEvent : MonoBehaviour
{
	/// <summary>
	/// Seconds from the start of the cutscene.
	/// </summary>
	public float time;

	/// <summary>
	/// The public method of this component to call (methods marked CutsceneEventExclude are skipped).
	/// </summary>
	public string method;

	/// <summary>
	/// Its arguments as text: numbers, true/false, "x,y,z" for a Vector3, an object path for a
	/// GameObject or component, a resource path for an asset.
	/// </summary>
	public List<string> arguments = new List<string>();

	/// <summary>
	/// Called by the playing Cutscene when its time is reached.
	/// </summary>
	public virtual void Fire(Cutscene cutscene)
	{
		MethodCall.Invoke(this, method, arguments, cutscene != null ? cutscene.transform : transform);
	}
}
