/*
 * Moves objects along paths, either with iTween or with WhiteCat Bezier path components, and
 * removes itself when done. The static FlyOff knocks a target away along a short random or fixed
 * arc and destroys it at the end. The instance methods take a point list in local or world space,
 * a speed, a WhiteCat path key or a move parameter. The iTween variants store the callback and
 * start the tween; iTween then calls OnMoveEnd, which removes the component and runs the callback.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PathMoveControl : MonoBehaviour
{
    /// <summary>
    /// Run by OnMoveEnd; WhiteCatMove passes its callback elsewhere.
    /// </summary>
    public Action _callback;
    /// <summary>
    /// Set only by FlyOff for monsters; OnRotate spins only while it holds a live object.
    /// </summary>
    GameObject r_target;

    #region 静态
    public static void FlyOff(GameObject target, bool isMonster = false, bool orienttopath = true)
    {
        AudioController.Instance.Play(GameCommon.SoundID.TreadMonster, false, 3);
        List<Vector3> points = new List<Vector3>();

        // Points are offsets passed through Helper.ToWorldPoints with the target's transform; the
        // first is the origin.
        points.Add(Vector3.zero);
        if (target.collider)
        {
            // Turning off the collider keeps the target from being hit again while it flies off.
            target.collider.enabled = false;
        }

        if (isMonster)
        {
            // A monster picks its end point at random, always 10 units forward: below 0.5 it goes
            // 5 up, from 0.5 to 0.9 straight, and in the top tenth 5 down.
            float r = UnityEngine.Random.Range(0f, 1f);
            if (r < 0.5f)
            {
                points.Add(new Vector3(0, 5, 10));
            }
            else if (r >= 0.5f && r < 0.9f)
            {
                points.Add(new Vector3(0, 0, 10));
            }
            else
            {
                points.Add(new Vector3(0, -5, 10));
            }

            // Flight time falls between 0.7 and 1.0 seconds.
            float extraTime = UnityEngine.Random.Range(0f, 0.3f);
            PathMoveControl pm = target.AddComponent<PathMoveControl>();
            pm.r_target = target;
            pm.Move(0.7f + extraTime, points, () =>
            {
                Destroy(target);
            }, orienttopath);

            // 10 degrees about local X every 0.02 seconds is 500 degrees per second of tumbling.
            pm.InvokeRepeating("OnRotate", 0f, 0.02f);
        }
        else
        {
            // Other targets follow a fixed 0.8 second hop: half a unit sideways and 0.3 up, then
            // down to 1 below the start.
            points.Add(new Vector3(0.5f,  0.3f, 0));
            points.Add(new Vector3(0.5f, -1, 0));
            target.AddComponent<PathMoveControl>().Move(0.8f, points, () =>
            {
                Destroy(target);
            }, orienttopath);
        }
    }

    void OnRotate()
    {
        if (r_target)
        {
            transform.Rotate(new Vector3(1, 0, 0), 10, Space.Self);
        }
    }

    public static void DeathFly(PlayerBehaviour pb)
    {
        pb.SetState((long)PlayerState.eDead);
    }
    #endregion

    #region 实例方法
    public void Move(float time, List<Vector3> points, Action callback, bool orienttopath = false)
    {
        // Converts the local points with Helper.ToWorldPoints before handing them to the
        // world-space version.
        points = Helper.ToWorldPoints( this.transform, points);

        MoveInWorldSpace(time, points, callback, orienttopath);
    }

	public void MoveInWorldSpace(float time, List<Vector3> points , Action callback, bool orienttopath = false)
	{
        // The callback is stored even when the path is too short; with fewer than two points no
        // tween starts, OnMoveEnd never runs and the component stays.
        _callback = callback;
        if (points.Count < 2)
        {
            return;
        }
        Hashtable moveTo = new Hashtable();
        moveTo.Add("path", points.ToArray());
        moveTo.Add("time", time);
        moveTo.Add("easeType", iTween.EaseType.linear);
        moveTo.Add("oncomplete", "OnMoveEnd");
        moveTo.Add("orienttopath", orienttopath);
		// With movetopath false, iTween adds no lead-in curve from the object's current position
		// to the first point.
		moveTo.Add("movetopath", false );
        iTween.MoveTo(this.gameObject, moveTo);

	}

    public void MoveWorldBySpeed(float speed, List<Vector3> points,Action callback,bool orienttopath = false)
    {
        _callback = callback;
        if (points.Count < 2)
        {
            return;
        }
        Hashtable moveTo = new Hashtable();
        moveTo.Add("path", points.ToArray());
        // Giving speed instead of time lets iTween derive the duration from the path length.
        moveTo.Add("speed", speed);
        moveTo.Add("easeType", iTween.EaseType.linear);
        moveTo.Add("oncomplete", "OnMoveEnd");
        moveTo.Add("orienttopath", orienttopath);
        moveTo.Add("movetopath", false);
        iTween.MoveTo(this.gameObject, moveTo);
    }

    public void WhiteCatMove(string key, Action callback = null, bool orienttopath = false, Transform startPoint = null)
    {
        WCPair p = DataOwner_WhiteCat.InstanceObj[key];
        // When the lookup gives null, nothing happens.
        if (p != null)
        {
            // The path prefab is instantiated and placed at this object or at startPoint, so the
            // Bezier path runs from there.
            GameObject g = GameObject.Instantiate(p.path) as GameObject;
            if (startPoint == null)
            {
                g.transform.position = this.transform.position;
            }
            else
            {
                g.transform.position = startPoint.position;
            }
            
            WhiteCat.PathDriver pathDriver = this.gameObject.AddComponent<WhiteCat.PathDriver>();
            pathDriver.path = g.GetComponent<WhiteCat.BezierPath>();
            if (orienttopath)
            {
                pathDriver.rotationMode = WhiteCat.RotationMode.SlerpNodes;
            }
            WhiteCat.TweenPathDriver tweener = this.gameObject.AddComponent<WhiteCat.TweenPathDriver>();
            tweener.interpolator = g.GetComponent<WhiteCat.TweenInterpolator>();
            // Tweening to the path's total length carries the object to the path's end.
            tweener.to = pathDriver.path.pathTotalLength;
            if (callback != null)
            {
                // The callback goes to the interpolator's arrival event, not to _callback.
                tweener.interpolator.onArriveAtEnding += callback;
            }
            tweener.interpolator.isPlaying = true;

            float time;
            // A Stop wrap mode uses the interpolator's duration; any other mode is cut off after 8
            // seconds, when the path copy, both drivers and this component are destroyed.
            if (tweener.interpolator.wrapMode == WhiteCat.WrapMode.Stop)
            {
                time = tweener.interpolator.duration;
            }
            else
            {
                time = 8f;
            }
            Destroy(g, time);
            Destroy(tweener, time);
            Destroy(pathDriver, time);
            Destroy(this,time);
        }
    }

    public void Move(GameCommon.IIParam_Move m, bool orienttopath = false, Action callback = null)
    {
        _callback = callback;
        List<Vector3> points = Helper.ToUnityVector3List( m.points);

        points = Helper.ToWorldPoints(this.transform, points);
        if (points.Count < 2)
        {
            return;
        }

        // Loop and Pingpong map to iTween loop types; any other mode plays the path once.
        iTween.LoopType lt = iTween.LoopType.none;

        if (m.moveMode == GameCommon.IIParam_Move.MoveModel.Loop)
        {
            lt = iTween.LoopType.loop;
        }
        else if (m.moveMode == GameCommon.IIParam_Move.MoveModel.Pingpong)
        {
            lt = iTween.LoopType.pingPong;
        }

        Hashtable moveTo = new Hashtable();
        moveTo.Add("path", points.ToArray());
        moveTo.Add("time", m.costTime);
        moveTo.Add("looptype", lt);
        moveTo.Add("easeType", iTween.EaseType.linear);
        moveTo.Add("oncomplete", "OnMoveEnd");
        moveTo.Add("orienttopath", orienttopath);
		moveTo.Add("movetopath", false );
        iTween.MoveTo(this.gameObject, moveTo);
    }

    void OnMoveEnd()
    {
        // Destroy takes effect only after the current update, so the callback below still runs.
        Destroy(this);
        if (_callback != null)
        {
            _callback();
        }
    }
    #endregion
}
