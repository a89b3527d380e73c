/// <summary>
/// Layer a created model is put on; passed as the int layer of PlayerAssetManager.CreatePlayer,
/// MountAssetManager.CreateMount and PetAssetManager.CreatPet.
/// </summary>
public static class ModelLoadType
{
    /// <summary> 本地玩家(及其坐骑) </summary>
    public const int Local = GlobalEnumDefine.LayerIdForLocalPlayer;
    /// <summary> 本地玩家的宠物 </summary>
    public const int LocalPet = GlobalEnumDefine.LayerIdForPet;
}
