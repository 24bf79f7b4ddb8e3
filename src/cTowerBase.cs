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

	/// <summary>
	/// The technology bonuses, saved by the technology screen as whole percents, act on this tower:
	/// its damage, time between shots, hit points and the cost of its upgrade.
	/// </summary>
	protected override void Start ()
	{
		creatureData.damage = creatureData.damage * (100 + GameDataManager.Instance().OnGetIntValue("AddedDamage")) / 100f;
		attackSepTime = attackSepTime * 100f / (100 + GameDataManager.Instance().OnGetIntValue("AddedAttackSpeed"));
		creatureData.curHp = creatureData.curHp * (100 + GameDataManager.Instance().OnGetIntValue("AddedLifeValue")) / 100f;
		soldierData.levelUpCost = soldierData.levelUpCost * (100 - GameDataManager.Instance().OnGetIntValue("cuttedUpdataCost")) / 100;
		base.Start();
	}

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
