// Stand-in for the cutscene library's Cutscene (Aperture): plays the timed events and actions found under its object, on the frame clock.
using UnityEngine;
using Aperture;

public class Cutscene : MonoBehaviour
{
	/// <summary>
	/// The name the game finds a cutscene by ("Cutscene0", "Cutscene1", ...).
	/// </summary>
	public string cutsceneName;

	/// <summary>
	/// Length in seconds; 0 or less means it ends when its last event or action is done.
	/// </summary>
	public float duration;

	bool isPlaying;
	float time;
	CutsceneTimeline timeline;

	public bool playing
	{
		get { return isPlaying; }
	}

	/// <summary>
	/// Starts from time 0. The events and actions are collected now (from this object and its
	/// children, inactive ones too) and run from the next Update on.
	/// </summary>
	public void Play()
	{
		timeline = new CutsceneTimeline(this);
		time = 0f;
		isPlaying = true;
	}

	/// <summary>
	/// Stops and rewinds; what has already fired stays done.
	/// </summary>
	public void Stop()
	{
		isPlaying = false;
		time = 0f;
	}

	void Update()
	{
		if (!isPlaying)
			return;
		// The first Update handles time 0, so events at 0 fire once their objects have started.
		float end = duration > 0f ? duration : timeline.EndTime;
		if (time > end)
			time = end;
		timeline.Advance(time);
		if (time >= end)
		{
			isPlaying = false;
			return;
		}
		time += Time.deltaTime;
	}
}
