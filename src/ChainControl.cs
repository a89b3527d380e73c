using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slides the player along a chain (zip line) through its world points in the chaining state, then
/// lets them fall at the last point.
/// </summary>
public class ChainControl : MonoBehaviour
{
    PlayerBehaviour pb;
    P_ChainingState state;
    List<Vector3> points;
    int index;

    /// <summary>
    /// speed is the item's simpleData; empty keeps the chaining state's speed.
    /// </summary>
    public void Begin(List<Vector3> points, string speed)
    {
        pb = GetComponent<PlayerBehaviour>();
        this.points = points;
        if (points.Count < 2)
        {
            Destroy(this);
            return;
        }

        pb.transform.position = points[0];
        index = 1;
        state = pb.GetState((long)PlayerState.eChaining) as P_ChainingState;
        state.SetParam(Direction(), speed);
        pb.SetState((long)PlayerState.eChaining);
    }

    /// <summary>
    /// The chaining state moves in the player's own space, so the world direction is turned into it.
    /// </summary>
    Vector3 Direction()
    {
        Vector3 dir = (points[index] - points[index - 1]).normalized;
        return pb.transform.InverseTransformDirection(dir);
    }

    void Update()
    {
        if (state == null)
        {
            return;
        }

        // Left the chain some other way (death, a jump): just stop.
        if (pb.CurrentState != (long)PlayerState.eChaining)
        {
            End(false);
            return;
        }

        Vector3 dir = points[index] - points[index - 1];
        if (Vector3.Dot(points[index] - pb.transform.position, dir) <= 0f)
        {
            index++;
            if (index >= points.Count)
            {
                End(true);
                return;
            }
            state.SetParam(Direction(), null);
        }
    }

    void End(bool fall)
    {
        // The chain sound was started looping on channel 4.
        AudioController.Instance.Stop(4);
        if (fall)
        {
            pb.SetState((long)PlayerState.eFall);
        }
        state = null;
        Destroy(this);
    }
}
