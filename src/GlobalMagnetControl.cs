/*
 * Acts as a magnet with no time limit. Start attaches the magnet effect to the local player and
 * polls every 0.05 seconds. Each poll pulls coins, full-screen coins and diamonds within 1.5 units
 * of this object toward it, and each one reaches the player on arrival.
 */
using UnityEngine;

public class GlobalMagnetControl : MonoBehaviour
{
    float radius = 1.5f;
    public GameObject effectObj;
    Collider[] colliders;
    ScenceInteractItem item;

    void Start()
    {
        EffectAssetManager.CreateEffect("Hero_xitieshi", GameFlow.Instance.LocalPlayerObj.transform, o => { effectObj = o; });
        InvokeRepeating("OnUpdate", 0f, 0.05f);
    }

    void OnUpdate()
    {
        int layerMask = 1 << GlobalEnumDefine.LayerIdForScenceInteract;
        colliders = Physics.OverlapSphere(this.transform.position, radius, layerMask);
        foreach (Collider c in colliders)
        {
            item = c.GetComponent<ScenceInteractItem>();
            // An existing FlyObjControl means the item is already being pulled, so it is not
            // restarted.
            if (item != null && c.GetComponent<FlyObjControl>() == null)
            {
                if (item.InnerData.type == GameCommon.InteractItemType.Coin
                    || item.InnerData.type == GameCommon.InteractItemType.SilverCoin
                    || item.InnerData.type == GameCommon.InteractItemType.CopperCoin
                    || item.InnerData.type == GameCommon.InteractItemType.FullScreenCoin
                    || item.InnerData.type == GameCommon.InteractItemType.BigCoin
                    || item.InnerData.type == GameCommon.InteractItemType.Diamond)
                {
                    DoFly(item);
                }
            }
        }
    }

    void DoFly(ScenceInteractItem si)
    {
        // With the collider off, later polls no longer find the item while it flies.
        si.collider.enabled = false;
        si.gameObject.AddComponent<FlyObjControl>().StartMove(transform, 0f, 0.25f, () =>
        {
            GameFlow.Instance.LocalPlayerObj.SendMessage("OnMeetScenceInteractItem", si, SendMessageOptions.DontRequireReceiver);
        });
    }
}
