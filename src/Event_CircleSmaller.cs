/*
 * Cutscene event that opens the UI_Guide_CircleSmaller screen on the normal UI root, and does
 * nothing when no object named UIRoot exists.
 */
using UnityEngine;

[AddComponentMenu("Cutscene/Events/Circle Smaller")]
[CutsceneEventOverrideName("Circle Smaller")]
public class Event_CircleSmaller : CutsceneEvent {

    [CutsceneEventExclude]
	void Start () {
	
	}

    public void ShowBlack()
    {
        if (!GameObject.Find("UIRoot"))
            return;
        UIManager.Instance.ShowUI("UI_Guide_CircleSmaller", null, UIManager.UIRootType.Normal);
    }
}
