/*
 * Spawns the pet used in the menu preview on the preview layer, replacing any earlier pet. It
 * records the chosen id in PlayerPrefs under "Currentpet" and then places the pet at a fixed
 * rotation, scale and position.
 */
using UnityEngine;

public class UI_Menu_LoadPet : MonoBehaviour
{
	private GameObject Pet;
	public UI_Menu_LoadPet()
	{
	}

	private void Awake()
	{
	}

	private void Start()
	{
	}

	public void PetShow(int PetID)
	{
		// Every branch creates the same "chongwu02" model and differs only in the id it stores.
		// With an existing pet and PetID 3, the old pet is destroyed, a new one is made and 3 is
		// saved.
		if (this.Pet != null)
		{
			UnityEngine.Object.Destroy(this.Pet);
			if (PetID == 1)
			{
				this.Pet = PetAssetManager.CreatPet("chongwu02", GlobalEnumDefine.LayerIdForPreVew, false);
				PlayerPrefs.SetInt("Currentpet", 1);
			}
			if (PetID == 2)
			{
				this.Pet = PetAssetManager.CreatPet("chongwu02", GlobalEnumDefine.LayerIdForPreVew, false);
				PlayerPrefs.SetInt("Currentpet", 2);
			}
			if (PetID == 3)
			{
				this.Pet = PetAssetManager.CreatPet("chongwu02", GlobalEnumDefine.LayerIdForPreVew, false);
				PlayerPrefs.SetInt("Currentpet", 3);
			}
			if (PetID == 4)
			{
				this.Pet = PetAssetManager.CreatPet("chongwu02", GlobalEnumDefine.LayerIdForPreVew, false);
				PlayerPrefs.SetInt("Currentpet", 4);
			}
		}
		else
		{
			// The first call stores 1 no matter which PetID was passed.
			this.Pet = PetAssetManager.CreatPet("chongwu02", GlobalEnumDefine.LayerIdForPreVew, false);
			PlayerPrefs.SetInt("Currentpet", 1);
		}
		Debuger.Log("Pet  Ins");
		this.Pet.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		this.Pet.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		this.Pet.transform.localPosition = new Vector3(-0.284f, 0.549f, 3.858f);
	}

	private void Update()
	{
	}
}
