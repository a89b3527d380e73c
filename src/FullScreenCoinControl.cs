/*
 * Sweeps nearby interactable items into the player in one burst, then removes itself. Start plays
 * a sound and a short effect on the local player and gathers colliders in a sphere around this
 * object. It turns silver and copper coins, monsters and missiles into plain coins, then sends
 * each qualifying item flying to this transform. On arrival each item reaches the player through
 * the OnMeetScenceInteractItem message.
 */
using UnityEngine;

public class FullScreenCoinControl : MonoBehaviour
{
    Collider[] colliders;
    ScenceInteractItem item;
    float radius = 5;
    
    void Start()
    {
        if (GameFlow.Instance.LocalPlayerObj)
        {
            AudioController.Instance.Play(GameCommon.SoundID.FullScreenCoins, false, 3);
            EffectAssetManager.CreateEffect("effect_dianjin", GameFlow.Instance.LocalPlayerObj.transform, f => {
                EffectAssetManager.DestroyEffect(f, 2);
            });
            
            // Shifting 1 by the layer id builds a bitmask that limits the overlap query to the
            // interactable layer.
            int layerMask = 1 << GlobalEnumDefine.LayerIdForScenceInteract;
            colliders = Physics.OverlapSphere(this.transform.position, radius, layerMask);
            foreach (Collider c in colliders)
            {
                item = c.GetComponent<ScenceInteractItem>();
                // Items that already carry FlyObjControl are already flying toward the player, so
                // they are not started twice.
                if (item != null && c.GetComponent<FlyObjControl>() == null)
                {
                    if (item.InnerData.type == GameCommon.InteractItemType.SilverCoin
                        || item.InnerData.type == GameCommon.InteractItemType.CopperCoin
                        || item.InnerData.type == GameCommon.InteractItemType.SmallMonster
                        || item.InnerData.type == GameCommon.InteractItemType.BigMonster
                        || item.InnerData.type == GameCommon.InteractItemType.Missile
                        || item.InnerData.type == GameCommon.InteractItemType.Coin
                        || item.InnerData.type == GameCommon.InteractItemType.BigCoin
                        || item.InnerData.type == GameCommon.InteractItemType.Diamond)
                    {
                        if (item.InnerData.type != GameCommon.InteractItemType.Coin 
                            && item.InnerData.type != GameCommon.InteractItemType.BigCoin 
                            && item.InnerData.type != GameCommon.InteractItemType.Diamond)
                        {
                            item.ChangeItemType(GameCommon.InteractItemType.Coin, 0);
                        }

                        DoFly(item);
                    }
                }
            }
        }

        // Removes only this component; the whole sweep happens in this one Start call, even when
        // there is no local player.
        Destroy(this);
    }

    void DoFly(ScenceInteractItem si)
    {
        // With the collider off, later overlap queries no longer find the item while it flies.
        si.collider.enabled = false;
        si.gameObject.AddComponent<FlyObjControl>().StartMove(transform, 0.25f, () =>
        {
            GameFlow.Instance.LocalPlayerObj.SendMessage("OnMeetScenceInteractItem", si, SendMessageOptions.DontRequireReceiver);
        });
    }
}
