using UnityEngine;

/// <summary>
/// Start sprint bought before the run: the player runs faster for a few seconds. While it is on,
/// monsters and blocks are knocked away and a death is revived for free (G_BaseMode, P_DeadState).
/// </summary>
public class StartSprintControl : MonoBehaviour
{
    float existTime = 5f;
    float addSpeed = 6f;
    GameObject effectObj;
    PlayerBehaviour pb;

    void Start()
    {
        pb = GetComponent<PlayerBehaviour>();
        pb.PawnContorl.moveSpeed += addSpeed;
        EffectAssetManager.CreateEffect("hudun_01", pb.transform, o => { effectObj = o; });
        RuntimeGlobalValue.FollowCamera.targetTurboMode = true;
        UIManager.UIEventNotify(UIEventType.ShowLogoEffect, "加速前进");
    }

    void Update()
    {
        existTime -= Time.deltaTime;
        if (existTime < 0)
        {
            Destroy(this);
        }
    }

    void OnDestroy()
    {
        if (effectObj)
        {
            EffectAssetManager.DestroyEffect(effectObj);
        }
        // A revive after a death resets the speed itself, so taking the boost off is harmless then.
        if (pb)
        {
            pb.PawnContorl.moveSpeed -= addSpeed;
        }
        if (RuntimeGlobalValue.FollowCamera)
        {
            RuntimeGlobalValue.FollowCamera.targetTurboMode = false;
        }
    }
}
