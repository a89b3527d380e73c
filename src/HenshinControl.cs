/*
 * Plays a timed transformation of the local player. It starts with a stand pose and the transform
 * animation, shows an effect at 0.6 seconds and swaps the model 0.2 seconds later. From 2.72
 * seconds the player runs invincible for 15 seconds. Then the original model, running state and
 * vulnerability return and the component removes itself.
 */
using System.Collections;
using UnityEngine;

public class HenshinControl : MonoBehaviour
{
    IEnumerator Start()
    {
        PlayerBehaviour pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        pb.SetState((long)PlayerState.eStand);
        pb.AnimStats.TransformAnimation(1f);
        yield return new WaitForSeconds(0.6f);
        EffectAssetManager.CreateEffect("bbt_bs_an01_all", pb.transform.position, f => {
            EffectAssetManager.DestroyEffect(f, 2.5f);
        });
        yield return new WaitForSeconds(0.2f);
        pb.ChangePlayerModel("role_xx_rabbit_bianshen");
        pb.AnimStats.TransformAnimation(0.4f);
        yield return new WaitForSeconds(1.92f);
        pb.SetState((long)PlayerState.eRun);
        GameFlow.Instance.CurrentMode.invincible = true;
        yield return new WaitForSeconds(15f);
        EffectAssetManager.CreateEffect("bbt_bs_xiaoshi_all", pb.transform, f => {
            EffectAssetManager.DestroyEffect(f, 1f); 
        });
        pb.ChangePlayerModel("role_xx_rabbit");
        pb.SetState((long)PlayerState.eRun);
        GameFlow.Instance.CurrentMode.invincible = false;
        Destroy(this);
    }
}
