/*
 * Starts a scene monster's movement and attack based on how far the player is along z. Start waits
 * one frame, reads the move and attack distances from the item's data and then polls every 0.1
 * seconds. Movement is handed once to a PathMoveControl built from the item's move parameters, and
 * the attack clip plays at most once. Polling pauses in travel mode, and destroying the component
 * returns the animation to run.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// 怪物运动控制器
/// </summary>
public class MonsterControl : MonoBehaviour
{
    Transform playerObj;
    Animation _Anim;
    Transform cachedTransform;
    ScenceInteractItem item;
    string attackAnim = "atk1";
    

    bool atked;
    bool moved;

    float atkDistance = 5.0f;
    float moveDistance = 5.0f;

    IEnumerator Start()
    {
        yield return null;
		playerObj = GameFlow.Instance.LocalPlayerObj.transform;
		_Anim = this.GetComponentInChildren<Animation>();
        item = this.GetComponent<ScenceInteractItem>();
        if (!string.IsNullOrEmpty(item.InnerData.simpleData))
        {
            moveDistance = System.Convert.ToSingle(item.InnerData.simpleData);
        }
        if (!string.IsNullOrEmpty(item.InnerData.simpleData2))
        {
            atkDistance = System.Convert.ToSingle(item.InnerData.simpleData2);
        }
        else
        {
            // With no attack distance set, the monster counts as having attacked, so it never
            // plays the attack clip.
            atked = true;
        }

        cachedTransform = transform;
        InvokeRepeating("OnUpdate", 0f, 0.1f);
    }

    void OnUpdate()
    {
        if (GameFlow.Instance.CurrentState == StateType.TravelMode)
        {
            return;
        }

        if(playerObj == null)
		{
		    if(!GameFlow.Instance.LocalPlayerObj)
			{
				return;
			}
			playerObj = GameFlow.Instance.LocalPlayerObj.transform;
		}

        if (!moved)
        {
            // A negative distance waits until the player has passed: with moveDistance -3,
            // movement starts once the player is more than 3 units beyond the monster in z.
            if (moveDistance < 0)
            {
                if ((playerObj.position.z - cachedTransform.transform.position.z) > -moveDistance)
                {
                    moved = true;
                    SetMove(item);
                }
            }
            else
            {
                // A positive distance starts movement once the monster is less than moveDistance
                // ahead of the player, under 5 units with the default.
                if (cachedTransform.position.z - playerObj.position.z < moveDistance)
                {
                    moved = true;
                    SetMove(item);
                }
            }
        }

        if (!atked && _Anim)
        {
            if (cachedTransform.position.z - playerObj.position.z < atkDistance)
            {
                // Set before the clip check, so a monster without the attack clip stops trying.
                atked = true;
                if (_Anim.GetClip(attackAnim) == null)
                    return;

                // ClampForever holds the attack's last frame instead of looping.
                _Anim[attackAnim].wrapMode = WrapMode.ClampForever;
                _Anim.CrossFade(attackAnim, 0);

            }
        }
	}

    void OnDestroy()
    {
        CancelInvoke("OnUpdate");
        if (_Anim)
        {
            _Anim.Stop();
            // Sampling at once applies the run pose in this frame.
            _Anim.CrossFade("run", 0f);
            _Anim.Sample();
        }
    }

	/// <summary>
	/// 施加运动
	/// </summary>
	/// <param name="item">item.</param>
    public void SetMove(ScenceInteractItem item)
    {
        if (item == null)
        {
            return;
        }

        GameCommon.IIParam_Move move = item.InnerData.GetParam<GameCommon.IIParam_Move>();

        if (move == null)
        {
            return;
        }

        if (move.moveMode == GameCommon.IIParam_Move.MoveModel.WhiteCat)
        {
            gameObject.AddComponent<PathMoveControl>().WhiteCatMove(move.whiteCatKey);
        }
        else
        {
            gameObject.AddComponent<PathMoveControl>().Move(move);
        }
    }
}
