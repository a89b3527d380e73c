using System.Collections;
using UnityEngine;

/// <summary>
/// A brick that crumbles a moment after the player steps on it.
/// </summary>
public class BrickDisintegrateControl : MonoBehaviour
{
    float delay = 0.3f;
    bool started = false;

    public void SetBrick()
    {
        if (started)
        {
            return;
        }
        started = true;
        StartCoroutine(OnBreak());
    }

    IEnumerator OnBreak()
    {
        yield return new WaitForSeconds(delay);
        EffectAssetManager.CreateEffect("zhuankuai_xiaoshi", transform.position, delegate(GameObject o)
        {
            EffectAssetManager.DestroyEffect(o, 1f);
        });
        InteractAssetManager.Instance.RecycleItem(GetComponent<ScenceInteractItem>());
    }
}
