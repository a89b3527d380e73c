/*
 * One pet entry in the pet list. Clicking an owned pet reopens UI_Pets with this entry's ID and
 * PosID set through UI_Pets' static fields. Clicking an unowned pet hides its slot object and
 * opens the name dialog, whose callback buys the pet. Buypet chooses a currency from the price
 * icon, pays, then names, unlocks and equips the pet. petset, started through InvokeRepeating,
 * shows the slot again once no tip frame is open. The IsShowPetskill UI event shows or hides the
 * skill-label grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_PetItem : MonoBehaviour
{
    public UISprite ShowPet;
    public UISprite ShowPetPro;
    public UIButton[] BtnState;
    public UILabel PetLV;
    public UISprite Buypetforpay;
    [HideInInspector]
    public List<string> petskillfont;
    
    [HideInInspector]
    public int ID;//宠物ID
    [HideInInspector]
    public int PosID;//装备位置ID
    public GameObject Petposobj;//宠物位置对象
    public GameObject bottom;
    public GameObject skillfontgrid;
    public GameObject[] skillfont;
    void Awake()
    {
   
          // Registered in Awake and removed in OnDestroy.
          UIManager.RegisterUIEventHander(UIEventType.IsShowPetskill, OnEvent);
        
        
    }
    void OnDestroy()
    {
        UIManager.UnregisterUIEventHander(UIEventType.IsShowPetskill, OnEvent);
    }
    void Start()
    {

    }

    void OnEnable()
    {
     
    }
    void OnDisable()
    {
      
    }
    public void Clickit()
    {
        //音效
        AudioController.Instance.Play(GameCommon.SoundID.PressKey, false, AudioType.Button);
        // A level of 0 means the pet is not owned. UI_Pets is closed and shown again after the
        // statics are set, so it reopens with this entry's values.
        if (PetAssetManager.Instance.GetPetLevel(ID) != 0)//有该宠物
        {
            UIManager.Instance.CloseUI("UI_Pets", false);
            UI_Pets.ID = ID;
            UI_Pets.posID = PosID;
            UIManager.Instance.ShowUI("UI_Pets", null, UIManager.UIRootType.Normal);
        }
        else//没有该宠物则购买或购买页面
        {
            Petposobj.SetActive(false);//影藏原来位置
            string[] src = new string[] {"Neo", "Shadow", "Roller", "King", "Sandy", "Don",
            "Martin", "Mikey", "Winston", "Alex",
            "米小涛", "小跟班", "随风如云", "柏拉图图", "路人甲", "泷泽",
            "萱萱", "绯色琉璃", "牛奶糖", "荷包蛋", 
            "肉小瘦", "棉花糖", "向乞丐求面包",
            "桐少","南笙几梦","锅大侠","战神",
            "小海绵哟","倔强的小草","苍月"};
            UI_Name.ShowName("宠物的名字",src, (x) =>
            {
                // Runs on every OK press. A flagged name only shows a tip, and UI_Name keeps the
                // dialog open in that case, so the player can try again.
                if (UI_Name.IsSensitiveTxt(x))
                {
                    UI_TipFrame.ShowTip("提示", "不能包含敏感词汇", 1, null);
                }
                else
                {
                    if (!string.IsNullOrEmpty(x) && x.Length > 0)
                    {
                        Buypet(x);
                    }

                }

            });
        }
    }
    void Buypet(string x)
    {
        Petposobj.SetActive(false);//影藏原来位置
        int paymode = 2;
        // The price icon's sprite picks the mode: Coin is 1, Diamond 2, Petchip 3. Any other
        // sprite keeps the default of 2.
        if (Buypetforpay.spriteName == "Diamond")
        {
            paymode = 2;//钻石购买宠物为2
        }
        else if (Buypetforpay.spriteName == "Coin")
        {
            paymode = 1;//金币购买宠物为1
        }
        else if (Buypetforpay.spriteName == "Petchip")
        {
            paymode = 3;//碎片购买宠物为3
        }
        // PetLV's text is parsed as the amount passed to Pay; a label that is not an integer
        // throws FormatException.
        if (GameFlow.Pay(paymode, System.Int32.Parse(PetLV.text)))
        {
            PetAssetManager.Instance.NameSetting(ID, x);
            PetAssetManager.Instance.Upgrade(ID, 1);//购买宠物并开启
            PetAssetManager.Instance.ChangePet(PosID, ID);//将购买的宠物装备起来
            // After a purchase only BtnState[1] stays visible; every other state button is hidden.
            BtnState[1].gameObject.SetActive(true);
            for (int i = 0; i < BtnState.Length; i++)
            {
                if (i != 1)
                {
                    BtnState[i].gameObject.SetActive(false);
                }
            }
            string str = PetAssetManager.Instance.GetModel(ID);
            UI_BuySuccess.ShowGameObject(0, str, () =>
            {
                // petset first runs 0.3 s after the success dialog's callback fires. It cancels
                // itself once no tip is showing, so the interval only matters while a tip stays
                // open: 10 s here, 0.5 s after a failed payment.
                InvokeRepeating("petset", 0.3f, 10f);
            }, "宠物购买成功");
        }
        else
        {
            InvokeRepeating("petset", 0.3f, 0.5f);
        }
    }
    /// <summary>
    /// Polled until no UI_TipFrame is showing, then it shows the slot object and stops its own
    /// repetition.
    /// </summary>
    void petset()//让提示面板不那么快关闭
    { 
        if (!UIManager.Instance.IsShowing(typeof(UI_TipFrame).Name))
        {
            Petposobj.SetActive(true);;//显示原来位置
            CancelInvoke("petset");
        }
    }
    void InsData()
    {
        // Shows one label per non-empty skill string and hides the rest. skillfont needs at least
        // petskillfont.Count entries. Example: 2 strings and 4 labels show entries 0 and 1, when
        // non-empty, and hide 2 and 3.
        for (int i = 0; i < petskillfont.Count; i++)
        {
            skillfont[i].SetActive(false);
            if (!string.IsNullOrEmpty(petskillfont[i]))
            {
                skillfont[i].gameObject.SetActive(true);
                skillfont[i].transform.GetChild(0).GetComponent<UILabel>().text = petskillfont[i];
            }
        }
        for (int i = 0; i < skillfont.Length; i++)
        {
            if (i >= petskillfont.Count)
            {
                skillfont[i].SetActive(false);
            }
        }
    }
    void OnEvent(UIEventType eventType, object parma)
    {
        if (eventType == UIEventType.IsShowPetskill)
        {
         

            if (skillfontgrid != null)
            {
                // parma must be a bool. True shows the grid only for owned pets; false hides it in
                // every case.
                if ((bool)parma)
                {

                    if (PetAssetManager.Instance.GetPetLevel(ID) != 0)
                    {
                        skillfontgrid.gameObject.SetActive(true);
                        InsData();
                    }
                }
                else
                {

                    skillfontgrid.gameObject.SetActive(false);
                }
            }
        }
    }


    void Update()
    {
    }
}
