/*
 * Shows an instruction panel with text and highlights at most one gameplay button, then hides the
 * panel again. Visibility is switched by moving objects between the visible and invisible layers
 * from GlobalVariables, not by deactivating them. The static Instance set in Awake lets other code
 * reach the handler.
 */
using UnityEngine;

public class InstructionHandler : MonoBehaviour {

	public static InstructionHandler Instance;
	[SerializeField] private GUITexture _InstructionBase;
	[SerializeField] private GUIText _text;
	[SerializeField] private GUITexture _ButtonRef;

	[SerializeField] private GameObject _PauseBtn;
	[SerializeField] private GameObject _ChangeVehicleButton;
	[SerializeField] private GameObject _ChangeControlButton;
	[SerializeField] private GameObject _ShopButton;
	[SerializeField] private GameObject _PetrolPercentageBtn;



	void Awake () {
		Instance = this;

	}

	/// <summary>
	/// Moves the object and every descendant to the visible layer; GetComponentsInChildren also
	/// returns the object's own transform, so the root is assigned twice.
	/// </summary>
	void SetEnablingUI(GameObject _Obj)
	{
		_Obj.layer = GlobalVariables.iVisibleLayer;
		Transform[] _child = _Obj.transform.GetComponentsInChildren<Transform> ();
		foreach (Transform trans in _child) {
			trans.gameObject.layer = GlobalVariables.iVisibleLayer;		
		}
	}

	void SetDisablingUI(GameObject _Obj)
	{
		_Obj.layer = GlobalVariables.iInvisibleLayer;
		Transform[] _child = _Obj.transform.GetComponentsInChildren<Transform> ();
		foreach (Transform trans in _child) {
			trans.gameObject.layer = GlobalVariables.iInvisibleLayer;		
		}
	}

	public void ShowInstruction(string text,int iInsVal)
	{
		SetEnablingUI (this.gameObject);
	
		// All five buttons are hidden first, so at most one is visible once the code below is
		// checked.
		_ChangeControlButton.layer = GlobalVariables.iInvisibleLayer;
		_ChangeVehicleButton.layer = GlobalVariables.iInvisibleLayer;
		_PauseBtn.layer = GlobalVariables.iInvisibleLayer;
		_ShopButton.layer = GlobalVariables.iInvisibleLayer;
		_PetrolPercentageBtn.layer = GlobalVariables.iInvisibleLayer;

		if (iInsVal == 101) {
			_ChangeControlButton.layer = GlobalVariables.iVisibleLayer;

		} else if (iInsVal == 102) {
			_ChangeVehicleButton.layer = GlobalVariables.iVisibleLayer;

		} else if (iInsVal == 103) {
			_ShopButton.layer = GlobalVariables.iVisibleLayer;

		} else if (iInsVal == 104) {
			_PetrolPercentageBtn.layer = GlobalVariables.iVisibleLayer;

		} else if (iInsVal == 105) {
			_PauseBtn.layer = GlobalVariables.iVisibleLayer;

		}

		_text.alignment = TextAlignment.Left;
		 

		// Codes 101 to 199 center the text, including codes with no button such as 150; 100 and
		// 200 stay left-aligned.
		if (iInsVal >100 && iInsVal<200) {
			_text.alignment = TextAlignment.Center;
		}

		_text.text = text;
	}

	public void CloseInstruction()
	{
		SetDisablingUI (this.gameObject);
		_ButtonRef.enabled = false;
		_text.text = string.Empty;
	}
}
