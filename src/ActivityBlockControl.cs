using UnityEngine;

/// <summary>
/// The box that changes once the level's end has been reached: it then plays its change animation
/// as soon as it is placed.
/// </summary>
public class ActivityBlockControl : MonoBehaviour
{
    void Start()
    {
        if (!SaveDataManager.HasRunToEnd)
        {
            return;
        }
        Animation anim = GetComponentInChildren<Animation>();
        if (anim)
        {
            anim.Play();
        }
    }
}
