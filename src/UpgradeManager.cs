/*
 * Runs the startup resource flow as coroutines. It loads or creates the saved game setting, lets
 * FramesPerSecond pick the quality, and on first boot copies every bundle named in the bundled
 * release list into the cache folder. With any network, it reads the server's resource version,
 * asks the player before upgrading, then downloads one version's file list at a time into the
 * cache. The local version is kept in RuntimeGlobalValue.Setting and written back to
 * GameSetting.txt through SaveConfig, whose path GetSetting must set first.
 */
using GameCommon;
using System.Collections;
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class UpgradeManager : MonoSingleton<UpgradeManager>
{
    public class ServerSetting
    {
        public int resVersion;        
    }

    string settingPath = string.Empty;
    string folderName = string.Empty;

    /// <summary>
    /// Server-side version from the last check. It stays 0 when the check fails and is set to 0 on
    /// any upgrade failure, so it exceeds the local version only after a successful read.
    /// </summary>
    ServerSetting settingOnFly = new ServerSetting();
    /// <summary>
    /// 检查更新
    /// </summary>
    /// <returns></returns>
    public IEnumerator Checking()
    {
        RuntimeGlobalValue.Setting = GetSetting();
        // Runs while firstBoot is still true, so automatic quality selection happens only on the
        // first launch.
        FramesPerSecond.AutoSetQuality();

        if (RuntimeGlobalValue.Setting.firstBoot)
        {
            // The coroutine is started by method name, so renaming DecompressAsset or
            // UpgradeOneVersion must be matched in these strings.
            yield return StartCoroutine("DecompressAsset");
            RuntimeGlobalValue.Setting.firstBoot = false;
            
            SaveConfig(RuntimeGlobalValue.Setting);
        }

        //启动更新
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            UI_LoadingStart.OnProgress("检查更新..", 0.0F);
            yield return null;

            yield return StartCoroutine(AssetLoader.Instance.LoadWWWText("/ServerSetting", delegate(string set)
            {
                if (!set.Equals("error"))
                {
                    Hashtable json = MiniJSON_ForGC.JsonDecode(set) as Hashtable;
                    settingOnFly.resVersion = Utility.StringToInt32(json["resVersion"].ToString(), 0);

                    if (RuntimeGlobalValue.Setting.resVersion < settingOnFly.resVersion) UI_LoadingStart.OnProgress("发现新版本..", 1f);
                    else UI_LoadingStart.OnProgress("已是最新版..", 1f);
                }
                else
                {
                    UI_LoadingStart.OnProgress("检查失败..", 1f);
                }
            }));

            yield return null;
            // Only reached when the server is ahead. The tip callback records the answer and
            // closes the frame, and the loop below polls IsShowing each frame until that happens.
            if (RuntimeGlobalValue.Setting.resVersion < settingOnFly.resVersion)
            {
                bool startUpgrade = false;
                UI_TipFrame.ShowTip("提示", "发现新版本是否更新?", 2, delegate(bool b)
                {
                    startUpgrade = b;
                    UIManager.Instance.CloseUI("UI_TipFrame",false);
                });
                var ui = UIManager.Instance.GetUI("UI_TipFrame");
                while (ui.IsShowing)
                {
                    yield return null;
                }
                // Declining ends the whole check without downloading anything on this launch.
                if (startUpgrade == false) yield break;
            }

            // Versions are applied one at a time. Each step records its version once its files are
            // in; a failed step zeroes the server value, which ends the loop.
            while (RuntimeGlobalValue.Setting.resVersion < settingOnFly.resVersion)
            {
                // Example: a local version of 3 and a server version of 5 run UpgradeOneVersion(4)
                // and then UpgradeOneVersion(5), each raising the local version by one on success.
                yield return StartCoroutine("UpgradeOneVersion", RuntimeGlobalValue.Setting.resVersion + 1);             
            }
        }
        yield return null;
    }


    /// <summary>
    /// 解压缩默认资源
    /// </summary>
    /// <returns></returns>
    IEnumerator DecompressAsset()
    {
        string folderRoot = AssetLoader.Instance.GetCachedAssetFolder(string.Empty);

        if (!Directory.Exists(folderRoot)) Directory.CreateDirectory(folderRoot);

        string data = AssetLoader.Instance.LoadStreamText("/AssetBundles/ReleaseList");

        ArrayList array = MiniJSON_ForGC.JsonDecode(data) as ArrayList;
        int len = array.Count;

        for (int i = 0; i < len; ++i)
        {
            // Progress is the share of entries done: with 4 entries it reports 0.25, 0.5, 0.75 and
            // 1.
            UI_LoadingStart.OnProgress(string.Format("正在解压资源({0}/{1})..", i + 1, len), (i + 1f) / len);
            yield return StartCoroutine("DecompressOne", array[i].ToString());
        }
    }

    /// <summary>
    /// 解压缩默认资源一个
    /// </summary>
    /// <returns></returns>
    IEnumerator DecompressOne(string shortUrl)
    {
        yield return StartCoroutine(AssetLoader.Instance.LoadStreamingAsset(shortUrl, delegate(WWW w)
        {
            string savePath = AssetLoader.Instance.GetCachedAssetPath(shortUrl);
            // folderName is overwritten for each file and used only to create the target
            // directory.
            folderName = Path.GetDirectoryName(savePath);

            if (!Directory.Exists(folderName)) Directory.CreateDirectory(folderName);
            File.WriteAllBytes(savePath, w.bytes);
            // Unload(true) also drops any objects loaded from the bundle. Only its bytes are kept,
            // written to disk above.
            w.assetBundle.Unload(true);
            w.Dispose();
        }));
    }

    /// <summary>
    /// 升级一个版本,找到该版本的下载列表
    /// </summary>
    /// <param name="version"></param>
    /// <returns></returns>
    IEnumerator UpgradeOneVersion(int version)
    {
        ArrayList downLoadList = new ArrayList();
        yield return StartCoroutine(AssetLoader.Instance.LoadWWWText(string.Format("/{0}/ReleaseList", version), delegate(string list)
        {
            if (list.Equals("error") || !(MiniJSON_ForGC.JsonDecode(list) is ArrayList))
            {
                // A failed fetch or a list that is no list: zeroing stops the outer loop in
                // Checking; downLoadList stays empty, so nothing downloads.
                settingOnFly.resVersion = 0;
                UI_LoadingStart.OnProgress("更新失败..", 1.0F);
            }
            else
            {
                downLoadList = MiniJSON_ForGC.JsonDecode(list) as ArrayList;
            }
        }));
        if (settingOnFly.resVersion == 0) yield break;

        string shortUrl = string.Empty;
        string savePath = string.Empty;
        string cacheRoot = AssetLoader.Instance.GetCachedAssetFolder(string.Empty);
        int len = downLoadList.Count;

        bool isError = false;

        //下载更新列表里面的资源
        for (int i = 0; i < len; ++i)
        {
            // The remote path adds the version folder in front, so an entry of /a at version 4
            // fetches /4/a. The cache path uses the entry alone, so a newer version overwrites the
            // older copy.
            shortUrl = string.Format("/{0}{1}", version, downLoadList[i].ToString());
            savePath = AssetLoader.Instance.GetCachedAssetPath(downLoadList[i].ToString());

            UI_LoadingStart.OnProgress(string.Format("正在下载({0}/{1})..", i + 1, len), (i + 1f) / len);

            // An entry whose cache path resolves outside the cache root is treated as a failed
            // download and is not written.
            if (!IsInsideFolder(cacheRoot, savePath))
            {
                isError = true;
            }
            else
            {
                yield return StartCoroutine(AssetLoader.Instance.LoadWWWAsset(shortUrl, delegate(WWW w)
                {
                    // A response with an error or no loadable bundle fails this step. The WWW is
                    // disposed in both cases.
                    if (!string.IsNullOrEmpty(w.error) || null == w.assetBundle)
                    {
                        isError = true;
                    }
                    else
                    {
                        string folderPath = Path.GetDirectoryName(savePath);
                        if (!Directory.Exists(folderPath)) Directory.CreateDirectory(folderPath);

                        File.WriteAllBytes(savePath, w.bytes);
                        w.assetBundle.Unload(true);
                    }
                    w.Dispose();
                }));
            }

            // Stops on the first failure; the version stays the last one installed.
            if(isError)
            {
                settingOnFly.resVersion = 0;
                UI_LoadingStart.OnProgress(string.Format("更新失败({0}_{1}),停止更新..", version, i + 1), 1.0F);
                yield return new WaitForSeconds(1);
                yield break;
            }
        }
        // Records and persists the version only after every file in this version succeeded.
        RuntimeGlobalValue.Setting.resVersion = version;
        SaveConfig(RuntimeGlobalValue.Setting);
    }


    private static bool IsInsideFolder(string folder, string path)
    {
        if (string.IsNullOrEmpty(folder)) folder = ".";
        // The separator is appended so that a sibling such as /data/cache2 does not count as
        // inside /data/cache. The ordinal comparison is case-sensitive, and an empty folder means
        // the working directory.
        string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(path).StartsWith(root, System.StringComparison.Ordinal);
    }

    GameSetting GetSetting()
    {
        GameSetting setting = null;
        // Sets settingPath, which SaveConfig reuses. A missing file is replaced at once by a
        // default setting written to disk.
        settingPath = Application.persistentDataPath + "/GameSetting.txt";

        if (!File.Exists(settingPath))
        {
            setting = new GameSetting();
            File.WriteAllText(settingPath, setting.Serialize());
        }
        else
        {
            string json = File.ReadAllText(settingPath);
            setting = IDataCell.Deserialize<GameSetting>(json);
        }

        return setting;
    }

    public void SaveConfig(GameSetting setting)
    {
        File.WriteAllText(settingPath, setting.Serialize());
    }
}
