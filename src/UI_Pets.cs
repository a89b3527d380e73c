using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameCommon;

/// <summary>
/// 宠物界面: the list of every pet (one UI_PetItem each: buy and name a pet not owned, or pick an
/// owned one), and the picked pet (ID, for slot posID): name, level, feeding progress, intimacy,
/// skills, the foods it wants and the foods in stock. A tap on a food feeds one to the pet
/// (PeteatFood on the UI camera), "UI_Pets_Upgrade" raises the level once the wanted foods are
/// eaten, "UI_Pets_Evolve" opens the evolve choice (UI_SelSkill), "UI_Pets_Use" takes the pet into
/// its slot, "UI_AddFoodbtn" opens the food shop, "ReturnButton" goes back to the menu.
/// </summary>
public class UI_Pets : UIBase
{
	public static int ID;		//当前宠物ID, set by UI_PetItem before showing
	public static int posID;	//当前宠物的装备位置 (1..3)

	public UIGrid petGrid;				//宠物列表
	public GameObject petItem;			//UI_PetItem 模板 (inactive, outside the grid)
	public UILabel petName;				//宠物名字
	public UILabel petDesc;				//宠物描述
	public UILabel petLevel;			//宠物等级 (in "UI_Pets_Levels")
	public UISlider levelProgress;		//喂养进度 (in "UI_Pets_Levels")
	public UILabel petIntimate;			//亲密度
	public UILabel petSkill;			//技能描述
	public UILabel desiredFoods;		//期望食物
	/// <summary>
	/// 食物: one object per PetFoodData.FoodType, named after it (Apple ... Prawn), with a
	/// UIDragDropItem and a collider; child "Count" (UILabel) shows the stock.
	/// </summary>
	public GameObject[] foods;
	public GameObject upgradeButton;	//"UI_Pets_Upgrade"
	public GameObject evolveButton;		//"UI_Pets_Evolve"
	public GameObject useButton;		//"UI_Pets_Use"
	public GameObject usingTag;			//出战中

	private List<UI_PetItem> items = new List<UI_PetItem>();
	private GameObject petShow;			//宠物展示 (tag "RoleShow"; UI_SelSkill moves and destroys it)
	private GameObject petModel;
	private int modelPetID;

	protected override void Init()
	{
		base.Init();
		// One entry per pet of the table, grouped by kind; the kind is also the slot it goes to.
		PetType[] types = new PetType[] { PetType.Mount, PetType.Skill, PetType.PropertyAddtion };
		for (int t = 0; t < types.Length; t++)
		{
			foreach (int petID in PetAssetManager.Instance.GetDataIDS(types[t]))
			{
				GameObject go = NGUITools.AddChild(petGrid.gameObject, petItem);
				go.name = "UI_PetItem" + petID;
				go.SetActive(true);
				UI_PetItem item = go.GetComponent<UI_PetItem>();
				item.ID = petID;
				item.PosID = (int)types[t];
				items.Add(item);
			}
		}
		petGrid.Reposition();
	}

	protected override void OnShow()
	{
		base.OnShow();
		UIManager.UIEventNotify(UIEventType.UIMenuPart, false);
		AudioController.Instance.Play(SoundID.UI_Pets, false, AudioType.Sound);

		// Food is fed through the UI camera's PeteatFood, which the feeding lesson of the guide watches.
		UICamera uiCamera = FindObjectOfType<UICamera>();
		if (uiCamera != null && uiCamera.GetComponent<PeteatFood>() == null)
		{
			uiCamera.gameObject.AddComponent<PeteatFood>();
		}

		// Opened from the menu or the guide with no owned pet picked: the first pet in a slot.
		if (ID == 0 || PetAssetManager.Instance.GetPetLevel(ID) == 0)
		{
			for (int pos = 1; pos <= 3; pos++)
			{
				if (PetAssetManager.Instance.GetPetIDInPos(pos) != 0)
				{
					ID = PetAssetManager.Instance.GetPetIDInPos(pos);
					posID = pos;
					break;
				}
			}
		}
		Refresh();
	}

	void Refresh()
	{
		RefreshItems();
		RefreshPet();
		RefreshModel();
	}

