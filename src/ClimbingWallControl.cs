using UnityEngine;

/// <summary>
/// Puts the player on a climbing wall. The climbing state holds him there, sliding slowly down to
/// its foot, until a swipe up (UnitBehaviour) makes him jump off it (the climbing jump, turned to
/// the wall's pitch).
/// The climbing state removes this control when it is left.
/// </summary>
public class ClimbingWallControl : MonoBehaviour
{
    PlayerBehaviour pb;

    /// <summary>
    /// simpleData is the turn after the climb (180 = run back the other way); empty keeps 0.
    /// </summary>
    public void Begin(ScenceInteractItem item)
    {
        pb = GetComponent<PlayerBehaviour>();
        float pitch = 0f;
        if (!string.IsNullOrEmpty(item.InnerData.simpleData))
        {
            pitch = float.Parse(item.InnerData.simpleData);
        }

        (pb.GetState((long)PlayerState.eClimbingWall) as P_ClimbingWallState).SetParam(pitch);
        pb.SetState((long)PlayerState.eClimbingWall);
    }
}
