/*
 * Carries the player along a slide path. Begin parents the player under a new mover object, stops
 * the player's own movement and rotation, switches the camera to ring-road follow on the mover,
 * and gives the mover a PathMoveControl. LateUpdate pins the player to the mover every frame.
 * OnEnd, called when the path finishes, restores movement and the camera, then removes the mover
 * and this component.
 */
using GameCommon;
using UnityEngine;

public class SlideControl : MonoBehaviour
{
    Transform moveTarget = null;
    UnitBehaviour pb;
    /// <summary>
    /// Must run in the frame the component is added, before its first LateUpdate, because
    /// LateUpdate reads pb.
    /// </summary>
    public void Begin(ScenceInteractItem item)
    {
        pb = gameObject.GetComponent<UnitBehaviour>();
        pb.PawnContorl.moveSpeed = 0;
        pb.PawnContorl.enablePawnRotation = false;
        pb.ringRoadState = true;
        moveTarget = new GameObject("Slide_Obj").transform;
        // The mover starts at the player's position, so reparenting with a zero local position
        // leaves the player where it was.
        moveTarget.position = pb.transform.position;
        pb.transform.parent = moveTarget;
        pb.transform.localPosition = Vector3.zero;
        FollowCameraBase.SetCamera(FollowCameraBase.CamType.RingRoad, moveTarget, 1.0f);

        //遵循Move逻辑
        var moveParam = item.InnerData.GetParam<IIParam_Move>();
        // Without an IIParam_Move nothing moves the mover, and OnEnd is not called from this
        // component.
        if (moveParam != null)
        {
            if (moveParam.moveMode == IIParam_Move.MoveModel.WhiteCat)
            {
                //新增用于路线运动脚本
                moveTarget.gameObject.AddComponent<PathMoveControl>().WhiteCatMove(moveParam.whiteCatKey, () =>
                {
                    OnEnd();
                }, true, item.transform);//使用路线进行移动
            }
            else
            {
                moveTarget.gameObject.AddComponent<PathMoveControl>().Move(moveParam, true, () =>
               {
                   OnEnd();
               });
            }
        }
    }

    void LateUpdate()
    {
        // The local x and z are zeroed and rotation is reset so the player rides exactly on the
        // mover. The local y may rise but is clamped at 0, so (0.3, -0.2, 1) becomes (0, 0, 0).
        var pos = pb.transform.localPosition;
        if (pos.y < 0)
        {
            pos.y = 0;
        }
        pos.x = 0;
        pos.z = 0;
        pb.transform.localPosition = pos;
        pb.transform.localRotation = Quaternion.identity;
    }

    void OnEnd()
    {
        // MoveDefault restores the movement that Begin zeroed.
        pb.PawnContorl.MoveDefault();
        pb.PawnContorl.enablePawnRotation = true;
        pb.transform.parent = null;
        pb.ringRoadState = false;
        FollowCameraBase.SetCamera(FollowCameraBase.CamType.Normal, pb.transform, 1.0f);

        Destroy(moveTarget.gameObject);
        // Destroy waits for the frame's end; disabled, LateUpdate no longer pins the unparented player.
        enabled = false;
        Destroy(this);
    }
}
