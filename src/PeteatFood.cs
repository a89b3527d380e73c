using UnityEngine;

/// <summary>
/// Sits on the UI camera object. savefood holds the food being dragged on the pet screen (the
/// object is named after its PetFoodData.FoodType); dropping it on a pet feeds one of it and clears
/// savefood, which is what the feeding lesson of the guide waits for.
/// </summary>
public class PeteatFood : MonoBehaviour
{
	public GameObject savefood;

	/// <summary>
	/// Feeds the dragged food to the pet if some is in stock. Returns whether the pet ate.
	/// </summary>
	public bool EatFood(int petID)
	{
		if (savefood == null)
		{
			return false;
		}
		GameCommon.PetFoodData.FoodType food = GameCommon.Utility.StringToEnum<GameCommon.PetFoodData.FoodType>(savefood.name);
		if (PetAssetManager.Instance.GetFoodCount((int)food) <= 0)
		{
			return false;
		}
		PetAssetManager.Instance.Feed(petID, food, 1);
		PetAssetManager.Instance.FoodCountChanged(food, -1);
		savefood = null;
		return true;
	}
}
