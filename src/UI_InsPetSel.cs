/*
 * Lets the player pick a starting pet from three buttons. ShowInitialPets opens it on the top root
 * and passes the callback through _parameterExtend, which OnShow stores. Any click hides the UI.
 */
using UnityEngine;

public class UI_InsPetSel : UIBase {

	private System.Action<int> _callBack;
	protected override void OnShow(){
		base.OnShow ();
		_callBack = (System.Action<int>)_parameterExtend;
	}

	public static void ShowInitialPets(System.Action<int> callBack = null){
		UIManager.Instance.ShowUI ("UI_InsPetSel",callBack, UIManager.UIRootType.Top);
	}

	public override void OnClickEventEntry (GameObject clickedObj)
	{
		base.OnClickEventEntry (clickedObj);
		// The callback gets the same id passed first to Upgrade: button 1 gives 1, button 2 gives
		// 3 and button 3 gives 2.
		if (clickedObj.name == "UI_SelBtn1") {
			if (_callBack != null) _callBack (1);
			PetAssetManager.Instance.Upgrade(1, -1);
			PetAssetManager.Instance.ChangePet(2, 1);
            
		} else if (clickedObj.name == "UI_SelBtn2") {
			if (_callBack != null) _callBack (3);
			PetAssetManager.Instance.Upgrade(3, -1);
			PetAssetManager.Instance.ChangePet(3, 3);
            
		} else if(clickedObj.name == "UI_SelBtn3"){
			if (_callBack != null) _callBack(2);
			PetAssetManager.Instance.Upgrade(2, -1);
			PetAssetManager.Instance.ChangePet(1, 2);
            
		}
		
		Hide ();
	}

	protected override void OnHide ()
	{
		base.OnHide ();
	}


}
