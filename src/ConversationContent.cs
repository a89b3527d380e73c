/*
 * Serializable settings for one dialogue entry; Event_ShowDialog hands a list of these to the
 * conversation UI.
 */
using UnityEngine;

[System.Serializable]
public class ConversationContent
{
    public string Name;
    public string Conversation;
    public string SpriteName;
    public Vector3 Position;
	public bool isFace;
    public Cutscene NextCutscene;
    public Transform TargetTrans;
    public float DurtionTime;
    public Transform TargetCamera;
}
