/*
 * Turns silver and copper coins ahead of the player into plain coins for a limited time. Start
 * extends the 20 second lifetime by the role's bonus, attaches the magnet effect and runs OnUpdate
 * every 0.02 seconds. Each run casts a ray straight down from 100 units above and 3 units ahead,
 * converting matching items it hits with a brief effect. The component removes itself once the
 * time is up.
 */
using UnityEngine;

public class GoldConverterControl : MonoBehaviour
{
    float existTime = 20f;
    float time = 0;
    float radius = 1.5f;
    GameObject effectObj;
    RaycastHit[] hits;
    ScenceInteractItem item;
    
    void Start()
    {
        if(GameFlow.Instance.LocalPlayerObj)
        {
            existTime += RoleAssetmanager.Instance.GetTouchCoinPro(SaveDataManager.CurrentRoleID);
        }
        
        EffectAssetManager.CreateEffect("Hero_xitieshi", GameFlow.Instance.LocalPlayerObj.transform, o => { effectObj = o; });
        InvokeRepeating("OnUpdate", 0f, 0.02f);
    }

    void OnUpdate()
    {
        int layerMask = 1 << GlobalEnumDefine.LayerIdForScenceInteract;
        // Starting 100 units up and reaching 10000 units down, the ray collects every interactable
        // item in the column below.
        hits = Physics.RaycastAll(this.transform.position + new Vector3(0, 100f, 3), Vector3.down, 10000f, layerMask);
        foreach (RaycastHit h in hits)
        {
            item = h.transform.gameObject.GetComponent<ScenceInteractItem>();
            if (item != null)
            {
                if (item.InnerData.type == GameCommon.InteractItemType.SilverCoin 
                    || item.InnerData.type == GameCommon.InteractItemType.CopperCoin)
                {
                    if (item.InnerData.type != GameCommon.InteractItemType.Coin)
                    {
                        EffectAssetManager.CreateEffect("dianjin_effect", item.transform.position, f => {
                            EffectAssetManager.DestroyEffect(f, 0.3f);
                        });
                        item.ChangeItemType(GameCommon.InteractItemType.Coin, 0);
                    }
                }
            }
        }

        // Time advances by the fixed repeat interval rather than frame time; at 0.02 per call, 20
        // seconds take about 1000 calls.
        time += 0.02f;

        // Removal also waits until the asynchronously created effect exists, and OnDestroy then
        // removes that effect.
        if (time > existTime && effectObj)
        {
            Destroy(this);
        }
    }

    void OnDestroy()
    {
        EffectAssetManager.DestroyEffect(effectObj, 0f);
        CancelInvoke("OnUpdate");
    }
}
