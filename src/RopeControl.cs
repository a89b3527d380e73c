/*
 * Drives a swinging rope prop that the player grabs while running. Start collects the bone chain
 * Bone001, Bone002 and so on up to the first missing name. It gives each bone a RopeNodeControl
 * pointing back here, a Rope interact item and its own trigger. Once the player comes within
 * disMax, the rope starts its run loop. The first bone touch switches to run01, puts the player in
 * the grasping state around Bone004 and reduces the collision to one long collider on that bone.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class RopeControl : MonoBehaviour
{
    RopeNodeControl axisObj;
    List<Transform> nodes;
    Animation anim;
    PlayerBehaviour pb;
    ScenceInteractItem item;
    bool started = false;
    bool swinged = false;
    float lastAniTime = 0f;
    float disMax = 8.6f;

    enum eRopeState
    {
        Straight,
        Curve,
    }

    // Use this for initialization
    void Start()
    {
        anim = gameObject.GetComponentInChildren<Animation>();

        item = GetComponent<ScenceInteractItem>();

        pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();

        nodes = new List<Transform>();
        // At most ten bones are taken, and the loop stops at the first gap, so nodes follow the
        // bone numbers in order.
        for (int i = 0; i < 10; ++i)
        {
            string path = "Bone" + (i + 1).ToString("000");
            Transform tran = Helper.FindChildByName(this.transform, path);
            if (tran != null)
            {
                RopeNodeControl rnc = tran.gameObject.GetComponent<RopeNodeControl>();
                if (rnc == null)
                {
                    rnc = tran.gameObject.AddComponent<RopeNodeControl>();
                }
                rnc.SetParent(this);

                tran.gameObject.AddComponent<ScenceInteractItem>().InnerData.type = GameCommon.InteractItemType.Rope;
                nodes.Add(tran);
            }
            else
            {
                break;
            }
        }

        // Bone004 is the pivot passed to the grasping state, and it is the only collider kept once
        // the rope is straight.
        axisObj = Helper.FindChildByName(this.transform, "Bone004").GetComponent<RopeNodeControl>();

        SetBoxcollider(eRopeState.Curve);
    }

    // Update is called once per frame
    void Update()
    {
        if (pb == null)
        {
            return;
        }
        float dis = Vector3.Distance(this.transform.position, pb.transform.position); 
        // started makes this a one-time switch; the run loop is not restarted when the player
        // leaves and comes back.
        if (!started && dis < disMax)
        {
            started = true;
            CrossAnimation("run", WrapMode.Loop, 1f, 0.5f);
        }
    }

    void SetBoxcollider(eRopeState rs)
    {
        if (rs == eRopeState.Curve)
        {
            foreach (Transform tran in nodes)
            {
                if (tran.gameObject.GetComponent<BoxCollider>())
                {
                    tran.collider.enabled = true;
                    this.gameObject.collider.enabled = false;
                }
                else
                {
                    BoxCollider bc = tran.gameObject.AddComponent<BoxCollider>();
                    bc.isTrigger = true;
                    bc.center = new Vector3(0.12f, 0, 0);
                    bc.size = new Vector3(0.5f, 0.175f, 0.175f);
                }
            }
        }
        else
        {
            // In straight mode all bone triggers go off, and the pivot bone's box is stretched to
            // 2.76 along x so one collider covers the rope.
            foreach (Transform tran in nodes)
            {
                tran.collider.enabled = false;
            }
            axisObj.collider.enabled = true;
            axisObj.GetComponent<BoxCollider>().size = new Vector3(2.76f, 0.26f, 0.26f);
        }
    }

    void CrossAnimation(string animName, WrapMode mode, float speed = 1, float dalteTime = 0.75f, float time = 0)
    {
        if (anim)
        {
            if (anim.GetClip(animName) == null)
            {
                return;
            }

            anim[animName].speed = speed;
            anim[animName].wrapMode = mode;
            // Layer 2 lets these clips play over lower-layer clips, and normalizedTime sets where
            // the faded-in clip begins.
            anim[animName].layer = 2;
            anim[animName].normalizedTime = time;

            anim.CrossFade(animName, dalteTime);
        }
    }

    float GetAniTime(string animName)
    {
        if (anim)
        {
            if (anim.GetClip(animName) == null)
            {
                return 0;
            }

            float oritime = anim[animName].normalizedTime;
            // Convert.ToInt32 rounds to the nearest integer, so the result lies between -0.5 and
            // 0.5: 2.3 gives 0.3, while 1.7 gives -0.3.
            return oritime - Convert.ToInt32(oritime);
        }
        return 0;
    }

    public void IntoIt(ScenceInteractItem item)
    {
        if (!swinged)
        {
            swinged = true;
            SetBoxcollider(eRopeState.Straight);
            float aniTime = GetAniTime("run");
            // The bone number comes from the name after its first four characters, so Bone006
            // gives 6 and a fade of 0.19 s. Bones further down the chain get shorter fades, and
            // run01 starts 0.1 behind the current run phase.
            if (int.Parse(item.name.Substring(4)) <= 4)
            {
                CrossAnimation("run01", WrapMode.Loop, 0.5f, 0.4f, aniTime - 0.1f);
            }
            else if (int.Parse(item.name.Substring(4)) == 5)
            {
                CrossAnimation("run01", WrapMode.Loop, 0.5f, 0.27f, aniTime - 0.1f);
            }
            else if (int.Parse(item.name.Substring(4)) == 6)
            {
                CrossAnimation("run01", WrapMode.Loop, 0.5f, 0.19f, aniTime - 0.1f);
            }
            else
            {
                CrossAnimation("run01", WrapMode.Loop, 0.5f, 0.14f, aniTime - 0.1f);
            }
            // The grasping state gets the pivot before it is entered, so the pivot is updated even
            // if the player is already grasping.
            P_GraspingRopeState pgrs = pb.GetState((int)PlayerState.eGraspingRope) as P_GraspingRopeState;
            pgrs.SetParam(axisObj);
            if (pb.CurrentState != (int)PlayerState.eGraspingRope)
            {
                pb.SetState((int)PlayerState.eGraspingRope);
            }
        }
    }

    public void OuttoIt()
    {
        float aniTime = GetAniTime("run01");
        CrossAnimation("run", WrapMode.Loop, 1f, 0.75f, aniTime + 0.1f);
    }

    public void CatoffRope()
    {
        pb.SetState((int)PlayerState.eFall);
    }
}

/// <summary>
/// Added to each bone so that touches on a bone are forwarded to the owning rope.
/// </summary>
public class RopeNodeControl : MonoBehaviour
{
    public RopeControl rope;
    public void SetParent(RopeControl owner)
    {
        rope = owner;
    }

    public void IntoRope(ScenceInteractItem item)
    {
        rope.IntoIt(item);
    }

    public void OuttoRope()
    {
        rope.OuttoIt();
    }

    public void CatoffRope()
    {
        rope.CatoffRope();
    }
}
