/*
 * Runs a pet's timed ability once Begin is called with the pet. A skill pet of the
 * full-screen-clear type fires a volley every 0.5 s from OnBeginSkill. Each volley sends an ice
 * shard clone at each nearby monster, missile or bramble, and this repeats until a timer destroys
 * the component. Any other pet type is a mount: OnBeginMount strips its physics, flies it to the
 * runner and calls SetStatus(true) to seat the runner on it. Meanwhile OnBeginCheck dismounts and
 * remounts it as the runner's state changes. Destroying the component ends either mode, and
 * OnDestroy recycles leftover targets and, for a mount, restores the pet and runner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PetSkillControl : MonoBehaviour
{
    private const string SkillAnimationName = "skill";

    private const string RunAnimationName = "run";

    private const string JumpAnimationName = "jump";

    /// <summary>
    /// The local runner, fetched in Begin from GameFlow's local player object.
    /// </summary>
    private PlayerBehaviour pb;

    /// <summary>
    /// The pet passed to Begin; its Animation component is what CrossAnimation drives.
    /// </summary>
    private PetBehaviour peb;

    private GameObject skillEffect_IceBomb;

    private GameObject skillEffect_RealEye;

    private GameObject skillEffect_Shield;

    /// <summary>
    /// The runner's animated model, which SetStatus(true) moves under the pet's spine node and
    /// SetStatus(false) moves back under the runner.
    /// </summary>
    private GameObject playerModel;

    /// <summary>
    /// Set to the pet object by the first SetStatus(true) and never cleared, so in OnBeginCheck it
    /// means the pet has mounted at least once.
    /// </summary>
    private GameObject mountObj;

    /// <summary>
    /// True only on the mount path, so OnDestroy restores the pet and dismounts the runner only for
    /// mounts.
    /// </summary>
    private bool returnNormal;

    private Animation _animation;

    private Collider[] colliders;

    /// <summary>
    /// Ice shard clones still in flight; each is removed and destroyed when it reaches a listed
    /// target, and OnDestroy destroys any that remain.
    /// </summary>
    private List<GameObject> skillEffects;

    /// <summary>
    /// Targets of launched shards. An item still found in range is added again on each later
    /// volley, and a bramble stays listed after a hit, so the list can hold repeats; OnDestroy
    /// recycles whatever is left.
    /// </summary>
    private List<ScenceInteractItem> items;

    /// <summary>
    /// Set by the fly-in callback; OnBeginMount polls it each frame before mounting.
    /// </summary>
    private bool ridedOk;

    /// <summary>
    /// True while OnBeginCheck has the runner dismounted because of its state.
    /// </summary>
    private bool enterFlag;

    /// <summary>
    /// Sets the clip's layer, wrap mode and speed before the cross-fade, and does nothing when the
    /// pet has no Animation, the name is empty or the clip is missing. For example, OnBeginSkill's
    /// call plays skill once on layer 11 at speed 1.
    /// </summary>
    private void CrossAnimation(string animationName, WrapMode mode = WrapMode.Loop, int layer = 0, float speed = 1f)
    {
        if (_animation != null && !string.IsNullOrEmpty(animationName) && !(_animation[animationName] == null))
        {
            _animation[animationName].layer = layer;
            _animation[animationName].wrapMode = mode;
            _animation[animationName].speed = speed;
            _animation.CrossFade(animationName);
        }
    }

    public void Begin(PetBehaviour petBehaviour)
    {
        pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        peb = petBehaviour;
        _animation = peb.GetComponent<Animation>();
        // The release effect plays on both paths and is destroyed 0.6 s after it loads.
        EffectAssetManager.CreateEffect("pet_lang_shifa", peb.transform, delegate(GameObject o)
        {
            EffectAssetManager.DestroyEffect(o, 0.6f);
        });
        // A skill pet of any other skill type gets only the release effect; nothing is scheduled
        // and the component stays in place.
        if (peb.PType == GameCommon.PetType.Skill)
        {
            if (peb.SkillType == GameCommon.PetSkillType.FullScreenClearMonster)
            {
                UIManager.Instance.ShowUI(typeof(UI_RunningFlush).Name, GameCommon.PetType.Skill, UIManager.UIRootType.Normal);
                // The two lists exist only on this path, which is why OnDestroy checks both for
                // null before using them.
                skillEffects = new List<GameObject>();
                items = new List<ScenceInteractItem>();
                // The first shot fires at once. The ice bomb effect loads through a callback, so
                // it may still be null on that first call, which then launches no shard.
                InvokeRepeating("OnBeginSkill", 0f, 0.5f);
                // When SkillDuration ends, the ice bomb source effect is released and the
                // component destroyed, which ends the repeating volley and lets OnDestroy clear
                // shards and targets.
                CustomerUpdateMono.Instance.SetTimer(peb.SkillDuration, delegate
                {
                    if (skillEffect_IceBomb != null)
                    {
                        EffectAssetManager.DestroyEffect(skillEffect_IceBomb, 0f);
                    }
                    UnityEngine.Object.Destroy(this);
                });
            }
        }
        else
        {
            UIManager.Instance.ShowUI(typeof(UI_RunningFlush).Name, GameCommon.PetType.Mount, UIManager.UIRootType.Normal);
            AudioController.Instance.Play(GameCommon.SoundID.Sprint, false, 3);
            // Marks the mount path so OnDestroy undoes the mount.
            returnNormal = true;
            // Both coroutines run side by side; OnBeginCheck does nothing until OnBeginMount has
            // mounted the pet and set mountObj.
            StartCoroutine(OnBeginMount());
            StartCoroutine(OnBeginCheck());
        }
    }

    /// <summary>
    /// Fires one volley. Once loaded, the ice bomb's first child serves as the template for every
    /// shard.
    /// </summary>
    private void OnBeginSkill()
    {
        // The effect is requested on each call until its load callback has stored it.
        if (skillEffect_IceBomb == null)
        {
            EffectAssetManager.CreateEffect("pet_qie_bing_1", peb.transform, delegate(GameObject o)
            {
                skillEffect_IceBomb = o;
            });
        }
        AudioController.Instance.Play(GameCommon.SoundID.PetEmitBullet, false, 2);
        CrossAnimation("skill", WrapMode.Once, 11);
        // Only colliders on layer 10 are hit within a 7 m radius.
        int layerMask = 1 << GlobalEnumDefine.LayerIdForScenceInteract;
        colliders = Physics.OverlapSphere(base.transform.position, 7f, layerMask);
        for (int i = 0; i < colliders.Length; i++)
        {
            ScenceInteractItem si = colliders[i].GetComponent<ScenceInteractItem>();
            // Skips colliders with no scene item and items that already carry a FlyObjControl.
            if (!(si != null) || !(si.GetComponent<FlyObjControl>() == null))
            {
                continue;
            }
            // Only small and big monsters, missiles and brambles are targeted, and only after the
            // ice bomb has loaded.
            if (skillEffect_IceBomb != null && (si.InnerData.type == GameCommon.InteractItemType.SmallMonster || si.InnerData.type == GameCommon.InteractItemType.BigMonster || si.InnerData.type == GameCommon.InteractItemType.Missile || si.InnerData.type == GameCommon.InteractItemType.Bramble))
            {
                items.Add(si);
                GameObject iceTemplate = skillEffect_IceBomb.transform.GetChild(0).gameObject;
                // Instantiate with no parent leaves the clone at the scene root, so setting
                // localPosition to the template's world position places it where the template is.
                GameObject skillEffect = UnityEngine.Object.Instantiate(iceTemplate) as GameObject;
                skillEffect.GetComponentInChildren<Animator>().enabled = false;
                skillEffect.transform.localPosition = iceTemplate.transform.position;
                skillEffect.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
                skillEffects.Add(skillEffect);
                // On arrival, a shard whose target is no longer listed is neither destroyed nor
                // removed here; OnDestroy removes it later.
                skillEffect.gameObject.AddComponent<FlyObjControl>().StartMove(si.transform, 0.05f, 0.44f, delegate
                {
                    if (items.Contains(si))
                    {
                        UnityEngine.Object.Destroy(skillEffect);
                        skillEffects.Remove(skillEffect);
                        // A bramble only plays its animation and stays in items; other targets get
                        // a smoke puff 0.3 above them, are recycled and leave the list.
                        if (si.InnerData.type == GameCommon.InteractItemType.Bramble)
                        {
                            si.gameObject.GetComponent<BrambleControl>().DoAnimation();
                        }
                        else
                        {
                            EffectAssetManager.CreateEffect("yanwu_siwang", si.transform.position + Vector3.up * 0.3f, delegate(GameObject o)
                            {
                                EffectAssetManager.DestroyEffect(o, 1f);
                            });
                            InteractAssetManager.Instance.RecycleItem(si);
                            items.Remove(si);
                        }
                    }
                });
            }
        }
    }

    private IEnumerator OnBeginMount()
    {
        // Passing true removes the pet's collider, rigidbody and movement states, so only
        // FlyObjControl and later the parenting move it.
        SetVisibleState(true);
        // Flies the pet to the runner; the callback sets ridedOk on arrival.
        peb.gameObject.AddComponent<FlyObjControl>().StartMove(pb.transform, 0.05f, 1.5f, delegate
        {
            ridedOk = true;
        });
        while (!ridedOk)
        {
            yield return null;
        }
        SetStatus(true);
        if (peb.isRealeyes)
        {
            EffectAssetManager.CreateEffect("pet_lang_baozha", peb.transform, delegate(GameObject o)
            {
                EffectAssetManager.DestroyEffect(o, 0.5f);
            });
            // The head bone is searched under this component's own transform, and the real-eye
            // effect is skipped when no such bone exists.
            Transform headNode = Helper.FindChildByName(base.transform, "Bip001 Head");
            if (headNode != null)
            {
                EffectAssetManager.CreateEffect("pet_lang_zhenshizhiyan", headNode, delegate(GameObject o)
                {
                    skillEffect_RealEye = o;
                });
            }
        }
        // After SkillDuration the component destroys itself, and OnDestroy dismounts the runner
        // and restores the pet.
        yield return new WaitForSeconds(peb.SkillDuration);
        UnityEngine.Object.Destroy(this);
    }

    /// <summary>
    /// Passing true removes the collider, rigidbody and four movement states; false re-enables the
    /// collider, adds a new Rigidbody and adds the states back in run, jump, fall, stand order.
    /// </summary>
    private void SetVisibleState(bool remove)
    {
        if (remove)
        {
            peb.gameObject.GetComponent<SphereCollider>().enabled = false;
            UnityEngine.Object.Destroy(peb.gameObject.GetComponent<Rigidbody>());
            peb.RemoveState((long)PetState.eFall);
            peb.RemoveState((long)PetState.eJump);
            peb.RemoveState((long)PetState.eRun);
            peb.RemoveState((long)PetState.eStand);
            return;
        }
        peb.gameObject.GetComponent<SphereCollider>().enabled = true;
        peb.gameObject.AddComponent<Rigidbody>();
        peb.AddState(new Pet_RunState((long)PetState.eRun));
        peb.AddState(new Pet_JumpState((long)PetState.eJump));
        peb.AddState(new Pet_FallState((long)PetState.eFall));
        peb.AddState(new Pet_StandState((long)PetState.eStand));
    }

    /// <summary>
    /// When the runner enters any of the listed states after the pet has mounted, the pet
    /// dismounts, and it remounts when the state goes back to 0. The calls pass the flag before it
    /// flips, so entering passes false, which dismounts, and leaving passes true, which mounts.
    /// </summary>
    private IEnumerator OnBeginCheck()
    {
        while (true)
        {
            // Polled once per frame, and the mountObj check keeps it idle until the first mount.
            // After a dismount, only the run state remounts, so the runner stays dismounted
            // through any other state.
            if (mountObj != null && !enterFlag && (pb.CurrentState == (long)PlayerState.eChaining || pb.CurrentState == (long)PlayerState.eGraspingRope || pb.CurrentState == (long)PlayerState.eClimbingWall || pb.CurrentState == (long)PlayerState.eJumpFly || pb.CurrentState == (long)PlayerState.eFly || pb.CurrentState == (long)PlayerState.eIdle || pb.CurrentState == (long)PlayerState.eDead))
            {
                SetStatus(enterFlag);
                enterFlag = true;
            }
            else if (enterFlag && pb.CurrentState == (long)PlayerState.eRun)
            {
                SetStatus(enterFlag);
                enterFlag = false;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Mounts the runner on the pet when status is true and dismounts when false; exist true skips
    /// the smoke puff at the runner. Mounting adds 0.1 to the controller's center height and to its
    /// height, and dismounting subtracts both. So a height h becomes h + 0.1 while riding and h
    /// again afterwards.
    /// </summary>
    private void SetStatus(bool status, bool exist = false)
    {
        if (!exist)
        {
            EffectAssetManager.CreateEffect("yan_boom", pb.transform, delegate(GameObject o)
            {
                o.transform.localPosition += Vector3.up * 0.5f;
                EffectAssetManager.DestroyEffect(o, 0.85f);
            });
        }
        if (status)
        {
            // The shield is requested only while the field is empty, and the field is filled when
            // the load callback runs.
            if (skillEffect_Shield == null)
            {
                EffectAssetManager.CreateEffect("hudun_01", pb.transform, delegate(GameObject o)
                {
                    o.transform.localPosition += new Vector3(0f, 0f, 0.5f);
                    skillEffect_Shield = o;
                });
            }
            peb.PetRenderOff = true;
            peb.isFollow = false;
            GameFlow.Instance.CurrentMode.invincible = true;
            mountObj = peb.gameObject;
            // The pet is parented to the runner with zero offset and rotation, so it moves with
            // the runner.
            mountObj.transform.parent = pb.transform;
            mountObj.transform.localEulerAngles = Vector3.zero;
            mountObj.transform.localPosition = Vector3.zero;
            Transform spine = Helper.FindChildByName(mountObj.transform, "Bip001 Spine1");
            pb.PawnContorl.controller.center += Vector3.up * 0.1f;
            pb.PawnContorl.controller.height += 0.1f;
            playerModel = pb.AnimStats._animation.gameObject;
            // The runner's model hangs from the pet's spine node, so it follows the pet's
            // animation.
            playerModel.transform.parent = spine;
            playerModel.transform.localPosition = Vector3.zero;
            pb.AnimStats.CrossAnimation("ride", WrapMode.Loop, 0, 0f, 1f);
            pb.AnimStats.SetInRideState(mountObj);
            // Riding speed is set to 5 with no earlier value stored; dismounting calls
            // MoveDefault(-1) instead.
            pb.PawnContorl.moveSpeed = 5f;
        }
        else
        {
            // Here playerModel and mountObj are assumed to have been set by an earlier mount.
            EffectAssetManager.DestroyEffect(skillEffect_Shield, 0f);
            playerModel.transform.parent = pb.transform;
            playerModel.transform.localPosition = Vector3.zero;
            playerModel.transform.localEulerAngles = Vector3.zero;
            pb.PawnContorl.controller.center -= Vector3.up * 0.1f;
            pb.PawnContorl.controller.height -= 0.1f;
            pb.PawnContorl.MoveDefault(-1f);
            Debuger.LogError("speed all ready default");
            pb.AnimStats.SetInRideState(null);
            // Unparenting leaves the pet at its current world position.
            mountObj.transform.parent = null;
            peb.isFollow = true;
            peb.PetRenderOff = false;
            GameFlow.Instance.CurrentMode.invincible = false;
        }
    }

    private void OnDestroy()
    {
        // Both lists exist only on the skill path. Every listed item, brambles included, is
        // recycled, and every shard still alive is destroyed.
        if (skillEffects != null && items != null)
        {
            foreach (ScenceInteractItem item in items)
            {
                if (item != null)
                {
                    InteractAssetManager.Instance.RecycleItem(item);
                }
            }
            items.Clear();
            foreach (GameObject skillEffect in skillEffects)
            {
                if (skillEffect != null)
                {
                    UnityEngine.Object.Destroy(skillEffect);
                }
            }
            skillEffects.Clear();
        }
        // Unity's bool conversion is false for a missing or destroyed object, so effects that
        // never loaded are skipped.
        if (skillEffect_IceBomb)
        {
            EffectAssetManager.DestroyEffect(skillEffect_IceBomb, 0f);
        }
        if (skillEffect_RealEye)
        {
            EffectAssetManager.DestroyEffect(skillEffect_RealEye, 0f);
        }
        if (skillEffect_Shield)
        {
            EffectAssetManager.DestroyEffect(skillEffect_Shield, 0f);
        }
        if (returnNormal)
        {
            // Plays the run clip on layer 11, the layer the skill clip used, then gives the pet
            // its physics and states back before any dismount.
            CrossAnimation("run", WrapMode.Loop, 11);
            SetVisibleState(false);
            // exist true skips the puff. A runner already dismounted by OnBeginCheck is not
            // dismounted again.
            if (!enterFlag)
            {
                SetStatus(false, true);
            }
        }
    }
}
