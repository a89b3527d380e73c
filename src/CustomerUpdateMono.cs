/*
 * Lets any code run per-frame callbacks without being a MonoBehaviour itself. A lazily created
 * singleton holds three multicast delegates, one each for Update, FixedUpdate and LateUpdate, and
 * invokes whichever is non-null from the matching Unity message. Callers add callbacks with the
 * Subscribe methods and remove them with the matching Unsubscribe method when done. SetTimer uses
 * the same host to run a one-shot delayed callback through a coroutine.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// 需要用到Update的脚本订阅这个Mono
/// 不再需要Update时务必取消订阅
/// </summary>
[RequireComponent(typeof(DontDestroy))]
public class CustomerUpdateMono : MonoBehaviour
{
    private static CustomerUpdateMono _Instance;
    private System.Action _OnUpdate = null;
    private System.Action _OnFixedUpdate = null;
    private System.Action _OnLateUpdate = null;
    List<System.Action> _ActionsClearBuff = null;
    /// <summary>
    /// Looks first for a scene object named _CustomerUpdateMono and creates it if none is found.
    /// Adding the component also adds DontDestroy through RequireComponent, so the host outlives
    /// scene loads. Once the instance is cached, later calls return the same component.
    /// </summary>
    public static CustomerUpdateMono Instance
    {
        get
        {
            if (_Instance == null)
            {
                GameObject go = GameObject.Find("_CustomerUpdateMono");
                if (go == null)
                {
                    go = new GameObject("_CustomerUpdateMono");
                }

                _Instance = go.GetComponent<CustomerUpdateMono>();

                if(_Instance == null)
                {
                    _Instance = go.AddComponent<CustomerUpdateMono>();
                }
            }
            return _Instance;
        }
    }

    /// <summary>
    /// A null callback is ignored. Subscribing the same delegate twice makes it run twice per
    /// frame, and a single Unsubscribe then removes only one of the two copies.
    /// </summary>
    public void Subscribe(System.Action updateFunction)
    {
        if (updateFunction == null)
        {
            return;
        }
        if (_OnUpdate == null)
        {
            _OnUpdate = updateFunction;
        }
        else
        {
            _OnUpdate += updateFunction;
        }

    }

    /// <summary>
    /// Removing a delegate that was never added leaves the chain unchanged.
    /// </summary>
    public void Unsubscribe(System.Action updateFunction)
    {
        if(_OnUpdate != null)
        {
            _OnUpdate -= updateFunction;
        }
    }

    public void SubscribeFixedUpdate(System.Action updateFunction)
    {
        if (updateFunction == null)
        {
            return;
        }
        if (_OnFixedUpdate == null)
        {
            _OnFixedUpdate = updateFunction;
        }
        else
        {
            _OnFixedUpdate += updateFunction;
        }

    }

    public void UnsubscribeFixedUpdate(System.Action updateFunction)
    {
        if (_OnFixedUpdate != null)
        {
            _OnFixedUpdate -= updateFunction;
        }
    }

    public void SubscribeLateUpdate(System.Action updateFunction)
    {
        if (updateFunction == null)
        {
            return;
        }
        if (_OnLateUpdate == null)
        {
            _OnLateUpdate = updateFunction;
        }
        else
        {
            _OnLateUpdate += updateFunction;
        }

    }

    public void UnsubscribeLateUpdate(System.Action updateFunction)
    {
        if (_OnLateUpdate != null)
        {
            _OnLateUpdate -= updateFunction;
        }
    }

    void Awake()
    {
        _OnUpdate = null;
        _OnFixedUpdate = null;
        _ActionsClearBuff = new List<Action>();
    }
	
	// Update is called once per frame
	void Update () {	
        // Callbacks run in subscription order, and an exception from one stops the rest for that
        // frame.
        if(_OnUpdate != null)
        {
            _OnUpdate();
        }
	}

    void FixedUpdate()
    {
        if (_OnFixedUpdate != null)
        {
            _OnFixedUpdate();
        }
    }

    void LateUpdate()
    {
        if(_OnLateUpdate != null)
        {
            _OnLateUpdate();
        }
    }

    /// <summary>
    /// t秒后执行
    /// </summary>
    /// <param name="t"></param>
    /// <param name="callback"></param>
    public void SetTimer(float t, System.Action callback)
    {
        // WaitForSeconds counts scaled time, so a timeScale of 0 holds the callback back. The
        // coroutine also stops if this host is disabled or destroyed.
        StartCoroutine(OnSetTimer(t, callback));
    }
    
    IEnumerator OnSetTimer(float t, System.Action callback)
    {
        yield return new WaitForSeconds(t);
        if(callback != null)
        {
            callback();
        }
    }
}
