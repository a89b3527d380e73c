/*
 * Pans a camera along world Z between startZ and endZ, driven by EasyTouch input and by callers. A
 * touch nudges it toward the drag and stops any glide. A swipe end starts a glide based on the
 * finger's travel since the last touch. MoveToCenter, MoveTo(float) and CameraStartAnim move it
 * with iTween.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 引导镜头平移.
/// </summary>
public class UI_LevelCamera : MonoBehaviour
{
	public float startZ;
	public float endZ;

    #region EasyTouch 手势
    public void Awake()
    {
        // The handlers are added to static events, so OnDestroy must remove them.
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
    }
    private void OnDestroy()
    {
            
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }

    Vector2 lastPos = Vector2.zero;

    private void On_TouchDown(Gesture gesture)
    {
        StopAllCoroutines();
        // Moves at most 100 units per second toward a target worked out from this frame's drag
        // with factor 2.
        transform.position = Vector3.MoveTowards(transform.position, CalcNewPos(gesture.deltaPosition, 2), Time.deltaTime * 100);
        lastPos = gesture.position;
    }

    private void On_SwipeEnd(Gesture gesture)
    {
        var delta = gesture.position - lastPos;
        StartCoroutine(MoveTo(CalcNewPos(delta, 5), delta.magnitude));
    }


    IEnumerator MoveTo(Vector3 pos, float time)
    {
        yield return null;
        // This check runs one frame after the swipe ends, and a showing UI_LevelReady cancels the
        // glide.
        if (UIManager.Instance.IsShowing("UI_LevelReady")) yield break;
        float t = 0;
        var startPos = transform.position;
        while (t < time)
        {
            t += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, pos, t);
            yield return null;
        }
    }


    #endregion
    Vector3 CalcNewPos(Vector3 deltaPos,float factor)
	{
        //当前位置
        Vector3 pos = transform.position;
		//计算Z
		pos.z -= deltaPos.x * factor * 0.02f;
        // A rightward drag lowers Z: 50 pixels with factor 5 moves 50 × 5 × 0.02 = 5 units. X and
        // Y are kept.
        pos.z = Mathf.Clamp(pos.z, startZ, endZ);
        return pos;
	}

	/// <summary>
	/// Moves to center.
	/// </summary>
	/// <param name="targetPos"> 目标位置. </param>
	public void MoveToCenter(Vector3 targetPos, float t = 1)
	{
		// Stops a swipe's glide, as a touch does: it was started through an IEnumerator, which
		// StopCoroutine by name does not stop.
		StopAllCoroutines ();
		Vector3 pos = transform.position;

		// Puts the camera focusOffset units past the target on Z. With t 0 it jumps there;
		// otherwise iTween moves it over t seconds.
		pos.z = targetPos.z + focusOffset;

		pos.z = Mathf.Clamp (pos.z, startZ, endZ);

		if (t == 0) {
			transform.position = pos;
		} else {
			iTween.MoveTo (gameObject, pos, t);
		}
	}




    public void MoveTo(float z)
    {
        StopAllCoroutines();

        Vector3 pos = transform.position;
        pos.z = z;
        pos.z = Mathf.Clamp(pos.z, startZ, endZ);

        iTween.MoveTo(gameObject, pos, 1f);
    }

    public float focusOffset = 2.5f;
    /// <summary>
    /// 下面炮台移动特效.
    /// </summary>
    public GameObject yunEffect;
    public Vector3 moveOffset;
	public IEnumerator CameraStartAnim(Vector3 targetV)
	{
		MoveToCenter(targetV, 0);
		
		if(yunEffect != null)
		{
        
			// Unparenting keeps yunEffect at its world position instead of riding with the camera.
			yunEffect.transform.parent = null;

		}
		// After the jump to the centred spot, the camera flies a two-point path from that spot
		// plus moveOffset back to it in 0.5 s.
		Vector3 startPos = transform.position + moveOffset;
		Vector3 endPos = transform.position;

		Hashtable args = new Hashtable();

		args.Add("path", new Vector3[]{startPos, endPos});
		args.Add("time", 0.5f);
		args.Add("easeType", iTween.EaseType.linear);
		args.Add("orienttopath", false);
		args.Add("movetopath", false);

		//移动
		iTween.MoveTo(gameObject, args);

		yield return new WaitForSeconds(0.5f);
		
		Destroy (yunEffect);
	}

}
