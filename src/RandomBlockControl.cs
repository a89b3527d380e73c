/*
 * Moves this object forward with a bobbing motion until it finds the nearest coin ahead of the
 * runner, then sends it along a straight path to that coin. After a 1 s delay, OnUpdate searches
 * every 0.3 s. StartMove hands movement to PathMoveControl, and the completion flag it sets stops
 * the bobbing in Update. The object destroys itself once the runner is 10 units past it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RandomBlockControl : MonoBehaviour
{
    private GameObject effectObj;

    private PlayerBehaviour pb;

    private Animation _ani;

    /// <summary>
    /// Forward speed in units per second, scaled by deltaTime in Update.
    /// </summary>
    private float speed = 4f;

    private float destoryTime = 10f;

    private bool posOk;

    /// <summary>
    /// Vertical step per frame, not scaled by time, whose sign Update flips every 0.65 s. At 60 fps
    /// that is about 39 frames × 0.02 = 0.78 units down, then the same up.
    /// </summary>
    private float offset = -0.02f;

    private float factor;

    private float time;

    private ScenceInteractItem targetItem;

    private bool endMove;

    private void Start()
    {
        pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        _ani = base.gameObject.GetComponentInChildren<Animation>();
        if (_ani && _ani["run"] != null)
        {
            _ani.Play("run");
            _ani["run"].wrapMode = WrapMode.Loop;
            _ani["run"].speed = 1f;
        }
        EffectAssetManager.CreateEffect("daoju_tuowei", base.transform, delegate(GameObject o)
        {
            o.transform.localPosition += new Vector3(-0.1f, 0f, 0f);
            effectObj = o;
        });
        StartCoroutine(OnUpdate());
    }

    private IEnumerator OnUpdate()
    {
        // The collider is off for the first second, after which coin searches begin.
        base.gameObject.collider.enabled = false;
        yield return new WaitForSeconds(1f);
        base.gameObject.collider.enabled = true;
        while (true)
        {
            // targetItem is never cleared, so the search stops after the first coin is found and
            // StartMove runs once.
            if (targetItem == null)
            {
                targetItem = GetNearestItem(GameCommon.InteractItemType.Coin);
                if (targetItem != null)
                {
                    StartMove();
                }
            }
            yield return new WaitForSeconds(0.3f);
        }
    }

    private void Update()
    {
        if (endMove)
        {
            // After the path ends, the object waits until the runner is at least 10 units further
            // along z, then destroys its whole GameObject.
            if (pb.transform.position.z - base.transform.position.z >= 10f)
            {
                UnityEngine.Object.Destroy(base.gameObject);
            }
            return;
        }
        base.transform.Translate(new Vector3(0f, offset, speed * Time.deltaTime));
        time += Time.deltaTime;
        if (time > 0.65f)
        {
            offset = -offset;
            time = 0f;
        }
    }

    private void StartMove()
    {
        List<Vector3> path = new List<Vector3>();
        path.Add(base.transform.position);
        path.Add(targetItem.worldPos);
        // The path runs from the current position to the coin's world position, with 1.5 as the
        // first argument, and the callback sets endMove on arrival.
        base.gameObject.AddComponent<PathMoveControl>().MoveInWorldSpace(1.5f, path, delegate
        {
            endMove = true;
        }, false);
    }

    private ScenceInteractItem GetNearestItem(GameCommon.InteractItemType type)
    {
        List<ScenceInteractItem> items = ScenceInteractObjectManager.Instance.GetItemsByType(type);
        // Keeps only items ahead of the runner in z and returns the one with the smallest z, or
        // null when none are ahead.
        items = items.FindAll((ScenceInteractItem l) => l.worldPos.z > pb.transform.position.z);
        if (items.Count == 0)
        {
            return null;
        }
        return items.OrderBy((ScenceInteractItem l) => l.worldPos.z).ToList()[0];
    }
}
