/*
 * A timed shield or invincibility buff. Start sets the current mode's invincible flag and attaches
 * a shield effect to the player, Update counts up the elapsed time and removes this component once
 * existTime has passed, and OnDestroy clears the flag and the effect.
 */
using GameCommon;
using UnityEngine;

public class ShieldControl : MonoBehaviour
{
    /// <summary>
    /// Must be set before Start runs, for example right after AddComponent, because Start chooses
    /// the duration from it.
    /// </summary>
    public InteractItemType ControlType = InteractItemType.Shield;
    private float existTime = 5.0f;
    private float time;
    GameObject effectObj;

    void Start()
    {
        if (GameFlow.Instance.LocalPlayerObj)
        {
            if (ControlType == InteractItemType.Shield)
            {
                // For a shield, the duration is 5 seconds plus the current role's protection
                // bonus; a bonus of 2 gives 7 seconds. Invincible uses a fixed 6 seconds.
                existTime += RoleAssetmanager.Instance.GetProtectionPro(SaveDataManager.CurrentRoleID);
            }
            else if (ControlType == InteractItemType.Invincible)
            {
                existTime = 6;          
            }
            // The mode counts its holders, so when two of these overlap, the first one destroyed
            // leaves the runner invincible until the second ends.
            GameFlow.Instance.CurrentMode.invincible = true;
            // effectObj is set only when the callback runs, which is why OnDestroy checks it
            // before destroying the effect.
            EffectAssetManager.CreateEffect("effect_hudun_all", GameFlow.Instance.LocalPlayerObj.transform, o => { effectObj = o; }); 
        }
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time > existTime)
        {
            // Destroys only this component, not the player object.
            Destroy(this);
        }
    }

    void OnDestroy()
    {
        if (effectObj)
        {
            EffectAssetManager.DestroyEffect(effectObj);
        }

        if (GameFlow.Instance.CurrentMode != null)
        {
            GameFlow.Instance.CurrentMode.invincible = false;
        }
        AudioController.Instance.Stop(3);
    }
}
