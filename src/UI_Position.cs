using UnityEngine;

/// <summary>
/// A place on a screen showing a model: the pet in slot petPos (1-3, nothing when the slot is
/// empty), or the current role in its worn costume when petPos is 0.
/// </summary>
public class UI_Position : MonoBehaviour
{
    /// <summary> 场景中显示 </summary>
    public const int LAYER_DEFAULT = GlobalEnumDefine.LayerIdForDefault;
    /// <summary> 界面中显示 </summary>
    public const int LAYER_UI = GlobalEnumDefine.LayerIdFor2DUI;

    /// <summary> 宠物位置 1-3, 0 为主角 </summary>
    public int petPos = 1;

    private GameObject model;

    public bool IsExistModel4Pet()
    {
        return model != null;
    }

    public void ShowModel(int layer)
    {
        DestoryModel();
        if (petPos == 0)
        {
            model = PlayerAssetManager.Instance.CreatroleForUI(layer);
        }
        else
        {
            int petId = SaveDataManager.GetPetInPos(petPos);
            if (petId == 0)
            {
                return;
            }
            model = PetAssetManager.CreatPet(PetAssetManager.Instance.GetModel(petId), layer);
        }
        model.transform.parent = transform;
        model.transform.localPosition = Vector3.zero;
    }

    public void DestoryModel()
    {
        if (model != null)
        {
            Destroy(model);
            model = null;
        }
    }
}
