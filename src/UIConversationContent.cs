/*
 * Serializable settings for the main line of a UI conversation: speaker, text, face sprite,
 * placement, an animation, a sound and objects listed for removal. Strings default to empty rather
 * than null.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UIConversationContent
{
    public string Name = string.Empty;
    public string Content = string.Empty;
    public string FaceSprite = string.Empty;

    public GameObject FollowTarget = null;
    public LocalPosition TargetPosition = LocalPosition.Left_Left;
    public string AnimationName = string.Empty;
    public bool LoopAnim = false;
    public AudioClip AudioPlayer = null;
    public List<GameObject> RemoveList = null;
}
