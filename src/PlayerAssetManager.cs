using UnityEngine;

/// <summary>
/// Creates the runner models from Prefabs/Players/ (model names come from the Role table through
/// RoleAssetmanager.GetRoleData).
/// </summary>
public class PlayerAssetManager
{
    private static PlayerAssetManager _instance;

    public static PlayerAssetManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PlayerAssetManager();
            }
            return _instance;
        }
    }

    //加载生成玩家
    /// <summary>
    /// The runner: an object of that name holding the model as a child, so ChangePlayerModel can
    /// swap the model. A missing model leaves the runner empty.
    /// </summary>
    public static GameObject CreatePlayer(string name, int layer)
    {
        GameObject runner = new GameObject(name);
        runner.layer = layer;
        GameObject model = AssetLoader.Instance.LoadAsset(name, AssetLoader.PlayerPath) as GameObject;
        if (model == null)
        {
            Debuger.Log("Not Find Player Model=" + name);
            return runner;
        }
        AssetLoader.AttachObject(model, runner, true);
        return runner;
    }

    //生成展示用角色
    /// <summary>
    /// The model itself (its root holds the Animation and is tagged Player). A missing model gives
    /// an empty object of that name rather than null.
    /// </summary>
    public static GameObject CreatRole(string name, int layer)
    {
        UnityEngine.Object asset = AssetLoader.Instance.LoadAsset(name, AssetLoader.PlayerPath);
        if (asset == null)
        {
            Debuger.Log("Not Find Player Model=" + name);
            GameObject empty = new GameObject(name);
            empty.layer = layer;
            return empty;
        }

        GameObject role = UnityEngine.Object.Instantiate(asset) as GameObject;
        role.transform.localPosition = Vector3.zero;
        UIManager.SetLayerRecursively(role, layer);
        return role;
    }

    /// <summary>
    /// 当前角色(含当前服装)的展示模型
    /// </summary>
    public GameObject CreatroleForUI(int layer)
    {
        int roleId = SaveDataManager.CurrentRoleID;
        int clothers = SaveDataManager.CurUseClothers;
        // Outfits 1-7 belong to role 1, 8-10 to role 2, 11-13 to role 3, 14-16 to role 4; an
        // outfit of another role is not used.
        int[] firstClothers = { 0, 1, 8, 11, 14 };
        int[] lastClothers = { 0, 7, 10, 13, 16 };
        int id = roleId;
        if (roleId >= 1 && roleId <= 4 && clothers >= firstClothers[roleId] && clothers <= lastClothers[roleId])
        {
            id = clothers;
        }
        return CreatRole(RoleAssetmanager.Instance.GetRoleData(id), layer);
    }
}
