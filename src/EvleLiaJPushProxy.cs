/*
 * Keeps a single persistent GameObject that hosts the JPush binding. The Instance getter creates
 * it on first use. Awake keeps only the first instance, marks it to survive scene loads and starts
 * JPush with debug output on.
 */
using UnityEngine;
using JPush;

public class EvleLiaJPushProxy : MonoBehaviour
{
    #region Instance

    static EvleLiaJPushProxy mInstance = null;

    public static EvleLiaJPushProxy Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject obj = new GameObject(typeof(EvleLiaJPushProxy).Name);
                obj.transform.position = Vector3.zero;
                obj.transform.rotation = Quaternion.identity;
                obj.transform.localScale = Vector3.one;

                // AddComponent runs Awake before it returns, and mInstance is still null at that
                // point, so Awake registers this component and calls Init.
                mInstance = obj.AddComponent<EvleLiaJPushProxy>();
            }
            return mInstance;
        }
    }

    private EvleLiaJPushProxy()
    {
    }

    #endregion

	void Awake()
    {

        if (mInstance != null)
        {
            // A second copy of this component destroys its whole GameObject, so only one JPush
            // host exists.
            Destroy(gameObject);
        }
        else
        {
            mInstance = this;
            GameObject.DontDestroyOnLoad(gameObject);
            Init();
        }
	}
	
	public void Init() 
    {

        JPushBinding.setDebug (true);
        // The host object's name is passed to the binding along with an empty second argument.
        JPushBinding.initJPush (gameObject.name,string.Empty);
	}
    private void recvMessage(string str)
    {
        Debug.Log("recv----message-----" + str);
    }

    private void openNotification(string str)
    {

        Debug.Log("recv --- openNotification---" + str);
    }

    private void beforeQuit()
    {
        JPushBinding.isQuit();
    }
}