	void RefreshItems()
	{
		for (int i = 0; i < items.Count; i++)
		{
			UI_PetItem item = items[i];
			int level = PetAssetManager.Instance.GetPetLevel(item.ID);
			item.ShowPet.spriteName = PetAssetManager.Instance.GetSpriteModel(item.ID);
			item.ShowPetPro.spriteName = PetAssetManager.Instance.GetPetType(item.ID).ToString();
			if (level != 0)
			{
				item.PetLV.text = level.ToString();
			}
			else
			{
				// Not owned: the label holds the price and the sprite its currency, which Buypet reads.
				KeyValuePair<PetFoodData.CostType, int> cost = PetAssetManager.Instance.GetCostPrice(item.ID);
				item.PetLV.text = cost.Value.ToString();
				item.Buypetforpay.spriteName = cost.Key.ToString();
			}
			// State 0 = to buy, state 1 = owned.
			for (int b = 0; b < item.BtnState.Length; b++)
			{
				item.BtnState[b].gameObject.SetActive(b == (level != 0 ? 1 : 0));
			}
			List<string> skills = PetAssetManager.Instance.GetSkillList(item.ID);
			if (item.skillfont != null && skills.Count > item.skillfont.Length)
			{
				skills.RemoveRange(item.skillfont.Length, skills.Count - item.skillfont.Length);
			}
			item.petskillfont = skills;
		}
		UIManager.UIEventNotify(UIEventType.IsShowPetskill, true);
	}

	void RefreshPet()
	{
		bool owned = ID != 0 && PetAssetManager.Instance.GetPetLevel(ID) != 0;
		int level = PetAssetManager.Instance.GetPetLevel(ID);

		petName.text = ID != 0 ? PetAssetManager.Instance.GetName(ID) : string.Empty;
		petDesc.text = ID != 0 ? PetAssetManager.Instance.GetDescription(ID) : string.Empty;
		petLevel.text = level.ToString();
		levelProgress.value = owned ? PetAssetManager.Instance.GetLevelProgress(ID) : 0f;
		petIntimate.text = owned ? PetAssetManager.Instance.GetPetIntimate(ID).ToString() : string.Empty;
		petSkill.text = owned ? string.Join("\n", PetAssetManager.Instance.GetSkillList(ID).ToArray()) : string.Empty;

		string want = string.Empty;
		Dictionary<PetFoodData.FoodType, int> desired = owned ? PetAssetManager.Instance.GetDesiredFoods(ID) : null;
		if (desired != null)
		{
			foreach (KeyValuePair<PetFoodData.FoodType, int> food in desired)
			{
				if (food.Value > 0)
				{
					want += string.Format("{0} X{1}\n", PetAssetManager.Instance.GetFoodName((int)food.Key), food.Value);
				}
			}
		}
		desiredFoods.text = want;

		for (int i = 0; i < foods.Length; i++)
		{
			PetFoodData.FoodType type = Utility.StringToEnum<PetFoodData.FoodType>(foods[i].name);
			foods[i].transform.Find("Count").GetComponent<UILabel>().text = PetAssetManager.Instance.GetFoodCount((int)type).ToString();
		}

		// Level rows run up to MaxLevel-1, so a pet at the top level has none.
		bool hasLevelRow = owned && PetAssetManager.Instance.GetPetLevelData(ID) != null;
		upgradeButton.SetActive(hasLevelRow && level < PetAssetManager.Instance.GetMaxLevel(ID)
			&& PetAssetManager.Instance.GetLevelProgress(ID) >= 1f);
		evolveButton.SetActive(hasLevelRow && PetAssetManager.Instance.CanEvolve(ID));
		bool inUse = owned && PetAssetManager.Instance.GetPetState(posID, ID);
		useButton.SetActive(owned && !inUse);
		usingTag.SetActive(inUse);
	}

	/// <summary>
	/// The picked pet's model, under the "RoleShow" object that the evolve screen pans with.
	/// </summary>
	void RefreshModel()
	{
		if (petShow == null)
		{
			petShow = new GameObject("UI_Pets_PetShow");
			petShow.tag = "RoleShow";
			petModel = null;
		}
		if (petModel != null && modelPetID == ID)
		{
			return;
		}
		if (petModel != null)
		{
			Destroy(petModel);
			petModel = null;
		}
		modelPetID = ID;
		if (ID != 0 && PetAssetManager.Instance.GetPetLevel(ID) != 0)
		{
			petModel = PetAssetManager.CreatPet(PetAssetManager.Instance.GetModel(ID), GlobalEnumDefine.LayerIdForPreVew);
			petModel.transform.parent = petShow.transform;
			petModel.transform.localPosition = new Vector3(0f, 0f, 3f);
		}
	}

