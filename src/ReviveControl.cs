/*
 * Revives a dead unit at a revive point chosen from the scene. SetRevive attaches the component
 * and fills its fields, and Start picks the point and runs setPosition. setPosition points the
 * camera at a marker object there, plays the revive effect and after 1 s branches on the type.
 * Relay and Ghost hand the marker to RelayControl or GhostControl and remove this component.
 * Diamond revives the same owner on the spot with a shield and removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ReviveControl : MonoBehaviour
{
    public enum ReviveType
    {
        Relay,
        Ghost,
        Diamond
    }

    public UnitBehaviour owner;

    public Vector3 deadPos;

    public ReviveType type;

    private Vector3 revivePoint;

    public static void SetRevive(UnitBehaviour owner, ReviveType type, Vector3 deadPos, GameObject overrideObj = null)
    {
        // With overrideObj set, the component goes on that object instead of the owner, so
        // base.gameObject in setPosition is that object.
        ReviveControl reviveControl = ((!(overrideObj == null)) ? overrideObj.AddComponent<ReviveControl>() : owner.gameObject.AddComponent<ReviveControl>());
        reviveControl.owner = owner;
        reviveControl.deadPos = deadPos;
        reviveControl.type = type;
    }

    private void Start()
    {
        List<Vector3> points = ScenceInteractObjectManager.Instance.revivePoints;
        Vector3 point = Vector3.zero;
        if (points.Count > 0)
        {
            // This picks the nearest revive point ahead of deadPos, or the nearest behind it if none
            // is ahead. If the list is empty the point stays at the origin.
            List<Vector3> ahead = points.FindAll((Vector3 c) => c.z > deadPos.z);
            // Example: with points at z 10, 30 and 50 and deadPos.z 35, only 50 is ahead, so 50 is
            // chosen; with deadPos.z 60 none is ahead, so the largest z, 50, is used.
            point = ahead.Count > 0 ? ahead.OrderBy((Vector3 c) => c.z).ToList()[0] : points.OrderBy((Vector3 c) => c.z).Last();
        }
        revivePoint = point;
        StartCoroutine("setPosition");
    }

    private IEnumerator setPosition()
    {
        owner.PawnContorl.fallSpeed = 0f;
        owner.PawnContorl.SetRotation(0f, false);
        // The marker carries a CharacterController and gives the camera a target at the point
        // before any unit stands there.
        GameObject reviveTrs = new GameObject("复活位置");
        reviveTrs.transform.position = revivePoint;
        reviveTrs.AddComponent<CharacterController>();
        FollowCameraBase.SetCamera(FollowCameraBase.CamType.Normal, reviveTrs.transform, 0f);
        (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = true;
        EffectAssetManager.CreateEffect("effect_fuhuo", revivePoint, delegate(GameObject o)
        {
            EffectAssetManager.DestroyEffect(o, 3.3f);
        });
        yield return new WaitForSeconds(1f);
        switch (type)
        {
            case ReviveType.Relay:
                // The marker passes to the next component, and RelayControl destroys it later;
                // Destroy(this) takes effect at the end of the frame.
                base.gameObject.AddComponent<RelayControl>().BeginToRelay(reviveTrs);
                UnityEngine.Object.Destroy(this);
                break;
            case ReviveType.Ghost:
                base.gameObject.AddComponent<GhostControl>().BeginToGhost(reviveTrs);
                UnityEngine.Object.Destroy(this);
                break;
            case ReviveType.Diamond:
                // Repeats RelayControl's placement steps on the existing owner, without the
                // collider change or the endless-mode resume.
                owner.gameObject.AddComponent<FullScreenCoinControl>();
                owner.transform.position = revivePoint;
                yield return new WaitForSeconds(1.5f);
                UnityEngine.Object.Destroy(reviveTrs);
                owner.gameObject.AddComponent<ShieldControl>().ControlType = GameCommon.InteractItemType.Shield;
                (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = false;
                FollowCameraBase.SetCamera(FollowCameraBase.CamType.Normal, owner.transform, 0f);
                owner.PawnContorl.enablePawnMove = true;
                owner.SetState((long)PlayerState.eRun);
                owner.PawnContorl.MoveDefault(-1f);
                yield return null;
                UnityEngine.Object.Destroy(this);
                break;
        }
    }
}
