using System.Collections;
using GameCommon;
using UnityEngine;

/// <summary>
/// Camera moves of the run. Statically it plays one of the camera clips (CA_*) on the run camera;
/// as a component on the run camera it plays a CameraAnimation item: after its delay the follow
/// offset blends to the item's view, holds for its duration and blends back.
/// </summary>
public class CameraControl : MonoBehaviour
{
    public enum CANames
    {
        CA_Begin,
        CA_Dead,
        CA_Static,
    }

    /// <summary>
    /// Plays the clip of that name on the run camera's Animation; a camera without the clip does
    /// nothing.
    /// </summary>
    public static void BeginCA(CANames name)
    {
        if (!RuntimeGlobalValue.FollowCameraObj)
        {
            return;
        }

        Animation anim = RuntimeGlobalValue.FollowCameraObj.GetComponentInChildren<Animation>();
        if (anim != null && anim[name.ToString()] != null)
        {
            anim.Play(name.ToString());
        }
    }

    public void Begin(ScenceInteractItem item)
    {
        IIParam_Camera param = item.InnerData.GetParam<IIParam_Camera>();
        if (param == null || RuntimeGlobalValue.FollowCamera == null)
        {
            Destroy(this);
            return;
        }

        // AlwaysFollow only smooths the height; leaving the item turns it off again (G_BaseMode).
        if (param.cameraMode == IIParam_Camera.CameraMode.AlwaysFollow)
        {
            FollowCamera_Normal cam = RuntimeGlobalValue.FollowCamera as FollowCamera_Normal;
            if (cam)
            {
                cam.ForceSmoothY = true;
            }
            Destroy(this);
            return;
        }

        StartCoroutine(OnCamera(param));
    }

    IEnumerator OnCamera(IIParam_Camera param)
    {
        FollowCameraBase cam = RuntimeGlobalValue.FollowCamera;
        yield return new WaitForSeconds(param.delay);

        Vector3 oldPos = cam.posOffset;
        Vector3 oldRot = cam.rotOffset;
        Vector3 newPos = oldPos;
        Vector3 newRot = oldRot;
        switch (param.cameraMode)
        {
            case IIParam_Camera.CameraMode.ZoomIn:
                newPos = oldPos - oldPos.normalized * param.zoomDis;
                break;
            case IIParam_Camera.CameraMode.ZoomOut:
                newPos = oldPos + oldPos.normalized * param.zoomDis;
                break;
            case IIParam_Camera.CameraMode.ChangePostion:
                newPos = Helper.ToUnityVector3(param.targetPos);
                break;
            case IIParam_Camera.CameraMode.ChangeAngle:
                newRot = Helper.ToUnityVector3(param.targetRot);
                break;
            case IIParam_Camera.CameraMode.PathMove:
                newPos = Helper.ToUnityVector3(param.targetPos);
                newRot = Helper.ToUnityVector3(param.targetRot);
                break;
        }

        yield return StartCoroutine(Blend(cam, oldPos, oldRot, newPos, newRot, param.fadeTime));
        yield return new WaitForSeconds(param.duration);
        yield return StartCoroutine(Blend(cam, newPos, newRot, oldPos, oldRot, param.revertTime));

        Destroy(this);
    }

    /// <summary>
    /// Linear blend of the follow offset; a time of 0 or less sets the end at once.
    /// </summary>
    IEnumerator Blend(FollowCameraBase cam, Vector3 fromPos, Vector3 fromRot, Vector3 toPos, Vector3 toRot, float time)
    {
        float t = 0f;
        while (t < time && cam)
        {
            t += Time.deltaTime;
            float k = Mathf.Clamp01(t / time);
            cam.FixCamera(Vector3.Lerp(fromPos, toPos, k), Vector3.Lerp(fromRot, toRot, k), cam.lookAtTarget);
            yield return null;
        }

        if (cam)
        {
            cam.FixCamera(toPos, toRot, cam.lookAtTarget);
        }
    }
}
