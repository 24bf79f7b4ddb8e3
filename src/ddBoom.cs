using UnityEngine;

/// <summary>
/// The missile's blast: the towers within a brick of where it lands take the missile's damage.
/// </summary>
public class ddBoom : MonoBehaviour
{
	public CreatureData creatureData;

	void Start ()
	{
		if (GameManager.Instance.bWudi)
			return;
		foreach (cCreatureBase tower in GameManager.Instance.mTowers)
		{
			if (tower == null)
				continue;
			Vector3 offset = tower.transform.position - transform.position;
			offset.y = 0;
			if (offset.magnitude < cMainController.brickSize)
				tower.creatureData.curHp -= creatureData.damage;
		}
	}
}
