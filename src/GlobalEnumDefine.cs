using UnityEngine;

/// <summary>
/// Layer indices must match the layer setup in the project; raw numbers fed to layer masks need
/// shifting, e.g. 1 &lt;&lt; 9.
/// </summary>
public class GlobalEnumDefine : MonoBehaviour
{
    /// <summary>
    /// 游戏的默认物体层级
    /// </summary>
    public const int LayerIdForDefault = 0;
    /// <summary>
    /// 忽略射线检测
    /// </summary>
    public const int LayerIdForIgnoreRaycast = 2;
    /// <summary>
    /// 水
    /// </summary>
    public const int LayerIdForWater = 4;
    /// <summary>
    /// 2DUI
    /// </summary>
    public const int LayerIdFor2DUI = 5;
    /// <summary>
    /// 2DUI Touch
    /// </summary>
    public const int LayerIdFor2DUIWithTouch = 8;
    /// <summary>
    /// 本地玩家,Player内部使用Action来保证层级统一
    /// </summary>
    public const int LayerIdForLocalPlayer = 9;
    /// <summary>
    /// 场景交互物
    /// </summary>
    public const int LayerIdForScenceInteract = 10;
    /// <summary>
    /// 场景中不受到灯光影响的物体
    /// </summary>
    public const int LayerIdForNoLighting = 11;
    /// <summary>
    /// 场景中受到灯光影响的物体
    /// </summary>
    public const int LayerIdForLighting = 12;
    /// <summary>
    /// 宠物
    /// </summary>
    public const int LayerIdForPet = 13;
    /// <summary>
    /// 怪
    /// </summary>
    public const int LayerIdForMonster = 14;
    /// <summary>
    /// 预览
    /// </summary>
    public const int LayerIdForPreVew = 16;
    /// <summary>
    /// 2DUI_Top
    /// </summary>
    public const int LayerIdFor2DUI_Top = 20;
    /// <summary>
    /// 2DUI_Middle
    /// </summary>
    public const int LayerIdFor2DUI_Middle = 21;

    #region Tag
    /// <summary>
    ///  Tag标签 
    /// </summary>
    public static string MyTag = "MyTag";
    #endregion
}
