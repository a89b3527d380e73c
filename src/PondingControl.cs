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
        pb.PerformTransition(5L);
        pb.enabled = false;
        EffectAssetManager.CreateEffect("organ_17_jishui_jianshui", pb.gameObject.transform.position, delegate(GameObject o)
        {
            EffectAssetManager.DestroyEffect(o, 0.1f);
        });
    }

    /// <summary>
    /// The 5 to 0 transition exists only for this call. The removal afterwards is for 0 to 5, so
    /// the 5 to 0 transition is the one left registered.
    /// </summary>
    public void OutStepWater()
    {
        pb.enabled = true;
        pb.JumpingFlag = 0;
        pb.SlideFlag = 1;
        pb.AddTransition(5L, 0L);
        pb.PerformTransition(0L);
        pb.RemoveTransition(0L, 5L);
    }
}
