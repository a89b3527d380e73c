/*
 * Spawns a diamond item 0.7 above and 1.6 ahead of this object, then removes it and this component
 * after about 2 seconds.
 */
using UnityEngine;

public class ProduceDiamondControl : MonoBehaviour
{
    private GameObject effectObj;

    private ScenceInteractItem Diamond;

    private float time;

    private float existTime = 2f;

    private void Start()
    {
        if (GameFlow.Instance.LocalPlayerObj)
        {
            EffectAssetManager.CreateEffect("effect_dianjin", GameFlow.Instance.LocalPlayerObj.transform, delegate(GameObject o)
            {
                effectObj = o;
            });
        }
        Vector3 pos = base.transform.position;
        Diamond = ScenceInteractObjectManager.Instance.CreatItem(GameCommon.InteractItemType.Diamond, new Vector3(pos.x, pos.y + 0.7f, pos.z + 1.6f), -1);
    }

    private void Update()
    {
        // The effect on the local player is destroyed in the first Update after its load callback
        // runs, so it lasts about one frame.
        if (effectObj)
        {
            Object.Destroy(effectObj);
        }
        time += Time.deltaTime;
        // Removal happens on the first frame past 2 s, and the diamond is destroyed only if it
        // still exists.
        if (time > existTime)
        {
            if (Diamond)
            {
                Object.Destroy(Diamond.gameObject);
            }
            Object.Destroy(this);
        }
    }
}
