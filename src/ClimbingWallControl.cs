using UnityEngine;

/// <summary>
/// Puts the player on a climbing wall until they rise above its top, then makes them jump off.
/// The climbing state removes this control when it is left.
/// </summary>
public class ClimbingWallControl : MonoBehaviour
{
    PlayerBehaviour pb;
    float top;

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
        // The wall's top is the top of its collider, or 3 above the item without one.
        top = item.collider != null ? item.collider.bounds.max.y : item.transform.position.y + 3f;

        (pb.GetState((long)PlayerState.eClimbingWall) as P_ClimbingWallState).SetParam(pitch);
        pb.SetState((long)PlayerState.eClimbingWall);
    }

    void Update()
    {
        if (pb && pb.CurrentState == (long)PlayerState.eClimbingWall && pb.transform.position.y > top)
        {
            pb.SetState((long)PlayerState.eJump_1);
        }
    }
}
