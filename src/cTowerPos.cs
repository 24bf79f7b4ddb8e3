using UnityEngine;

/// <summary>
/// A tile of the field. Its click builds the chosen tower here when the tile may take one, is free
/// and the money covers the cost.
/// </summary>
public class cTowerPos : MonoBehaviour
{
	public bool canSet = true;
	public string row;
	public bool isClickDown = false;
	/// <summary>
	/// The placement marker, shown by Globals.mParticleManager while a tower is chosen.
	/// </summary>
	public GameObject marker;

	cMainController gameController;

	void Start ()
	{
		gameController = FindObjectOfType<cMainController>();
		if (marker != null)
			Globals.mParticleManager.particles.Add(marker);
	}

	void OnClick ()
	{
		isClickDown = true;
		cTowerButton sel = gameController.selectedTower;
		if (sel == null || !canSet || !isFree())
			return;
		SoldierData data = sel.towerPre.GetComponent<SoldierData>();
		// The technology's CuttedBuildCash lowers the cost by whole percents, rounded down.
		int cost = data.buildCost * (100 - GameDataManager.Instance().OnGetIntValue("CuttedBuildCash")) / 100;
		if (GameManager.Instance.mTotalMoney < cost)
			return;
		GameManager.Instance.mTotalMoney -= cost;
		GameObject tower = Instantiate(sel.towerPre, transform.position, Quaternion.identity) as GameObject;
		tower.GetComponent<CreatureData>().row = row;
		AudioManager.Play2D(AudioManager.GSJZ);
		gameController.SetCreateSoldier(null);
	}

	bool isFree ()
	{
		foreach (cCreatureBase tower in GameManager.Instance.mTowers)
		{
			if (tower != null && Mathf.Abs(tower.transform.position.x - transform.position.x) < 0.1f && Mathf.Abs(tower.transform.position.z - transform.position.z) < 0.1f)
				return false;
		}
		return true;
	}
}
