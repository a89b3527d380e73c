/*
 * A timed speed boost on the local player. Start raises the travel-time state's speedFactor, adds
 * an effect, turns on the turbo camera and adds a magnet that covers every road. Update counts
 * existTime down and also ends the boost at once in the EndlessMode or LevelMode state. OnDestroy
 * undoes each of these steps.
 */
using GameCommon;
using UnityEngine;

public class SpeedupControl : MonoBehaviour
{
    GameObject effectObj;
    PlayerBehaviour pb;
    P_TravelTimeState state;
    private float existTime = 1.0f;
    MagnetControl _MagnetControl;

    /// <summary>
    /// Overrides the 1-second default, so "2.5" gives 2.5 seconds. float.Parse uses the current
    /// culture and throws on text that is not a number.
    /// </summary>
    public void Begin(string time)
    {
        if (!string.IsNullOrEmpty(time))
        {
            existTime = float.Parse(time);
        }
    }

    void Start()
    {
        pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        // Requires the TravelTimeState entry to be a P_TravelTimeState; otherwise the increment
        // below throws.
        state = pb.GetState(PawnState.TravelTimeState) as P_TravelTimeState;
        // Each instance adds one and removes one, so overlapping boosts stack and unwind
        // independently.
        state.speedFactor++;
        EffectAssetManager.CreateEffect("hudun_01", pb.transform, o => { effectObj = o; });
        RuntimeGlobalValue.FollowCamera.targetTurboMode = true;
        // The magnet belongs to this boost and is destroyed with it in OnDestroy.
        _MagnetControl = pb.gameObject.AddComponent<MagnetControl>();
        _MagnetControl.allRoad = true;
    }

    void Update()
    {
        existTime -= Time.deltaTime;
        if (existTime < 0)
        {
            Destroy(this);
        }

        if(GameFlow.Instance.CurrentState == StateType.EndlessMode)
        {
            Destroy(this);
        }
        if (GameFlow.Instance.CurrentState == StateType.LevelMode)
        {
            Destroy(this);
        }
    }

    void OnDestroy()
    {
        EffectAssetManager.DestroyEffect(effectObj);
        state.speedFactor--;
        // Another boost still running keeps the turbo camera on.
        if (System.Array.FindAll(pb.GetComponents<SpeedupControl>(), s => s != this).Length == 0)
        {
            RuntimeGlobalValue.FollowCamera.targetTurboMode = false;
        }
        if (_MagnetControl)
        {
            Destroy(_MagnetControl);
        }
    }
}
