using UnityEngine;

public class PondingControl : MonoBehaviour
{
    private PlayerBehaviour pb;

    private void Start()
    {
        pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
    }

    /// <summary>
    /// While in the puddle the runner's own update is disabled and it is forced into state 5.
    /// </summary>
    public void OnStepWater()
    {
        pb.JumpingFlag = -1;
        pb.SlideFlag = 0;
        pb.PerformTransition((long)PlayerState.eSlide);
        pb.enabled = false;
        EffectAssetManager.CreateEffect("organ_17_jishui_jianshui", pb.gameObject.transform.position, delegate(GameObject o)
        {
            EffectAssetManager.DestroyEffect(o, 0.1f);
        });
    }

    /// <summary>
    /// The 5 to 0 transition exists only for this call. The removal afterwards takes the event (0)
    /// before the state it leaves (5), so it drops that 5 to 0 transition and 0 to 5 stays.
    /// </summary>
    public void OutStepWater()
    {
        pb.enabled = true;
        pb.JumpingFlag = 0;
        pb.SlideFlag = 1;
        pb.AddTransition((long)PlayerState.eSlide, (long)PlayerState.eRun);
        pb.PerformTransition((long)PlayerState.eRun);
        pb.RemoveTransition((long)PlayerState.eRun, (long)PlayerState.eSlide);
    }
}
