using UnityEngine;

/// <summary>
/// Follow camera of the run. It keeps an offset and a rotation relative to the followed target
/// (lookAtTarget) and sets itself as RuntimeGlobalValue.FollowCamera while it exists.
/// </summary>
public class FollowCameraBase : MonoBehaviour
{
    public enum CamType
    {
        Normal,
        Boss,
        RingRoad,
        Reward,
    }

    /// <summary>
    /// Side view: the track runs along z, the camera stands at +x and looks back along -x.
    /// </summary>
    public static Vector3 camPos_Normal = new Vector3(7.5f, 1.8f, 2.5f);
    public static Vector3 camRot_Normal = new Vector3(5f, -90f, 0f);

    static Vector3 camPos_Boss = new Vector3(9f, 2.5f, 3f);
    static Vector3 camRot_Boss = new Vector3(8f, -90f, 0f);
    static Vector3 camPos_Reward = new Vector3(7.5f, 1.45f, 2f);
    static Vector3 camRot_Reward = new Vector3(0f, -90f, 0f);

    public bool enableFollow = true;
    /// <summary>
    /// The followed target; null stops the following and leaves the camera where it is.
    /// </summary>
    public Transform lookAtTarget;
    public bool targetTurboMode = false;

    /// <summary>
    /// Wanted offset and rotation; the used ones move towards them by smooth each frame.
    /// </summary>
    public Vector3 posOffset = camPos_Normal;
    public Vector3 rotOffset = camRot_Normal;

    protected Vector3 curPos = camPos_Normal;
    protected Quaternion curRot = Quaternion.Euler(camRot_Normal);
    protected float smooth = 1f;
    /// <summary>
    /// RingRoad turns the offset with the target, so the camera goes round with it.
    /// </summary>
    protected bool followRotation = false;
    float turbo = 0f;

    protected virtual void Awake()
    {
        RuntimeGlobalValue.FollowCamera = this;
    }

    protected virtual void OnDestroy()
    {
        if (RuntimeGlobalValue.FollowCamera == this)
        {
            RuntimeGlobalValue.FollowCamera = null;
        }
    }

    /// <summary>
    /// Points the current follow camera at target with the preset of type. A time above 0 blends
    /// the offset over about that many seconds; 0 snaps. It also enables the camera again.
    /// </summary>
    public static void SetCamera(CamType type, Transform target, float time = 0f)
    {
        FollowCameraBase cam = RuntimeGlobalValue.FollowCamera;
        if (cam == null)
        {
            return;
        }

        cam.enabled = true;
        cam.followRotation = type == CamType.RingRoad;
        float s = time > 0f ? Mathf.Clamp01(Time.deltaTime * 3f / time) : 1f;
        switch (type)
        {
            case CamType.Boss:
                cam.FixCamera(camPos_Boss, camRot_Boss, target, s);
                break;
            case CamType.Reward:
                cam.FixCamera(camPos_Reward, camRot_Reward, target, s);
                break;
            default:
                cam.FixCamera(camPos_Normal, camRot_Normal, target, s);
                break;
        }
    }

    /// <summary>
    /// Sets the offset, rotation and target; smooth is the share of the way moved per frame (1 =
    /// at once).
    /// </summary>
    public void FixCamera(Vector3 pos, Vector3 rot, Transform target, float smooth = 1f)
    {
        posOffset = pos;
        rotOffset = rot;
        lookAtTarget = target;
        this.smooth = smooth;
        if (smooth >= 1f)
        {
            curPos = pos;
            curRot = Quaternion.Euler(rot);
        }
    }

    protected virtual void LateUpdate()
    {
        if (!enableFollow || lookAtTarget == null)
        {
            return;
        }

        curPos = Vector3.Lerp(curPos, posOffset, smooth);
        curRot = Quaternion.Slerp(curRot, Quaternion.Euler(rotOffset), smooth);
        // The turbo camera pulls back by up to 30% while a boost runs.
        turbo = Mathf.MoveTowards(turbo, targetTurboMode ? 1f : 0f, Time.deltaTime * 2f);

        Vector3 offset = curPos * (1f + 0.3f * turbo);
        Quaternion rot = curRot;
        if (followRotation)
        {
            offset = lookAtTarget.rotation * offset;
            rot = lookAtTarget.rotation * rot;
        }
        Place(lookAtTarget.position, offset, rot);
    }

    protected virtual void Place(Vector3 targetPos, Vector3 offset, Quaternion rot)
    {
        transform.position = targetPos + offset;
        transform.rotation = rot;
    }
}
