/*
 * Drives the player down a slide road. While the player is grounded, Update keeps the sliding-down
 * state and dust effect, raycasts to the ground, speeds up on descending ground to at most
 * SlideRoadSpeed, and eases the player's height toward the ground. SetControl starts SpeedControl,
 * which ends the sliding pose and, on grounded frames, lowers the speed by 1 per frame. Once the
 * speed is back to its value on entry, SpeedControl removes the dust and this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameCommon;

public class SlideRoadController : MonoBehaviour
{
    private float InitialSpeed;// 当前速度；

    private float InitialGravity;// 当前速度对应的重力;

    public float Addspeed = 0.3f;// 加速度;

    public float Delspeed = 1.0f;//减速度;

    public float gravits = 100;

    private PlayerBehaviour pb;

    private Vector3 SlideRoadPos;

    private RaycastHit hit;

    bool IsSliding = true;

    Vector3 lastGroundPoint;

    /// <summary>
    /// Static cap on the slide speed, shared by all instances.
    /// </summary>
    public static int SlideRoadSpeed = 6;

    Vector3 Pos;

    Vector3 Origin;

    float posy;

    private GameObject yanchen;

    private void Awake()
    {
        // Awake reads LocalPlayerObj without a null check, and Start fetches pb again.
        pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
    }

    void Start()
    {
        if (GameFlow.Instance.LocalPlayerObj)
        {
            pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
            // The speed on entry is the floor that SpeedControl brings the player back to.
            InitialSpeed = pb.PawnContorl.moveSpeed;
        }
    }

    void Update()
    {
        if (pb.PawnContorl.isGrounded)
        {
            pb.JumpingFlag = 0;
        }
        else
        {
            // Airborne frames remove the dust. It is recreated on landing only while IsSliding is
            // still true.
            if (yanchen != null)
            {
                EffectAssetManager.DestroyEffect(yanchen, 0);
            }
        }
        if (pb.JumpingFlag == 0 && pb.PawnContorl.isGrounded)
        {
            if (IsSliding)
            {
                pb.SetState(PawnState.SlidingDown);
                if (yanchen == null)
                {
                    EffectAssetManager.CreateEffect("huachan_yanchen_all", pb.transform, o => { yanchen = o; });
                }
            }

            Pos = pb.transform.position;
            Origin = new Vector3(Pos.x, Pos.y, Pos.z);
            // Layer mask 1 hits only Unity's Default layer, within 100 units below the player.
            if (Physics.Raycast(Origin, Vector3.down, out hit, 100, 1))
            {
                // Speeds up only when the ground is lower than last frame's ground point. For
                // example, 5.9 < 6 becomes 6.2, and the next descending frame clamps 6.2 down to
                // 6. lastGroundPoint starts at the zero vector, so the first hit counts as
                // descending only below y 0.
                if (lastGroundPoint.y - hit.point.y > 0)
                {
                    if (pb.PawnContorl.moveSpeed >= SlideRoadSpeed)
                    {
                        pb.PawnContorl.moveSpeed = SlideRoadSpeed;
                    }
                    else
                    {
                        pb.PawnContorl.moveSpeed += Addspeed;
                    }
                }
                lastGroundPoint = hit.point;
                // Moves the height toward the ground point by at most 1 unit per second.
                float y = Mathf.MoveTowards(Pos.y, hit.point.y, Time.deltaTime);
                Pos.Set(Pos.x, y, Pos.z);
                // Writes a world position into localPosition, which matches only while the player
                // has no parent.
                pb.transform.localPosition = Pos;
            }
        }
    }

    void OnDestroy()
    {
        // Resets the pawn state only if it ends on the ground, so an airborne pawn keeps its
        // current state.
        if (pb.PawnContorl.isGrounded)
            pb.SetState(PawnState.Default);
    }

    /// <summary>
    /// Once started, it loops until the speed reaches the floor. For example, with a speed of 6 and
    /// a floor of 3, the grounded frames go 6→5→4→3, and the next frame sets 3 and removes the
    /// component. Airborne frames only wait.
    /// </summary>
    IEnumerator SpeedControl()
    {
        while (true)
        {
            if (pb.PawnContorl.isGrounded)
            {
                if (pb.PawnContorl.moveSpeed <= InitialSpeed)
                {
                    pb.PawnContorl.moveSpeed = InitialSpeed;
                    if (yanchen != null)
                    {
                        EffectAssetManager.DestroyEffect(yanchen, 0);
                    }
                    // Destroy takes effect at the end of the frame, so break is what ends this
                    // coroutine right away.
                    Destroy(this);
                    break;
                }
                else
                {
                    IsSliding = false;
                    pb.PawnContorl.moveSpeed -= 1;
                    yield return null;
                }
            }
            else
            {
                IsSliding = false;
                yield return null;
            }
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawRay(new Vector3(pb.transform.position.x, pb.transform.position.y + 20, pb.transform.position.z), Vector3.down);
    }

    /// <summary>
    /// Starts the coroutine by its name string. If the player is airborne at that moment, the
    /// looping "bounce_2" animation plays.
    /// </summary>
    public void SetControl()
    {
        StartCoroutine("SpeedControl");
        if (!pb.PawnContorl.isGrounded)
        {
            pb.GetComponent<PlayerAnimationController>().PlayAnimation("bounce_2", WrapMode.Loop);
        }
    }
}
