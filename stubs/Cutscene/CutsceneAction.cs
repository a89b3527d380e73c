// Stand-in for the cutscene library's CutsceneAction (Aperture): a component whose float method is driven from one value to another over a span of the cutscene.
using UnityEngine;
using Aperture.DataDriven;

public class CutsceneAction : MonoBehaviour
{
	/// <summary>
	/// Start, in seconds from the start of the cutscene.
	/// </summary>
	public float time;

	/// <summary>
	/// Length in seconds; 0 makes a single call with the end value.
	/// </summary>
	public float duration;

	/// <summary>
	/// The method to drive: its C# name or its CutsceneAction attribute name (e.g. "Screen Black").
	/// </summary>
	public string method;

	public float from;
	public float to = 1f;

	/// <summary>
	/// Called by the playing Cutscene each frame while the action runs, with progress 0..1
	/// (1 exactly once, at its end).
	/// </summary>
	public virtual void Progress(float progress)
	{
		MethodCall.InvokeAction(this, method, Mathf.Lerp(from, to, progress));
	}
}
