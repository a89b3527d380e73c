using System.Collections;
using System.Collections.Generic;
using GameCommon;
using UnityEngine;

/// <summary>
/// A black hole pulls the player in, shrinking them, and lets them out at the end of its move path
/// (or where it stands when it has none); the player is invincible meanwhile and falls on.
/// </summary>
public class BlackHoleControl : MonoBehaviour
{
    PlayerBehaviour pb;

    public void Begin(ScenceInteractItem item)
    {
        pb = GetComponent<PlayerBehaviour>();
        Vector3 center = item.transform.position;
        Vector3 exit = center;
        IIParam_Move move = item.InnerData.GetParam<IIParam_Move>();
        if (move != null && move.points.Count > 0)
        {
            List<Vector3> points = Helper.ToWorldPoints(item.transform, Helper.ToUnityVector3List(move.points));
            exit = points[points.Count - 1];
        }
        StartCoroutine(OnBlackHole(center, exit));
    }

    IEnumerator OnBlackHole(Vector3 center, Vector3 exit)
    {
        GameFlow.Instance.CurrentMode.invincible = true;
        pb.PawnContorl.enablePawnMove = false;

        Vector3 startPos = pb.transform.position;
        float t = 0f;
        while (t < 1f)
        {
            t += Time.deltaTime * 2f;
            pb.transform.position = Vector3.Lerp(startPos, center, t);
            pb.transform.localScale = Vector3.one * Mathf.Max(0f, 1f - t);
            yield return null;
        }

        pb.transform.position = exit;
        pb.transform.localScale = Vector3.one;
        pb.PawnContorl.enablePawnMove = true;
        pb.SetState((long)PlayerState.eFall);
        GameFlow.Instance.CurrentMode.invincible = false;
        Destroy(this);
    }
}
