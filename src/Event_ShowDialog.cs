/*
 * Opens the UI_Guide_Conversation screen on the normal UI root and passes it this event's list of
 * conversation entries.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Cutscene/Events/Show Dialog")]
[CutsceneEventOverrideName("Show Dialog")]
public class Event_ShowDialog : CutsceneEvent {
    public List<ConversationContent> contents;
    private bool start = false;
    
    [CutsceneEventExclude]
    void Start() {
        // start begins false, so unless it is changed Start shows nothing.
        if (start)
            ShowDialog();
    }

    public void ShowDialog() {
	
	}

    /// <summary>
    /// The argument is not read; the screen opens whenever an object named UIRoot exists.
    /// </summary>
    public void ShowDialog(bool show)
    {
        if (!GameObject.Find("UIRoot"))
            return;

        UIManager.Instance.ShowUI("UI_Guide_Conversation", contents, UIManager.UIRootType.Normal);
    }

    public Camera currentCamera;
}
