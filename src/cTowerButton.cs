using UnityEngine;

/// <summary>
/// A tower slot button (slot_tb1 ...): its click chooses its tower for building, a second click
/// clears the choice.
/// </summary>
public class cTowerButton : MonoBehaviour
{
	public GameObject towerPre;
	public cMainController gameController;
	public GameObject selectSprite;
	public bool isClick = false;

	void OnClick ()
	{
		if (gameController.selectedTower == this)
			gameController.SetCreateSoldier(null);
		else
			gameController.SetCreateSoldier(this);
	}

	public void SetSelect (bool bSelect)
	{
		isClick = bSelect;
		if (selectSprite != null)
			selectSprite.SetActive(bSelect);
	}
}
