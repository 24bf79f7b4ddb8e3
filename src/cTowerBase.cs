using UnityEngine;

/// <summary>
/// A tower. Its click selects it and opens the HUD beside it; OnLevelUp puts its next level in its
/// place.
/// </summary>
public class cTowerBase : cCreatureBase
{
	/// <summary>
	/// Which of the 12 gold towers this tower type leads to, from 1.
	/// </summary>
	public int goldIndex = 1;
	/// <summary>
	/// Set on the level whose upgrade is the gold tower.
	/// </summary>
	public bool isPreGold;
	public bool isClick = false;

	void OnClick ()
	{
		cMainController gameController = FindObjectOfType<cMainController>();
		Globals.mDataCenter.ClickButton = gameObject;
		isClick = true;
		gameController.isHaveUphud = true;
		gameController.ulHUD.SetActive(true);
		gameController.ulHUD.GetComponent<UpLevelHUD>().target = transform;
	}

	/// <summary>
	/// Replaces this tower by its levelUpTarget on the same tile and row; the new one stays selected.
	/// </summary>
	public void OnLevelUp ()
	{
		GameObject next = Instantiate(soldierData.levelUpTarget, transform.position, transform.rotation) as GameObject;
		next.GetComponent<CreatureData>().row = row;
		next.GetComponent<cTowerBase>().isClick = isClick;
		Globals.mDataCenter.ClickButton = next;
		GameManager.Instance.DestroyOneTower(this);
	}
}
