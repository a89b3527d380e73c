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
    public static GameObject CreatePlayer(string name, int layer)
    {
        UnityEngine.Object temp = AssetLoader.Instance.LoadAsset(name, AssetLoader.PlayerPath);

        // A missing model gives an empty object of that name rather than null.
        if (temp == null)
        {
            Debuger.Log("Not Find Player Model=" + name);
            GameObject empty = new GameObject(name);
            empty.layer = layer;
            return empty;
        }

        GameObject tempO = UnityEngine.Object.Instantiate(temp) as GameObject;
        tempO.transform.localPosition = Vector3.zero;
        UIManager.SetLayerRecursively(tempO, layer);
        return tempO;
    }

    //生成展示用角色
    public static GameObject CreatRole(string name, int layer)
    {
        return CreatePlayer(name, layer);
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
