/*
 * Pulls coins, gems and several pickups toward the player for a limited time. Start extends the 6
 * second lifetime by the role's magnet bonus and attaches the magnet effect. OnUpdate repeats
 * every 0.02 seconds, gathers matching items in a sphere around this object and flies them here;
 * each reaches the player on arrival. With allRoad set, the component keeps running after its time
 * is up.
 */
using UnityEngine;

public class MagnetControl : MonoBehaviour
{
    float existTime = 6f;
    /// <summary>
    /// Travel mode widens the pull sphere from 2.5 to 8 units; the value is read on every poll, so
    /// a state change takes effect at the next poll.
    /// </summary>
    float radius
    {
        get
        {
            return GameFlow.Instance.CurrentState == StateType.TravelMode ? 8f : 2.5f;
        }
    }
    float time = 0;
    GameObject effectObj;
    public bool allRoad;
    Collider[] colliders;
    ScenceInteractItem item;
    int count;

    void Start()
    {
        if (GameFlow.Instance.LocalPlayerObj)
        {
            existTime += RoleAssetmanager.Instance.GetMagneticPro(SaveDataManager.CurrentRoleID);
        }
       
        EffectAssetManager.CreateEffect("Hero_xitieshi", GameFlow.Instance.LocalPlayerObj.transform, o => { effectObj = o; });
        InvokeRepeating("OnUpdate", 0f, 0.02f);
    }

    void OnUpdate()
    {
        int layerMask = 1 << GlobalEnumDefine.LayerIdForScenceInteract;
        colliders = Physics.OverlapSphere(this.transform.position, radius, layerMask);
        count = colliders.Length;
        for (int i = 0; i < count; i++)
        {
            item = colliders[i].GetComponent<ScenceInteractItem>();
            if (item != null && colliders[i].GetComponent<FlyObjControl>() == null)
            {
                if (item.InnerData.type == GameCommon.InteractItemType.Coin
                    || item.InnerData.type == GameCommon.InteractItemType.SilverCoin
                    || item.InnerData.type == GameCommon.InteractItemType.CopperCoin
                    || item.InnerData.type == GameCommon.InteractItemType.FullScreenCoin
                    || item.InnerData.type == GameCommon.InteractItemType.BigCoin
                    || item.InnerData.type == GameCommon.InteractItemType.Diamond
                    || item.InnerData.type == GameCommon.InteractItemType.Magnet
                    || item.InnerData.type == GameCommon.InteractItemType.GoldConverter
                    || item.InnerData.type == GameCommon.InteractItemType.Shield
                    || item.InnerData.type == GameCommon.InteractItemType.Gem)
                {
                    DoFly(item);
                }
            }
        }

        // Time advances by the repeat interval, not frame time: 6 seconds plus a 2 second bonus
        // ends after about 400 calls.
        time += 0.02f;

        if (time > existTime)
        {
            // allRoad only skips removal, so polling goes on until the component is destroyed some
            // other way.
            if (allRoad)
            {
                return;
            }
            else
                Destroy(this);
        }
    }

    void DoFly(ScenceInteractItem si)
    {
        si.collider.enabled = false;
        si.gameObject.AddComponent<FlyObjControl>().StartMove(transform, 0f, 0.25f, () =>
            {
                GameFlow.Instance.LocalPlayerObj.SendMessage("OnMeetScenceInteractItem", si, SendMessageOptions.DontRequireReceiver);
            });
    }

    void OnDestroy()
    {
        // The effect is created asynchronously and may not exist yet, so it is checked before
        // removal.
        if (effectObj)
        {
            EffectAssetManager.DestroyEffect(effectObj, 0f);
        }
    }
}
