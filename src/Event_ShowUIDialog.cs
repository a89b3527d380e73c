/*
 * Opens the UI_LevelConversation screen on the top UI root and hands it this component, which
 * carries the main line and the extra entries.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Cutscene/Events/Show UI Dialog")]
[CutsceneEventOverrideName("Show UI Dialog")]
public class Event_ShowUIDialog : CutsceneEvent {
    public UIConversationContent content;
    public List<UIConversationOther> others;
    private bool start = false;

    [CutsceneEventExclude]
    void Start() {
        if (start)
            ShowUIDialog();
    }

    public void ShowUIDialog() {

    }

    /// <summary>
    /// Does nothing without an object named UIRoot; the argument is not read.
    /// </summary>
    public void ShowUIDialog(bool showUI)
    {
        if (!GameObject.Find("UIRoot"))
            return;

        UIManager.Instance.ShowUI("UI_LevelConversation", this, UIManager.UIRootType.Top);
    }

}
