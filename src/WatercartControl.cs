using GameCommon;
using UnityEngine;

/// <summary>
/// A cart on the water moving along its move path; a player standing on it is carried along.
/// </summary>
public class WatercartControl : MonoBehaviour
{
    PlayerBehaviour pb;
    bool carry = false;
    Vector3 lastPos;

    void Start()
    {
        pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        lastPos = transform.position;
        IIParam_Move move = GetComponent<ScenceInteractItem>().InnerData.GetParam<IIParam_Move>();
        if (move != null)
        {
            gameObject.AddComponent<PathMoveControl>().Move(move);
        }
    }

    public void OnStepCart()
    {
        carry = true;
    }

    public void OutStepCart()
    {
        carry = false;
    }

    void LateUpdate()
    {
        if (carry && pb)
        {
            pb.transform.position += transform.position - lastPos;
        }
        lastPos = transform.position;
    }
}
