using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Flies this object into a (moving) target over a time, then calls back and removes itself.
/// Items carrying it count as already in flight for magnets and pet skills.
/// </summary>
public class FlyObjControl : MonoBehaviour
{
    Transform target;
    Action callback;

    public void StartMove(Transform target, float time, Action callback)
    {
        StartMove(target, 0f, time, callback);
    }

    /// <summary>
    /// Waits delay seconds, then homes in on target in time seconds.
    /// </summary>
    public void StartMove(Transform target, float delay, float time, Action callback)
    {
        this.target = target;
        this.callback = callback;
        StartCoroutine(OnMove(delay, time));
    }

    /// <summary>
    /// A coin flies to the target and is handed to it as if touched; its collider is off so it is
    /// not also picked up on the way.
    /// </summary>
    public void FlyCoinMove(Transform target, float time)
    {
        ScenceInteractItem item = GetComponent<ScenceInteractItem>();
        if (collider)
        {
            collider.enabled = false;
        }
        StartMove(target, 0f, time, () =>
        {
            if (item && target)
            {
                target.SendMessage("OnMeetScenceInteractItem", item, SendMessageOptions.DontRequireReceiver);
            }
        });
    }

    IEnumerator OnMove(float delay, float time)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }

        Vector3 startPos = transform.position;
        float t = 0f;
        while (t < time)
        {
            // A target destroyed on the way ends the flight without the callback.
            if (!target)
            {
                Destroy(this);
                yield break;
            }
            t += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, target.position, Mathf.Clamp01(t / time));
            yield return null;
        }

        if (target)
        {
            transform.position = target.position;
        }
        Destroy(this);
        if (callback != null)
        {
            callback();
        }
    }
}
