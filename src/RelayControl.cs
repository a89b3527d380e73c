/*
 * Replaces the fallen runner with a newly created one at a revive point. BeginToRelay destroys the
 * old runner and its pets, builds a random role with pets from the saved slots, spends one relay
 * item and starts OnRelay. OnRelay places the new runner and waits 1.5 s, then gives it a shield,
 * the camera and movement. It resumes endless mode after one more frame and removes this
 * component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RelayControl : MonoBehaviour
{
    private PlayerBehaviour n_pb;

    private GameObject revivePoint;

    public void BeginToRelay(GameObject rPos)
    {
        revivePoint = rPos;
        SetOldPlayer();
        SetNewPlayer();
        SaveDataManager.RolerelayProCount--;
        StartCoroutine("OnRelay");
    }

    private IEnumerator OnRelay()
    {
        n_pb.gameObject.AddComponent<FullScreenCoinControl>();
        n_pb.transform.position = revivePoint.transform.position;
        // During this wait the new runner's collider is still off, as SetNewPlayer left it.
        yield return new WaitForSeconds(1.5f);
        UnityEngine.Object.Destroy(revivePoint);
        n_pb.gameObject.AddComponent<ShieldControl>().ControlType = GameCommon.InteractItemType.Shield;
        (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = false;
        FollowCameraBase.SetCamera(FollowCameraBase.CamType.Normal, n_pb.transform, 0f);
        n_pb.PawnContorl.enablePawnMove = true;
        n_pb.SetState((long)PlayerState.eRun);
        n_pb.PawnContorl.MoveDefault(-1f);
        // Re-enabling the collider here ends the period, begun in SetNewPlayer, in which the new
        // runner has no active collider.
        n_pb.PawnContorl.collider.enabled = true;
        yield return null;
        (GameFlow.Instance.GetState(StateType.EndlessMode) as G_EndlessMode).Resume(n_pb);
        Object.Destroy(this);
    }

    private void SetNewPlayer()
    {
        // Random.Range with int bounds excludes the maximum, so the role id is 1, 2, 3 or 4.
        int roleId = Random.Range(1, 5);
        string roleData = RoleAssetmanager.Instance.GetRoleData(roleId);
        n_pb = GameFlow.Instance.CreateLocalPlayer(roleData, roleId).GetComponent<PlayerBehaviour>();
        n_pb.PawnContorl.SetRotation(0f, false);
        n_pb.gameObject.AddComponent<AudioSource>();
        n_pb.PawnContorl.collider.enabled = false;
        AudioController.Instance.ReplaceRoleID = roleId;
        // Save slots 1 to 3 fill FollowPets[0] to [2], and a slot holding 0 gets no pet.
        for (int i = 1; i <= 3; i++)
        {
            int petInPos = SaveDataManager.GetPetInPos(i);
            if (petInPos != 0)
            {
                n_pb.FollowPets[i - 1] = GameFlow.Instance.CreatePetByID(petInPos, null).GetComponent<PetBehaviour>();
            }
        }
        EffectAssetManager.CreateEffect("eat_jinbi_tuowei", n_pb.transform, delegate(GameObject o)
        {
            // The coin trail effect is always created, but CoinEffectControl is attached only when
            // QALevel is not 0.
            if (RuntimeGlobalValue.QALevel != 0)
            {
                n_pb.Effect = o.AddComponent<CoinEffectControl>();
            }
        });
        GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.UseRelay, 1);
        GlobalEvent.NotifyAchieveChanged(GameCommon.AchieveData.eAchieveConditionType.BuyRolerelayProp, 1);
    }

    private void SetOldPlayer()
    {
        PlayerBehaviour oldPlayer = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        // Every pet of the old runner is destroyed before the runner object itself.
        for (int i = 0; i < oldPlayer.FollowPets.Length; i++)
        {
            if (oldPlayer.FollowPets[i] != null)
            {
                Object.Destroy(oldPlayer.FollowPets[i].gameObject);
            }
        }
        Object.Destroy(GameFlow.Instance.LocalPlayerObj);
        AudioController.Instance.Play(GameCommon.SoundID.Revive, false, 2);
    }
}
