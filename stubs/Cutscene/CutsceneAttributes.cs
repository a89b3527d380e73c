// Stand-in for the cutscene library's attributes (Aperture): names shown for events and actions, and methods hidden from them.
using System;

/// <summary>
/// Marks a float method of a CutsceneAction that the action can drive, under a display name.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class CutsceneActionAttribute : Attribute
{
	public string name;

	public CutsceneActionAttribute(string name)
	{
		this.name = name;
	}
}

/// <summary>
/// Keeps a method from being called by a cutscene event or action.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class CutsceneEventExcludeAttribute : Attribute
{
}

/// <summary>
/// The name an event or action class is listed under.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class CutsceneEventOverrideNameAttribute : Attribute
{
	public string name;

	public CutsceneEventOverrideNameAttribute(string name)
	{
		this.name = name;
	}
}
