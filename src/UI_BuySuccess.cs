/*
 * Shows a reward popup with either a sprite icon or a spawned model, effect or pet, plus a number
 * or a line of text. The static show methods pack their arguments into a Hashtable under the KEY_
 * strings and ask UIManager to open this UI. OnShow reads the table back, picks the count label or
 * the description label, and then chooses between an object, an icon from a custom atlas, or an
 * icon from the default atlas. A click on the right button destroys any spawned object, refreshes
 * the coin display, plays a scale-and-fade coroutine that closes the UI, and runs the callback.
 * OnHide destroys a spawned pet and calls Reset to restore the atlas and particle render queues.
 */
using GameCommon;
using UnityEngine;
using System.Collections;
using System;

public class UI_BuySuccess : UIBase
{
    /// <summary>
    /// Base render queue for effects spawned by SetObj; they get mParticleLayer + 3, which is 3020.
    /// </summary>
    private const int mParticleLayer = 3017;
    public UISprite Thing;
    public UILabel ThingNum;
    public UILabel ThingDescript;
    public GameObject[] ParicalLihua;
    /// <summary>
    /// Atlas that was on Thing before a custom atlas replaced it in SetIcon; Reset puts it back on
    /// hide.
    /// </summary>
    private UIAtlas mTempAtlas;
    /// <summary>
    /// Captured once in Init from Thing's atlas, before any SetIcon call can change it.
    /// </summary>
    private UIAtlas mDefaultAtlas;
    /// <summary>
    /// Read from the show table in OnShow; null when the caller passed no callback or the key is
    /// absent.
    /// </summary>
    private Action mCallback;

    /// <summary>
    /// Model or effect made by SetObj; destroyed on the right-button click, not in OnHide.
    /// </summary>
    private GameObject mTempObj;
    /// <summary>
    /// Pet spawned for names starting with "pet"; destroyed in OnHide.
    /// </summary>
    private GameObject pet;

    /// <summary>
    /// Targets for the close animation: the popup grows to Maxscale, then shrinks to Minscale while
    /// fading out.
    /// </summary>
    public Vector3 Minscale = new Vector3(0.8f, 0.8f, 0.8f);
    public Vector3 Maxscale = new Vector3(1.1f, 1.1f, 1.1f);

    /// <summary>
    /// These keys are shared between the static show methods and OnShow, so both sides must use the
    /// same constants.
    /// </summary>
    private static string KEY_IMG_ICON = "Img_Icon";
    private static string KEY_IMG_UIATLAS = "Img_UIAtlas";
    
    private static string KEY_COUNT = "Count";
    private static string KEY_OBJ_NAME = "Obj_Name";
    private static string KEY_STRCOUNT = "Strcount";
    
    private static string KEY_CALLBACK = "CallBack";

    /// <summary>
    /// 显示图片
    /// </summary>
    /// <param name="imgIcon">图片名字</param>
    /// <param name="count">显示的数字</param>
    /// <param name="mAtlas">替换默认图集</param>
    /// <param name="callback">回调</param>
    public static void ShowImg(string imgIcon, int count, UIAtlas mAtlas, Action callback = null)
    {
        // Only this overload adds the atlas key, and that key alone makes OnShow call SetIcon with
        // an atlas. It also opens on the Top root rather than Normal. A null mAtlas still adds the
        // key, and SetIcon then falls back to the default atlas.
        Hashtable table = new Hashtable();
        table.Add(KEY_IMG_ICON, imgIcon);
        table.Add(KEY_COUNT, count);
        table.Add(KEY_IMG_UIATLAS, mAtlas);
        table.Add(KEY_CALLBACK, callback);
        UIManager.Instance.ShowUI(typeof(UI_BuySuccess).Name, table, UIManager.UIRootType.Top);
    }
    /// <summary>
    /// 显示图片
    /// </summary>
    /// <param name="imgIcon">图片名字</param>
    /// <param name="count">显示数字</param>
    /// <param name="callback">回调</param>
    public static void ShowImg(string imgIcon, int count, Action callback = null)
    {
        // No text key is added, so SetStrCount takes the numeric branch and shows "X" followed by
        // count.
        Hashtable table = new Hashtable();
        table.Add(KEY_IMG_ICON, imgIcon);
        table.Add(KEY_COUNT, count);
        table.Add(KEY_CALLBACK, callback);
        UIManager.Instance.ShowUI(typeof(UI_BuySuccess).Name, table, UIManager.UIRootType.Normal);
    }

    /// <summary>
    /// 显示物体
    /// </summary>
    /// <param name="count">显示的数据</param>
    /// <param name="objname">物体的名字</param>
    /// <param name="callback">回调</param>
    public static void ShowGameObject(int count, string objname, Action callback = null, string Strcount = null)
    {
        // The object-name key takes priority over any icon in OnShow. A null Strcount is still
        // added as a key with a null value, and SetStrCount treats that the same as no text.
        Hashtable table = new Hashtable();
        table.Add(KEY_COUNT, count);
        table.Add(KEY_OBJ_NAME, objname);
        table.Add(KEY_CALLBACK, callback);
        table.Add(KEY_STRCOUNT, Strcount);
        UIManager.Instance.ShowUI(typeof(UI_BuySuccess).Name, table, UIManager.UIRootType.Normal);
    }

