/*
 * Builds and manages the menu preview models: a role model with queued intro animations, and pet
 * models kept in the FollowPets slots. Awake stores the latest instance in the static Instance so
 * other UI code can reach it. RoleShow destroys the existing Role before creating a new one, so
 * repeated calls replace the model rather than adding more. PetShow writes only slot 0. The
 * positionID methods index FollowPets with positionID minus one, so positions are 1-based and must
 * be 1 to 4. SetPetToCenter also records the centred pet as CurrentShowPet, which ShowCurrentPet
 * shows or hides.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;


public class UI_Menu_PreShow : MonoBehaviour
{


    //角色对象
    public GameObject Role;
    //宠物对象,现实用的宠物
    public GameObject CurrentShowPet;
    private GameObject Mount;
    private GameObject player;
    public static UI_Menu_PreShow Instance = null;
    
    private Animation _animation;
    //纹理
    public RenderTexture texture;
    public GameObject[] FollowPets = new GameObject[4];
	
    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Local offsets for non-ground pets whose name contains "qie"; entry i-1 is applied when the
    /// name contains the digit i, for i from 1 to 5.
    /// </summary>
    private Vector3[] Qiepos = new Vector3[] 
    {
       new Vector3(0,0.131f,0),new Vector3(0,0.15f,0),new Vector3(0,0.12f,0),new Vector3(0,0.12f,0),new Vector3(0,0.07f,0)
    };
    /// <summary>
    /// Same scheme as Qiepos for names containing "cat"; PetShow's loop is bounded by
    /// Qiepos.Length, so this array needs at least as many entries.
    /// </summary>
    private Vector3[] Catpos = new Vector3[]
    {
        new Vector3( 0, 0.17f, 0),new Vector3( 0, 0.15f, 0),new Vector3( 0, 0.08f, 0),new Vector3( 0, 0.06f, 0),new Vector3( 0, 0.04f, 0)
    };
    /// <summary>
    /// 角色展示
    /// </summary>
    /// <param name="RoleID">角色ID</param>
    /// <param name="Showobj">  0为解锁，1为未解锁 </param>
    /// <param name="Layers"> 默认为16 ，生成角色图层 </param>
    public void RoleShow(int RoleID, int Showobj, int Layers = GlobalEnumDefine.LayerIdForPreVew)
    {
        // DestroyImmediate removes the previous model within this call, so it is gone before the
        // replacement is created and the two never render together.
        if (Role != null)
        {
            DestroyImmediate(Role);
        }
        Role = PlayerAssetManager.CreatRole(RoleAssetmanager.Instance.GetRoleData(RoleID), Layers);
        
        // UI_Menu_Preview gives the role its drag-to-rotate and tap-reaction input; it is added
        // only when the created model lacks it.
        if (Role.GetComponent<UI_Menu_Preview>() == null)
        {
            Role.AddComponent<UI_Menu_Preview>();
        }

        // StopAnimation clears whatever is playing, so the queued clips below start from a clean
        // state.
        PlayerAnimationController ani = Role.AddComponent<PlayerAnimationController>();
        ani.StopAnimation();

        // Showobj 0 plays "ui_1" once and then loops "stand"; 1 plays "ui_4" first. Any other
        // value leaves the role with its animation stopped.
        if (Showobj == 0)
        {
            ani.CrossFadeQueued("ui_1", WrapMode.Once, 0, 1f);
            ani.CrossFadeQueued("stand", WrapMode.Loop, 0, 0.5f);
        }
        else if (Showobj == 1)
        {
            ani.CrossFadeQueued("ui_4", WrapMode.Once, 0, 1f);
            ani.CrossFadeQueued("stand", WrapMode.Loop,0,0.5f);

        }
    }

    public void RoleShow()
    {

        // Picks the data ID to load.
        int useclothid = 1;
        // && binds tighter than ||, so each line is one range test. Worn clothes count only inside
        // the current role's range: 1-7 for role 1, 8-10 for role 2, 11-13 for role 3, 14-16 for
        // role 4. Otherwise the role ID itself is loaded. Example: role 2 wearing 9 loads data 9,
        // but role 2 wearing 5 loads data 2.
        if (SaveDataManager.CurUseClothers != 0 && SaveDataManager.CurUseClothers <= 7 && SaveDataManager.CurrentRoleID == 1 ||
            SaveDataManager.CurUseClothers > 7 && SaveDataManager.CurUseClothers <= 10 && SaveDataManager.CurrentRoleID == 2 ||
            SaveDataManager.CurUseClothers > 10 && SaveDataManager.CurUseClothers <= 13 && SaveDataManager.CurrentRoleID == 3 ||
            SaveDataManager.CurUseClothers > 13 && SaveDataManager.CurUseClothers <= 16 && SaveDataManager.CurrentRoleID == 4)
        {
            useclothid = SaveDataManager.CurUseClothers;
        }
       else
        {
            useclothid = SaveDataManager.CurrentRoleID;
        }
        if (Role != null)
        {
            DestroyImmediate(Role);
        }
        // Unlike the parameterised overload, this one always uses the preview layer and always
        // plays the "ui_1" then "stand" sequence.
        Role = PlayerAssetManager.CreatRole(RoleAssetmanager.Instance.GetRoleData(useclothid),GlobalEnumDefine.LayerIdForPreVew);
        if (Role.GetComponent<UI_Menu_Preview>() == null)
        {
            Role.AddComponent<UI_Menu_Preview>();
        }
        PlayerAnimationController ani = Role.AddComponent<PlayerAnimationController>();
        ani.StopAnimation();
        ani.CrossFadeQueued("ui_1", WrapMode.Once, 0, 1f);
        ani.CrossFadeQueued("stand", WrapMode.Loop, 0, 0.5f);
    }

    /// <summary>
    /// 生成一个宠物
    /// </summary>
    /// <param name="petID"></param>
    public void PetShow(int petID,int positionID,bool IsEvolveShader =false)
    {
        // In the evolve path, both branches create the pet in slot 0 the same way and skip the
        // per-model offsets. The colour-shift component is then added to the model's second child,
        // so GetChild(1) requires at least two children.
        if (IsEvolveShader)
        {
            if (PetAssetManager.Instance.IsGround(petID))
            {
                FollowPets[0] = PetAssetManager.CreatPet(PetAssetManager.Instance.GetModel(petID),GlobalEnumDefine.LayerIdForPreVew,false);
                FollowPets[0].tag = "Boss";

            }
            else
            {
                FollowPets[0] = PetAssetManager.CreatPet(PetAssetManager.Instance.GetModel(petID), GlobalEnumDefine.LayerIdForPreVew, false);
                FollowPets[0].tag = "Boss";
            }
            //开启变色shader
            FollowPets[0].transform.GetChild(1).gameObject.AddComponent<UnlitTextureColor>().BackHalfFromWhiteColor();
        }
        else
        {
            if (PetAssetManager.Instance.IsGround(petID))
            {
                FollowPets[0] = PetAssetManager.CreatPet(PetAssetManager.Instance.GetModel(petID), GlobalEnumDefine.LayerIdForPreVew, false);
                FollowPets[0].tag = "Boss";
                // Ground models whose name contains "05" get a fixed backward z offset instead of
                // the default position.
                if (FollowPets[0].name.Contains("05"))
                {
                    //因为狗的动态骨骼，所以单独改他的位置
                    FollowPets[0].transform.localPosition = new Vector3(0, 0, -0.114f);
                }
            }
            else
            {
                FollowPets[0] = PetAssetManager.CreatPet(PetAssetManager.Instance.GetModel(petID), GlobalEnumDefine.LayerIdForPreVew, false);
                FollowPets[0].tag = "Boss";
                // Tests every digit from 1 to 5, so a later match overwrites an earlier one.
                // Example: a name containing "cat" and "3" gets Catpos[2] = (0, 0.08, 0). A name
                // containing both "1" and "3" ends with index 2's offset.
                for (int i = 1; i <= Qiepos.Length; i++)
                {
                    if (FollowPets[0].name.Contains("cat"))
                    {

                        if (FollowPets[0].name.Contains(i.ToString()))
                        {
                            FollowPets[0].transform.localPosition = Catpos[i - 1];
                        }
                    }
                    else if (FollowPets[0].name.Contains("qie"))
                    {
                        if (FollowPets[0].name.Contains(i.ToString()))
                        {
                            FollowPets[0].transform.localPosition = Qiepos[i - 1];
                        }
                    }

                }
            }
        }
        
    }


    public void MountShow(int mountID, int ui)
    {
    }
    //销毁角色
    public void DesCurrentRole()
    {
        if (Role != null)//保证唯一性
        {
            // Destroy takes effect at the end of the frame and Role keeps its reference. After
            // that, Unity's overloaded null comparison treats the reference as null, which
            // RoleShow's check relies on.
            Destroy(Role);
        }
    }
    //销毁宠物
    public void DesCurrentPet()
    {
        if (FollowPets != null)
        {
            // The catch rethrows unchanged, so any exception reaches the caller exactly as if
            // there were no try block.
            try
            {
                for (int i = 0; i < FollowPets.Length; i++)
                {
                    Destroy(FollowPets[i]);
                }
            }
            catch (Exception)
            {

                throw;
            }
          
        }
    }
    //销毁单个宠物
    public void DesCurrentPet(int positionID)
    {
        // positionID is 1-based; 0 or a value above 4 indexes outside the array and throws
        // IndexOutOfRangeException.
        if (FollowPets != null&&FollowPets[positionID-1]!=null)
        {
            Destroy(FollowPets[positionID - 1]);
        }
    }
    //是否显示当前预览宠物
    public void ShowCurrentPet(bool isShow)
    {
        if (CurrentShowPet!=null)
        {
            CurrentShowPet.active = isShow;
        }
    }
    //销毁坐骑
    public void DesCurrentMount()
    {
    }
    public void SetPetToCenter(int positionID)
    {
        // The centred pet becomes CurrentShowPet, so a later ShowCurrentPet call shows or hides
        // this one.
        if (FollowPets[positionID - 1] != null)
        {
            FollowPets[positionID - 1].transform.localPosition = new Vector3(0, 0.3f, 0);
            CurrentShowPet = FollowPets[positionID - 1];
        }
    }
    public void SetPetToMainUIPos(int positionID)
    {
        Vector3 posVector3;
        switch (positionID)
        {
            case 1://第一位
                posVector3 = new Vector3(-0.248f, 0.575f, 0);
                break;
            case 2://第二位
                posVector3 = new Vector3(0.248f, 0.575f, 0);
                break;
            case 3://第三位
                posVector3 = new Vector3(-0.448f, 0.275f, 0);
                break;
            case 4://第四位
                posVector3 = new Vector3(0.448f, 0.275f, 0);
                break;

            default:
                posVector3 = new Vector3(-0.248f, 0.575f, 0);
                break;
        }
        FollowPets[positionID - 1].transform.localPosition = posVector3;
    }

}
