// Stand-in for the cutscene library's timeline (Aperture): the events and actions of one cutscene in time order, fired as its clock advances.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Aperture
{
	public class CutsceneTimeline
	{
		readonly Cutscene cutscene;
		readonly List<CutsceneEvent> events;
		readonly List<CutsceneAction> actions;
		int nextEvent;
		readonly HashSet<CutsceneAction> ended = new HashSet<CutsceneAction>();

		public CutsceneTimeline(Cutscene cutscene)
		{
			this.cutscene = cutscene;
			events = cutscene.GetComponentsInChildren<CutsceneEvent>(true).OrderBy(e => e.time).ToList();
			actions = cutscene.GetComponentsInChildren<CutsceneAction>(true).OrderBy(a => a.time).ToList();
		}

		/// <summary>
		/// When the last event or action is done.
		/// </summary>
		public float EndTime
		{
			get
			{
				float end = 0f;
				foreach (CutsceneEvent e in events)
					end = Mathf.Max(end, e.time);
				foreach (CutsceneAction a in actions)
					end = Mathf.Max(end, a.time + a.duration);
				return end;
			}
		}

		/// <summary>
		/// Fires, in time order, every event due by now that has not fired yet, and moves every
		/// running action to its progress at now.
		/// </summary>
		public void Advance(float now)
		{
			while (nextEvent < events.Count && events[nextEvent].time <= now)
			{
				CutsceneEvent e = events[nextEvent++];
				if (e != null)
					e.Fire(cutscene);
			}
			foreach (CutsceneAction a in actions)
			{
				if (a == null || ended.Contains(a) || now < a.time)
					continue;
				if (now >= a.time + a.duration)
				{
					ended.Add(a);
					a.Progress(1f);
				}
				else
				{
					a.Progress((now - a.time) / a.duration);
				}
			}
		}
	}
}
