/*
 * Loads effect prefabs from the effects folder through AssetLoader's queue and spawns them at a
 * position, under a transform, or at a named mount point on a player. At low quality only names in
 * includeList_Low are spawned by the first two CreateEffect overloads, and other names give the
 * callback an empty placeholder object. Two coin effects are rationed by coinEffectPool, which
 * PreLoadAsset resets to 6 and 4: spawning one takes a slot, and DestroyEffect gives the slot back
 * once its delay has passed.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 特效资源管理器
/// </summary>
public class EffectAssetManager : AssetBufferBase
{
    public static EffectAssetManager Instance { get; private set; }

    /// <summary>
    /// The effect names still shown at low quality. The list is filled in the static constructor
    /// before Instance is created.
    /// </summary>
    private static List<string> includeList_Low;

    static EffectAssetManager()
    {
        List<string> list = new List<string>();
        list.Add("BOSS_daodan_kongzhong");
        list.Add("BOSS_die _1");
        list.Add("BOSS_huoqiu");
        list.Add("BOSS_huoqiu_2");
        list.Add("cd_yongquan_all");
        list.Add("Hero_xitieshi");
        list.Add("effect_cw_gj");
        list.Add("Pet_gongji_1");
        list.Add("effect_dianjin");
        list.Add("effect_fuhuo");
        list.Add("effect_hudun_all");
        list.Add("ggtx_feixing_all");
        // Only the first coin effect is on the list, so at low quality coinEffectName2 gets the
        // placeholder.
        list.Add(coinEffectName1);
        list.Add("UI_tilizhi");
        list.Add("UI_tili_xiaohao");
        includeList_Low = list;
        Instance = new EffectAssetManager();
    }

    protected override void LoadAsset(string name, Action<UnityEngine.Object> callback, bool isUrgent, bool insertTop)
    {
        AssetLoader.Instance.LoadAssetAsy(name, AssetLoader.EffectPath, (o) =>
        {
            if (callback != null)
            {
                callback(o);
            }
        });
    }

    public static void DestroyEffect(GameObject obj, float t = 0)
    {
        if (obj == null)
        {
            return;
        }
        // The pool key is the instance name with "(Clone)" removed, so a renamed instance does not
        // return its slot.
        string poolKey = obj.name.Replace("(Clone)", string.Empty);
        if (poolKey.Equals(coinEffectName1) || poolKey.Equals(coinEffectName2))
        {
            // The slot is given back when the timer fires after t seconds, the same delay Destroy
            // uses to remove the object.
            CustomerUpdateMono.Instance.SetTimer(t, () =>
            {
                Instance.coinEffectPool[poolKey]++;
            });
        }
        GameObject.Destroy(obj, t);
    }

    public static void CreateEffect(string name, Vector3 pos, Action<GameObject> callback = null)
    {
        if (RuntimeGlobalValue.QALevel==RuntimeGlobalValue.QualityLevel.Low && !includeList_Low.Contains(name))
        {
            // The placeholder is named "Empty_Effect" and is the caller's to destroy.
            if (callback != null)
                callback(new GameObject("Empty_Effect"));
            return;
        }
        if (name.Equals(coinEffectName1) || name.Equals(coinEffectName2))
        {
            // With no slot left the request is dropped and the callback is never called, for
            // example a seventh coinEffectName1 effect while six are still alive.
            if (Instance.coinEffectPool[name] <= 0)
            {
                return;
            }
            else
            {
                Instance.coinEffectPool[name]--;
            }
        }
        Instance.GetAsset(name, (o) =>
        {
            // A null asset is logged, and nothing is made.
            if (o == null)
            {
                // The log message is only the effect name.
                Debug.LogError(name);
                return;
            }

            // Spawned in world space at pos with no rotation and no parent.
            GameObject go = GameObject.Instantiate(o, pos, Quaternion.identity) as GameObject;
            if (callback != null)
            {
                callback(go);
            }
        }, false);
    }

    /// <summary>
    /// This overload is not capped by coinEffectPool, but a coin effect created here still takes a
    /// slot, which DestroyEffect gives back.
    /// </summary>
    public static void CreateEffect(string name, Transform parent, Action<GameObject> callback = null)
    {
        if (RuntimeGlobalValue.QALevel == RuntimeGlobalValue.QualityLevel.Low && !includeList_Low.Contains(name))
        {
            if (callback != null)
                callback(new GameObject("Empty_Effect"));
            return;
        }
        if (name.Equals(coinEffectName1) || name.Equals(coinEffectName2))
        {
            Instance.coinEffectPool[name]--;
        }
        Instance.GetAsset(name, (o) =>
        {
            if (o == null)
            {
                return;
            }
            GameObject go = GameObject.Instantiate(o) as GameObject;
            go.transform.parent = parent;
            // The local position is copied from the prefab's own position, so an offset set in the
            // prefab is kept relative to the new parent.
            go.transform.localPosition = (o as GameObject).transform.localPosition;
            go.transform.localRotation = Quaternion.identity;
            if (callback != null)
            {
                callback(go);
            }
        }, false);

    }

    /// <summary>
    /// Skips the quality and coin checks. The mount point is found by the enum name on the player,
    /// for example "mp_back"; if no such child exists the effect goes under the player root, always
    /// at zero local offset.
    /// </summary>
    public static void CreateEffect(string name, PlayerMountPoint pmp, Transform player, Action<GameObject> callback = null)
    {
        Instance.GetAsset(name, (o) =>
        {
            if (o == null)
            {
                return;
            }
            GameObject go = GameObject.Instantiate(o) as GameObject;
            Transform parent = Helper.FindChildByName(player, pmp.ToString());
            if (parent != null)
            {
                go.transform.parent = parent;
            }
            else
            {
                go.transform.parent = player;
            }
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            if (callback != null)
            {
                callback(go);
            }
        }, false);

    }

    public IEnumerator PreLoadAsset()
    {
        GameObject[] effects = Resources.LoadAll<GameObject>(AssetLoader.EffectPath);
        foreach (GameObject go in effects)
        {
            GetAsset(go.name);
        }
        // The pool is reset after the prefab requests are queued.
        coinEffectPool.Clear();
        coinEffectPool[coinEffectName1] = 6;
        coinEffectPool[coinEffectName2] = 4;
        // The wait is loadInterval times the prefab count, for example 200 prefabs give 2 seconds,
        // while the loads themselves run on the loader's queue.
        yield return new WaitForSeconds(AssetLoader.loadInterval * effects.Length);
    }

    public enum PlayerMountPoint
    {
        mp_back,
    }

    /// <summary>
    /// Remaining spawn slots for each coin effect name; it holds keys only after PreLoadAsset has
    /// run.
    /// </summary>
    public Dictionary<string,int> coinEffectPool = new Dictionary<string, int>();

    const string coinEffectName1 = "paoku_eat_jinbi_effect_01_all";

    const string coinEffectName2 = "Effect_chijinbi_piao";
}
