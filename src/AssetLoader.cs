/*
 * Loads game assets in three ways: synchronously from Resources by joining a folder prefix to a
 * name, deferred through a queue that a coroutine started in Awake drains every frame, and through
 * WWW from asset bundle files in persistent data, the packaged streaming assets or a remote root
 * URL. Instance is assigned in Awake, so static callers see null until this behaviour has
 * awakened. Scene loading first pulls three shared bundles per scene family (texture, shader,
 * prefab) into _sharedAssetCache, where they stay loaded until ClearSharedAsset unloads all of
 * them. UI prefabs are memoized by name in _uiCache; other loads are not cached by this class.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Aperture;
using GameCommon;

/// <summary>
/// 资源管理器类
/// @ 注意读取Resources文件夹下的时候是没有后缀名的
/// </summary>
public class AssetLoader : MonoBehaviour
{
    /// <summary> 资源统一前缘 </summary>
    public  const string Prefix = "Assets/";
    /// <summary> 界面路径 </summary>
    public const string UIPath = "UI/";
    /// <summary> 配置文件路径 </summary>
    public const string ConfigPath = "ConfigFiles/";
    /// <summary> 音频路径 </summary>
    public const string AudioPath = "Prefabs/Audios/";
    /// <summary> 交互物路径 </summary>
    public const string InteractPath = "Prefabs/Items/";
    /// <summary> 预设资源路径 </summary>
    public const string PrefabPath = "Prefabs/";
    /// <summary> 玩家资源路径 </summary>
    public const string PlayerPath = "Prefabs/Players/";
    /// <summary> 宠物资源文件夹 </summary>
    public const string PetPath = "Prefabs/Pets/";
    /// <summary> 特效资源文件夹 </summary>
    public const string EffectPath = "Prefabs/Effects/";
    /// <summary> 默认路径 </summary>
    public const string DefaultPath = "";  

    /// <summary> 按帧间隔加载资源的间隔时间 </summary>
    public const float loadInterval = 0.01f;

    /// <summary> 资源路径 </summary>
    public const string urlRoot = "http://192.168.0.164:6061/Assetbundles";
    /// <summary>
    /// Holds whichever instance awoke last; the asset manager classes reach the loader only through
    /// Instance.
    /// </summary>
    private static AssetLoader _Instance;
    public static AssetLoader Instance { get { return _Instance; } }

    /// <summary> 界面对象的缓存字典 </summary>
    private Dictionary<string, GameObject> _uiCache = new Dictionary<string, GameObject>();
    /// <summary> 资源加载队列 </summary>
    private Queue<Action> _loadCache = new Queue<Action>();

    /// <summary>
    /// Keyed by the file name given to LoadCachedShared, for example "lufei_tex"; entries stay
    /// loaded across scene loads and are removed only by ClearSharedAsset.
    /// </summary>
    private Dictionary<string, AssetBundle> _sharedAssetCache = new Dictionary<string, AssetBundle>();

    void Awake()
    {
        _Instance = this;
        // The drain loop lives only as long as this behaviour's coroutine runs, so LoadAssetAsy
        // callbacks fire only while its GameObject is active.
        StartCoroutine("OnLoadAssetAsy");
    }

    void OnDestroy()
    {
        // Only the two reference caches are emptied here; bundles in _sharedAssetCache are neither
        // cleared nor unloaded.
        _uiCache.Clear();
        _loadCache.Clear();
    }

    /// <summary> 中转执行队列中事件 </summary>
    IEnumerator OnLoadAssetAsy()
    {
        while (true)
        {
            // Keeps dequeuing until the queue is empty, which includes actions that callbacks
            // enqueue during the drain, so everything queued is handled in the same pass before
            // the frame yield.
            while (_loadCache.Count > 0)
            {
                Action act = _loadCache.Dequeue();
                // A throwing action is logged and skipped, so the rest of the queue still runs and
                // the exception does not end the coroutine.
                try
                {
                    act();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            // Resumes once per frame; with an empty queue each pass costs only the Count check.
            yield return null;
        }
    }
    #region  Resouce Load Method

    /// <summary> 加载Resources资源对象 </summary>
    public UnityEngine.Object LoadAsset(string name, string path)
    {
        return LoadAsset<UnityEngine.Object>(name, path);
    }

    /// <summary> 加载资源公共 </summary>
    public T LoadAsset<T>(string name, string path) where T : UnityEngine.Object
    {
        // Resources paths carry no extension, and with DefaultPath the name must be the full path
        // under Resources. The result is null when nothing matches or the asset is not a T.
        T result = Resources.Load<T>(path + name);
        // Every result passes through OnFitDevice before it is returned, as null when it is not a
        // GameObject.
        AssetBufferBase.OnFitDevice((result as GameObject));
        return result;
    }

    /// <summary> 加载资源, name 为 Resources 下的完整路径 </summary>
    public T LoadAsset<T>(string name) where T : UnityEngine.Object
    {
        return LoadAsset<T>(name, DefaultPath);
    }

    /// <summary> 异步方式加载资源 @call-back : 返回加载后的对象 </summary>
    public void LoadAssetAsy(string name, string path, Action<UnityEngine.Object> callback)
    {
        // The load runs later, when the drain coroutine next reaches this action in enqueue order,
        // and the result goes to the callback.
        _loadCache.Enqueue(delegate
        {
            // With a null callback the load itself is skipped, not just the notification.
            if (callback != null)
                callback(LoadAsset(name, path));
        });
    }

    #endregion

    #region Common Load Method

    /// <summary> 加载UI预制,会缓存对象 </summary>
    public GameObject LoadUI(string name)
    {
        if (!_uiCache.ContainsKey(name))
        {
            // Whatever the load returns is cached, including null, so a missing UI prefab is not
            // looked up again. The entry is the prefab asset, not an instance.
            _uiCache[name] = LoadAsset(name, UIPath) as GameObject;
        }
        return _uiCache[name];
    }

    /// <summary> 加载预设文件 </summary>
    public GameObject LoadPreAsset(string name)
    {
        return LoadAsset(name, PrefabPath) as GameObject;
    }

    ///<summary> 加载材质球 </summary>
    public Material LoadMaterial(string name,string path)
    {

            // The caller supplies the folder; a result that is not a Material becomes null.
            return LoadAsset(name, path) as Material;

    }
    #endregion

    #region Assistant Method

    public static GameObject AttachObject(GameObject prefab, GameObject parentObj, bool setLayer = true)
    {
        // Instantiates a copy of the prefab and hands it to AttachObject_Obj for parenting.
        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        return AttachObject_Obj(go, parentObj, setLayer);
    }

    public static GameObject AttachObject_Obj(GameObject go, GameObject parentObj, bool setLayer = true)
    {
        Transform parentTransform = parentObj.transform;
        if (null == parentTransform)
        {
            return null;
        }
        // Assigning transform.parent keeps the world pose, which is why local position, rotation
        // and scale are overwritten right after.
        go.transform.parent = parentTransform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        // Multiplies each axis of the child's local scale by the parent's lossy scale. For
        // example, local (1,1,1) under a parent with lossy scale (2,2,2) becomes local (2,2,2).
        go.transform.localScale = new Vector3(go.transform.localScale.x * parentTransform.lossyScale.x, go.transform.localScale.y * parentTransform.lossyScale.y,
            go.transform.localScale.z * parentTransform.lossyScale.z);
        if (setLayer)
        {
            // The parent's layer is applied to the new object through NGUITools.SetLayer.
            NGUITools.SetLayer(go, parentObj.layer);
        }

        return go;
    }

    #endregion
    #region Cached Methods

    /// <summary>
    /// Loads a shared bundle from the persistent-data cache under /Scene/. A name that is already
    /// cached ends the coroutine at once, so callers can yield on it again without reloading.
    /// </summary>
    public IEnumerator LoadCachedShared(string fileName,Action<GameObject> callBack = null)
    {
        if (_sharedAssetCache.ContainsKey(fileName))
        {
            yield break;
        }
        string url = GetCachedAssetUrl("/Scene/" + fileName);
        WWW www = new WWW(url);
        www.threadPriority = ThreadPriority.Low;
        yield return www;

        // On a download error nothing is cached and the coroutine ends, so a caller yielding on it
        // carries on as if it had finished.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debuger.LogError(www.error);
            yield break;
        }
        // The bundle is stored only after a download with no error that gives a bundle (an
        // overlapping call's second copy of a loaded bundle gives none). Else nothing is cached, so
        // a later call retries.
        yield return www.assetBundle;

        if (www.assetBundle != null)
        {
            _sharedAssetCache[fileName] = www.assetBundle;
        }
    }

    public void ClearSharedAsset()
    {
        foreach (KeyValuePair<string, AssetBundle> ab in _sharedAssetCache)
        {
            // Unload(true) also destroys the objects loaded from each bundle. The dictionary is
            // then emptied, so the next LoadCachedShared call loads from disk again.
            ab.Value.Unload(true);
        }
        _sharedAssetCache.Clear();
    }
    /// <summary>
    /// 根据本地缓存资源的短URL获得本地缓存资源的路径
    /// </summary>
    /// <param name="shortUrl"></param>
    /// <returns></returns>
    public string GetCachedAssetUrl(string shortUrl)
    {
        return string.Format("file:///{0}/AssetBundles{1}.assetbundle", Application.persistentDataPath, shortUrl);
    }
    /// <summary>
    /// 根据本地缓存资源的短路径获得本地缓存资源的文件夹
    /// </summary>
    /// <param name="shortFolder"></param>
    /// <returns></returns>
    public string GetCachedAssetFolder(string shortFolder)
    {
        // Gives the folder form with no scheme and no extension, for file-system calls on a cache
        // directory.
        return string.Format("{0}/AssetBundles{1}", Application.persistentDataPath, shortFolder);
    }
    /// <summary>
    /// 根据本地缓存资源的短URL获得本地缓存资源的路径
    /// </summary>
    /// <param name="shortUrl"></param>
    /// <returns></returns>
    public string GetCachedAssetPath(string shortUrl)
    {
        return string.Format("{0}/AssetBundles{1}.assetbundle", Application.persistentDataPath, shortUrl);
    }
    /// <summary>
    /// 根据本地缓存临时文件名获得路径
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public string GetTempAssetPath(string fileName)
    {
        // Joins the name to Application.temporaryCachePath with a slash, so the name should not
        // start with one.
        return string.Format("{0}/{1}", Application.temporaryCachePath, fileName);
    }
    /// <summary>
    /// 根据包内资源的短URL获得包内资源的路径
    /// </summary>
    /// <param name="shortUrl"></param>
    /// <returns></returns>
    public string GetStreamingAssetUrl(string shortUrl)
    {
        return "jar:file://" + Application.dataPath + "!/assets/AssetBundles" + shortUrl + ".assetbundle";
    }
    /// <summary>
    /// 根据关卡资源名获得场景大类，例如"lufei_1"，则返回"lufei"，作为公共资源前缀
    /// </summary>
    /// <param name="resName"></param>
    /// <returns></returns>
    public static string GetSceneTypeName(string resName)
    {
        // Splits at the first underscore: "lufei_1" gives "lufei", "a_b_c" gives "a" and "_x"
        // gives an empty string. A name with no underscore gives "noname", so all such scenes
        // share one set of shared bundles.
        int index = resName.IndexOf("_");
        if (index != -1)
        {
            return resName.Substring(0, index);
        }
        return "noname";
    }

    public static string GetBackgroundName(string resName)
    {
        // For example, "lufei_1" gives "lufei_bg", and a name with no underscore gives
        // "noname_bg".
        return GetSceneTypeName(resName) + "_bg";
    }


    /// <summary>
    /// Loads a scene from a cached bundle. The scene is loaded by fileName, so the bundle must hold
    /// a scene of that name.
    /// </summary>
    public IEnumerator LoadCachedScene(string fileName,bool additive, Action<GameObject> callBack = null)
    {
        string url = GetCachedAssetUrl("/Scene/" + fileName);
        string sharedName = GetSceneTypeName(fileName);
        // The three shared bundles are awaited one after another before the scene bundle is
        // fetched, so they are in memory when the level loads. Any that is already cached is
        // skipped.
        yield return StartCoroutine(LoadCachedShared(sharedName + "_tex"));
        yield return StartCoroutine(LoadCachedShared(sharedName + "_shader"));
        yield return StartCoroutine(LoadCachedShared(sharedName + "_prefab"));
        WWW www = new WWW(url);
        www.threadPriority = ThreadPriority.Low;
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debuger.LogError(www.error);
            yield break;
        }
        // Reading assetBundle loads the bundle and makes its scene loadable by name. It has to
        // stay loaded until the level load finishes, so the unload comes after the yield.
        yield return www.assetBundle;
        if (additive)
        {
            yield return Application.LoadLevelAdditiveAsync(fileName);
        }
        else
        {
            yield return Application.LoadLevelAsync(fileName);
        }
        // Unload(false) frees the bundle but keeps the objects of the scene that has been loaded.
        www.assetBundle.Unload(false);

        if (callBack != null)
        {
            // The callback only signals completion and always gets null. After a download error it
            // is not called.
            callBack(null);
        }
    }

    /// <summary>
    /// shortUrl must include its leading slash and folder, for example "/Scene/x". The callback
    /// gets the bundle's mainAsset, and the bundle and the WWW are released after the callback
    /// returns.
    /// </summary>
    public IEnumerator LoadCachedAsset(string shortUrl, Action<UnityEngine.Object> callBack = null)
    {
        string url = GetCachedAssetUrl(shortUrl);
        WWW www = new WWW(url);
        www.threadPriority = ThreadPriority.Low;
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debuger.LogError(www.error);
            yield break;
        }

        yield return www.assetBundle;

        if (callBack != null)
        {
            callBack(www.assetBundle.mainAsset);
        }
        // Unload(false) keeps the main asset handed to the callback.
        www.assetBundle.Unload(false);
        www.Dispose();
    }



    public IEnumerator LoadStreamingAsset(string shortUrl, Action<WWW>callBack = null)
    {
        string url = GetStreamingAssetUrl(shortUrl);
        WWW www = new WWW(url);
        www.threadPriority = ThreadPriority.High;
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debuger.LogError(www.error);
            yield break;
        }
        if (callBack != null)
        {
            callBack(www);
        }
        yield return null;
    }

    public string GetWWWAssetPath(string shortUrl, string ext = "assetbundle")
    {
        // For example, GetWWWAssetPath("/foo", "txt") gives urlRoot + "/foo.txt"; shortUrl needs
        // its leading slash.
        return string.Format("{0}{1}.{2}", urlRoot, shortUrl, ext);
    }

    public IEnumerator LoadWWWAsset(string shortUrl, Action<WWW> callBack = null)
    {
        string url = GetWWWAssetPath(shortUrl, "assetbundle");
        WWW www = new WWW(url);
        www.threadPriority = ThreadPriority.Normal;
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debuger.LogError(www.error);
            if (callBack != null)
            {
                callBack(www);
            }
            yield break;
        }

        yield return www.assetBundle;
        if (callBack != null)
        {
            callBack(www);
        }
    }



    public IEnumerator LoadWWWText(string shortUrl, Action<string> callBack = null)
    {
        string url = GetWWWAssetPath(shortUrl, "txt");
        WWW www = new WWW(url);
        www.threadPriority = ThreadPriority.Normal;
        bool timeOut = false;
        // After 5 seconds the timer marks a timeout only if progress is still exactly 0, so a
        // download that has started may run past 5 seconds.
        CustomerUpdateMono.Instance.SetTimer(5f, delegate {
            if (www != null)
            {
                if (www.progress == 0)
                {
                    timeOut = true;
                }
            }
        });

        // Polls once per frame and leaves early as soon as the timer has flagged a timeout.
        while (!www.isDone)
        {
            if (timeOut)
            {
                break;
            }
            yield return null;
        }
        if (timeOut)
        {
            if (callBack != null)
            {
                callBack("error");
            }
            yield break;
        }
       
        if (!string.IsNullOrEmpty(www.error))
        {
            Debuger.LogError(www.error);
            if (callBack != null)
            {
                callBack("error");
            }
            www.Dispose();
            www = null;
            yield break;
        }

        yield return www.assetBundle;
        if (callBack != null)
        {
            callBack(www.text);
        }
        // Nulling www after the callback makes the pending timer's null check skip it if it fires
        // later.
        www.Dispose();
        www = null;
    }

    /// <summary>
    /// 以同步方式获取本地资源文本内容
    /// </summary>
    /// <param name="shortUrl"></param>
    /// <returns></returns>
    public string LoadStreamText(string shortUrl)
    {
        string url = "jar:file://" + Application.dataPath + "!/assets" + shortUrl + ".txt";
        WWW www = new WWW(url);
        while (!www.isDone) { }
        return www.text;
    }

    /// <summary>
    /// 以同步方式获取本地资源图片
    /// </summary>
    /// <param name="shortUrl"></param>
    /// <returns></returns>
    public Texture2D LoadStreamTexture(string shortUrl)
    {
        // Uses the same blocking read as LoadStreamText, but for a .png under assets, returned as
        // a texture.
        string url = "jar:file://" + Application.dataPath + "!/assets" + shortUrl + ".png";
        WWW www = new WWW(url);
        while (!www.isDone) { }
        return www.texture;
    }

    #endregion
}
