/*
 * Serializable settings for an extra object shown in a UI conversation, with its placement,
 * animation and sound.
 */
using UnityEngine;

[System.Serializable]
public class UIConversationOther
{
    public GameObject AddedObject = null;
    public LocalPosition AddedPosition = LocalPosition.Left_Left;
    public string AnimationName = string.Empty;
    public bool LoopAnim = false;
    public AudioClip AudioPlayer = null;
}
