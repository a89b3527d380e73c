/*
 * Runs a timed ghost revival of the local player. BeginToGhost must be called first. It stores the
 * revive point and player, adds the role's bonus to the lifetime, updates ghost-item counters and
 * task and achievement events, swaps the player's materials to the ghost material and starts
 * OnGhost. OnGhost moves the player, restores control and kills the player when the time runs out.
 * Destroying the component puts the materials, invincibility and the ghost flag back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GhostControl : MonoBehaviour
{
    GameObject revivePoint;
    /// <summary>
    /// Base lifetime in seconds; BeginToGhost adds the role's bonus, so a bonus of 5 gives 15
    /// seconds of ghost time.
    /// </summary>
    float existTime = 10f;
    float time = 0;
    PlayerBehaviour pb;

    public void BeginToGhost(GameObject rPos)
    {
        revivePoint = rPos;
        pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        existTime += RoleAssetmanager.Instance.GetGhostDrugPro(SaveDataManager.CurrentRoleID);
        SaveDataManager.GhostDrugProCount--;
        SaveDataManager.UseGhostDrug++;
        AudioController.Instance.Play(GameCommon.SoundID.Revive, false, 2);
        pb.RelayOrGhostState = true;
        ChangeMaterial(true);
        GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.UseGhost, 1);
        GlobalEvent.NotifyAchieveChanged(GameCommon.AchieveData.eAchieveConditionType.BuyGhostProp, 1);
        StartCoroutine("OnGhost");
    }

    IEnumerator OnGhost()
    {
        // The sweep's Start runs after this coroutine step, so it is centered on the player
        // already moved to the revive point on the next line.
        pb.gameObject.AddComponent<FullScreenCoinControl>();
        pb.transform.position = revivePoint.transform.position;
        yield return new WaitForSeconds(1.5f);
        Destroy(revivePoint);
        GameFlow.Instance.CurrentMode.invincible = true;
        (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = false;
        FollowCameraBase.SetCamera(FollowCameraBase.CamType.Normal, pb.transform, 0f);
        pb.PawnContorl.enablePawnMove = true;
        pb.SetState((long)PlayerState.eRun);
        pb.PawnContorl.MoveDefault(-1f);
        // Counts down in frame time; after the 1.5 second wait above, the ghost lasts existTime
        // more seconds.
        while (existTime > 0)
        {
            existTime -= Time.deltaTime;
            yield return null;
        }
        pb.Dead();
        Destroy(this);
    }

    void OnDestroy()
    {
        ChangeMaterial(false);
        GameFlow.Instance.CurrentMode.invincible = false;
        pb.RelayOrGhostState = false;
    }

    static Material changeTarget;
    /// <summary>
    /// Static, so the restore reads what the last change saved; renderers are restored in the same
    /// order they were recorded.
    /// </summary>
    static List<Material> playerMaterial = new List<Material>();

    /// <summary>
    /// true records each skinned renderer's materials in child order into playerMaterial and
    /// replaces them with ghost_mat; false writes them back, walking the renderers in the same
    /// order.
    /// </summary>
    public static void ChangeMaterial(bool changed)
    {
        if (changed)
        {
            playerMaterial.Clear();
            changeTarget = AssetLoader.Instance.LoadMaterial("ghost_mat", "Prefabs/");
            if (GameFlow.Instance.LocalPlayerObj)
            {
                SkinnedMeshRenderer[] meshes = GameFlow.Instance.LocalPlayerObj.GetComponentsInChildren<SkinnedMeshRenderer>();
                for (int i = 0; i < meshes.Length; i++)
                {
                    if (meshes[i].sharedMaterials.Length > 1)
                    {
                        for (int x = 0; x < meshes[i].sharedMaterials.Length; x++)
                        {
                            playerMaterial.Add(meshes[i].sharedMaterials[x]);
                        }

                        // A multi-material renderer gets exactly two ghost slots.
                        meshes[i].sharedMaterials = new Material[2] { changeTarget, changeTarget };
                    }
                    else
                    {
                        playerMaterial.Add(meshes[i].sharedMaterial);
                        meshes[i].sharedMaterial = changeTarget;
                    }

                }
            }
        }
        else
        {
            int index = 0;
            SkinnedMeshRenderer[] meshes = GameFlow.Instance.LocalPlayerObj.GetComponentsInChildren<SkinnedMeshRenderer>();
            if (playerMaterial != null && meshes != null)
            {
                for (int i = 0; i < meshes.Length; i++)
                {
                    if (meshes[i].sharedMaterials.Length > 1)
                    {
                        // index counts extra slots already read; for renderer A with two materials
                        // then B with one, the list is [A0, A1, B0]: A reads entries 0 and 1 and
                        // index becomes 1, then B at i = 1 reads entry 2.
                        meshes[i].sharedMaterials = new Material[2] { playerMaterial[i + index], playerMaterial[i + index + 1] };
                        index += meshes[i].sharedMaterials.Length - 1;
                    }
                    else
                    {
                        meshes[i].renderer.material = playerMaterial[i + index];
                    }
                }
            }
        }
    }
}
