using System.Collections.Generic;
using GameCommon;
using UnityEngine;

/// <summary>
/// Teleport item: sends the player to the last point of its move path, where they fall on.
/// </summary>
public class TransportControl : MonoBehaviour
{
    public void InitTransport()
    {
        ScenceInteractItem item = GetComponent<ScenceInteractItem>();
        IIParam_Move move = item.InnerData.GetParam<IIParam_Move>();
        // Without a path there is nowhere to go.
        if (move == null || move.points.Count == 0)
        {
            return;
        }

        List<Vector3> points = Helper.ToWorldPoints(item.transform, Helper.ToUnityVector3List(move.points));
        PlayerBehaviour pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        pb.transform.position = points[points.Count - 1];
        pb.SetState((long)PlayerState.eFall);
    }
}