    public static void ShowStrImg(string imgIcon, string Strcount, Action callback = null)
    {
        // Strcount should be non-null here: no count key is added, so SetStrCount's numeric branch
        // would have nothing to parse.
        Hashtable table = new Hashtable();
        table.Add(KEY_IMG_ICON, imgIcon);
        table.Add(KEY_STRCOUNT, Strcount);
        table.Add(KEY_CALLBACK, callback);
        UIManager.Instance.ShowUI(typeof(UI_BuySuccess).Name, table, UIManager.UIRootType.Normal);
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);

        // Matches by GameObject name, so renaming the button in the scene breaks this branch.
        if (clickedObj.name == "UI_BuySucRightBtn")
        {
            if (mTempObj != null)
            {
                // If the effect manager throws while destroying, the object is removed directly
                // with Object.Destroy instead.
                try
                {
                    EffectAssetManager.DestroyEffect(mTempObj, 0f);
                }
                catch (Exception)
                {
                    UnityEngine.Object.Destroy(mTempObj);
                }
            }
            // UI_Coin listens for this event and rereads the coin and diamond totals from save
            // data.
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
            // Stopping before starting means a second click restarts the close animation instead
            // of running two copies at once.
            StopCoroutine("Changescale");
            StartCoroutine("Changescale");
            // The callback runs at once, while the close animation is still playing, not after the
            // UI has closed.
            if (mCallback != null)
            {
                mCallback();
            }
        }
    }

    /// <summary>
    /// Grows for 0.07 s, then starts a 0.1 s shrink and a 0.15 s fade together. It closes 0.10 s
    /// later, about 0.17 s after the click, so the fade has not finished when the UI closes.
    /// </summary>
    IEnumerator Changescale()
    {
        AudioController.Instance.Play(SoundID.UI_Back, false, AudioType.Sound);
        TweenScale.Begin(this.gameObject, 0.07f, Maxscale);
        yield return new WaitForSeconds(0.07f);
        TweenScale.Begin(this.gameObject, 0.1f, Minscale);
        TweenAlpha.Begin(this.gameObject, 0.15f, 0);
        yield return new WaitForSeconds(0.10f);
        UIManager.Instance.CloseUI("UI_BuySuccess", true);

    }

    protected override void Init()
    {
        base.Init();
        // Thing's atlas at Init time becomes the fallback for SetIcon and Reset.
        mDefaultAtlas = Thing.atlas;
    }

    protected override void OnShow()
    {
        base.OnShow();
        SetPop();
        // When the UI is shown without a table, no content, sound or callback is set up.
        if (this._parameterExtend != null)
        {
            // The sound is delayed by 0.1 s through Invoke by method name.
            Invoke("PlaySound", 0.1f);
            SetRenderQueue();
            SetBloodInUICoin(false);
            Hashtable table = (Hashtable)this._parameterExtend;
            // Hashtable returns null for a missing key, and casting null to Action gives a null
            // callback.
            this.mCallback = (Action)table[KEY_CALLBACK];
            SetStrCount(table);
            // Priority order: an object name first, then an explicit atlas key, otherwise an icon
            // from the default atlas.
            if (table.ContainsKey(KEY_OBJ_NAME))
            {
                SetObj((string)table[KEY_OBJ_NAME]);
            }
            else if (table.ContainsKey(KEY_IMG_UIATLAS))
            {
                SetIcon((string)table[KEY_IMG_ICON], (UIAtlas)table[KEY_IMG_UIATLAS]);

            }
            else
            {
                SetIcon((string)table[KEY_IMG_ICON]);
            }
        }
    }

    /// <summary>
    /// 加缩放动画
    /// </summary>
    private void SetPop()
    {
        // The component is added only once and then stays on the popup across later shows.
        if (this.gameObject.GetComponent<UIScaleControl>() == null)
        {
            this.gameObject.AddComponent<UIScaleControl>();
        }
    }

    private void SetStrCount(Hashtable table)
    {
        // A key present with a null value, as ShowGameObject adds by default, falls through to the
        // numeric branch.
        if (table.ContainsKey(KEY_STRCOUNT) && table[KEY_STRCOUNT] != null)
        {
            ThingNum.gameObject.SetActive(false);
            ThingDescript.gameObject.SetActive(true);
            SetStrNum(table[KEY_STRCOUNT].ToString());
        }
        else
        {
            ThingNum.gameObject.SetActive(true);
            ThingDescript.gameObject.SetActive(false);
            // The boxed int is turned into a string and parsed back: for example 3 becomes "3",
            // then 3, and is shown as "X3".
            SetNum(int.Parse(table[KEY_COUNT].ToString()));
        }
    }

    private void PlaySound()
    {
        AudioController.Instance.Play(SoundID.ShowProps, false, AudioType.Sound);
    }

    private void SetObj(string objName)
    {
        // Clears the icon so that no sprite shows behind the spawned object.
        Thing.spriteName = null;
        // Names starting with "pet" go to PetAssetManager. Substring(0, 3) needs a name at least
        // three characters long.
        if (objName.Substring(0, 3) != "pet")
        {
            // Names found in the item cache are created at once as models; any other name is
            // loaded as an effect through a callback.
            if (IsModel(objName))
            {
                var obj = InteractAssetManager.Instance.CreateItem(objName, default(Vector3));
                SetConfig(obj);
                mTempObj = obj;
            }
            else
            {
                // mTempObj is set only when this callback runs, so a click before the effect
                // arrives finds it null.
                EffectAssetManager.CreateEffect(objName, Vector3.zero, (x) =>
                {
                    SetConfig(x);
                    SetParticeDepth(x, mParticleLayer + 3);
                    mTempObj = x;
                });
            }
        }
        else
        {
            pet = PetAssetManager.CreatPet(objName, GlobalEnumDefine.LayerIdFor2DUI, false);
            // The pet gets a fixed local position and is not given Thing's parent or scale through
            // SetConfig.
            pet.transform.localPosition = new Vector3(0, -0.1f, -0.4f);
        }
    }

    private bool IsModel(string objName)
    {
        return InteractAssetManager.Instance.itemCache.ContainsKey(objName);
    }

    private void SetConfig(GameObject obj)
    {
        // Puts the object in Thing's slot under the same parent, with no rotation and a fixed
        // scale of 360 on each axis.
        obj.transform.parent = Thing.transform.parent;
        obj.transform.localPosition = Thing.transform.localPosition;
        obj.transform.rotation = Quaternion.identity;
        obj.transform.localScale = new Vector3(360, 360, 360);
    }

    /// <summary>
    /// Walks all descendants depth-first. Only children are checked, so a particle system on obj
    /// itself is not changed.
    /// </summary>
    private void SetParticeDepth(GameObject obj, int renderqueue)
    {
        for (int i = 0, max = obj.transform.childCount; i < max; ++i)
        {
            GameObject child = obj.transform.GetChild(i).gameObject;
            ParticleSystem particle = child.GetComponent<ParticleSystem>();
            if (particle != null)
            {
                particle.renderer.material.renderQueue = renderqueue;
            }
            SetParticeDepth(child, renderqueue);
        }
    }

    private void SetNum(int count)
    {
        // For example, 8000 is shown as "X8000".
        ThingNum.text = "X" + count;
    }

    private void SetStrNum(string Strcount)
    {
        ThingDescript.text = Strcount;
    }

    private void SetIcon(string iconName, UIAtlas mAtlas = null)
    {
        // Saves the current atlas before swapping so that Reset can restore it when the UI hides.
        if (mAtlas != null)
        {
            mTempAtlas = Thing.atlas;
            Thing.atlas = mAtlas;
        }
        else
        {
            Thing.atlas = mDefaultAtlas;
        }
        Thing.spriteName = iconName;
        Thing.MakePixelPerfect();
    }

    /// <summary>
    /// Affects only the direct children of the first ParicalLihua object, and each of them needs a
    /// renderer. Reset later puts them back to 3000.
    /// </summary>
    private void SetRenderQueue()
    {
        for (int i = 0; i < ParicalLihua[0].transform.childCount; ++i)
		{ 
            ParicalLihua[0].transform.GetChild(i).renderer.material.renderQueue = particleRenderQ;
		}
 
    }

    /// <param name="isShow">是否恢复</param>
    private void SetBloodInUICoin(bool isShow)
    {
        var ui = UIManager.Instance.GetUI(typeof(UI_Coin).Name);
        if (ui != null)
        {
            var _ui = ui as UI_Coin;
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Only the pet is destroyed here; mTempObj is handled by the right-button click.
        if (pet != null)
        {
            Destroy(pet);
        }
        Reset();
        SetBloodInUICoin(true);
    }

    /// <summary>
    /// Restores mTempAtlas if a custom atlas was ever used, otherwise the default atlas.
    /// </summary>
    private void Reset()
    {
        //这个图集是静态资源，需要替换
        if (mTempAtlas != null)
        {
            Thing.atlas = mTempAtlas;

        }
        else
        {
            Thing.atlas = mDefaultAtlas;
        }
        //粒子恢复默认
        for (int i = 0; i < ParicalLihua[0].transform.childCount; ++i)
        {
            // Puts the first ParicalLihua children back to queue 3000, undoing SetRenderQueue.
            ParicalLihua[0].transform.GetChild(i).renderer.material.renderQueue = 3000;
        }
    }
}