	/// <summary>
	/// Feeds one of the tapped food to the pet, if the pet wants it and some is in stock.
	/// </summary>
	void FeedFood(GameObject food)
	{
		if (ID == 0 || PetAssetManager.Instance.GetPetLevel(ID) == 0)
		{
			return;
		}
		PetFoodData.FoodType type = Utility.StringToEnum<PetFoodData.FoodType>(food.name);
		Dictionary<PetFoodData.FoodType, int> desired = PetAssetManager.Instance.GetDesiredFoods(ID);
		if (desired == null || !desired.ContainsKey(type) || desired[type] <= 0)
		{
			UI_TipFrame.ShowTip("提示", "宠物现在不想吃这个");
			return;
		}
		if (PetAssetManager.Instance.GetFoodCount((int)type) <= 0)
		{
			UI_TipFrame.ShowTip("提示", "食物不足，快去商店购买吧");
			return;
		}
		PeteatFood eater = FindObjectOfType<UICamera>().GetComponent<PeteatFood>();
		eater.savefood = food;
		if (eater.EatFood(ID))
		{
			AudioController.Instance.Play(SoundID.PetEatfood, false, AudioType.Sound);
			RefreshPet();
		}
	}

	bool IsFood(GameObject clickedObj)
	{
		for (int i = 0; i < foods.Length; i++)
		{
			if (foods[i] == clickedObj)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// After a buy is asked for, waits for the naming and purchase windows to close, then shows the
	/// pet bought.
	/// </summary>
	IEnumerator WaitBuy(UI_PetItem item)
	{
		yield return null;
		while (UIManager.Instance.IsShowing("UI_Name") || UIManager.Instance.IsShowing(typeof(UI_BuySuccess).Name)
			|| UIManager.Instance.IsShowing(typeof(UI_TipFrame).Name))
		{
			yield return null;
		}
		if (PetAssetManager.Instance.GetPetLevel(item.ID) != 0)
		{
			ID = item.ID;
			posID = item.PosID;
		}
		Refresh();
	}

	public override void OnClickEventEntry(GameObject clickedObj)
	{
		base.OnClickEventEntry(clickedObj);

		if (clickedObj.name == "ReturnButton")
		{
			AudioController.Instance.Play(SoundID.ReturnKey, false, AudioType.Button);
			Hide();
			if (petShow != null)
			{
				Destroy(petShow);
				petShow = null;
				petModel = null;
			}
			UIManager.UIEventNotify(UIEventType.UIMenuPart, true);
			UIManager.Instance.ShowUI(typeof(UI_Menu).Name);
			UIManager.Instance.ShowUI(typeof(UI_Set).Name);
			UIManager.Instance.ShowUI(typeof(UI_Coin).Name);
			return;
		}
		if (clickedObj.name == "UI_AddFoodbtn")
		{
			UI_Shop.Show(UI_Shop.UI_Shop2_Type.Food);
			return;
		}
		if (clickedObj.name == "UI_Pets_Upgrade")
		{
			PetAssetManager.Instance.Upgrade(ID);
			AudioController.Instance.Play(SoundID.Success, false, AudioType.Sound);
			UIManager.UIEventNotify(UIEventType.Playlveffect, ID);
			Refresh();
			return;
		}
		if (clickedObj.name == "UI_Pets_Evolve")
		{
			UIManager.Instance.ShowUI(typeof(UI_Mask).Name, null, UIManager.UIRootType.Normal);
			UIManager.Instance.ShowUI(typeof(UI_SelSkill).Name, ID, UIManager.UIRootType.Normal);
			return;
		}
		if (clickedObj.name == "UI_Pets_Use")
		{
			PetAssetManager.Instance.ChangePet(posID, ID);
			RefreshItems();
			RefreshPet();
			return;
		}
		if (IsFood(clickedObj))
		{
			FeedFood(clickedObj);
			return;
		}
		UI_PetItem petItemClicked = NGUITools.FindInParents<UI_PetItem>(clickedObj);
		if (petItemClicked != null)
		{
			bool owned = PetAssetManager.Instance.GetPetLevel(petItemClicked.ID) != 0;
			petItemClicked.Clickit();
			if (!owned)
			{
				StopCoroutine("WaitBuy");
				StartCoroutine("WaitBuy", petItemClicked);
			}
		}
	}
}
