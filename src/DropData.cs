using UnityEngine;

/// <summary>
/// A drop: a chance in percent to grant dropNum of one thing. Serves a stage's end drop
/// (createDrop, then doDrop), its drops per kill and an enemy's own drop (createDrop(Transform)).
/// </summary>
public class DropData : MonoBehaviour
{
	public enum EDropType
	{
		Money,
		MoneyNum,
		BoomNum,
		FreezeNum,
		WudiNum
	}

	public EDropType dropType;
	public int dropNum = 1;
	public int probability = 100;
	/// <summary>
	/// The icon shown where the drop fell (a unitDrop prefab).
	/// </summary>
	public GameObject dropIcon;

	/// <summary>
	/// Rolls the stage-end drop.
	/// </summary>
	public bool createDrop ()
	{
		return Random.Range(0, 100) < probability;
	}

	/// <summary>
	/// Grants the stage-end drop; the end-drop panel shows instead of the scene change.
	/// </summary>
	public void doDrop ()
	{
		grant();
		GameManager.Instance.ifDropCriminalPanelShow = true;
	}

	/// <summary>
	/// Rolls a drop where an enemy died; when it falls it is granted and its icon shows there.
	/// </summary>
	public void createDrop (Transform target)
	{
		if (!createDrop())
			return;
		grant();
		if (dropIcon != null)
		{
			GameObject icon = Instantiate(dropIcon) as GameObject;
			icon.GetComponent<unitDrop>().target = target;
		}
	}

	void grant ()
	{
		switch (dropType)
		{
		case EDropType.Money:
			GameManager.Instance.mTotalMoney += dropNum;
			break;
		case EDropType.MoneyNum:
			GameManager.Instance.MoneyNum += dropNum;
			break;
		case EDropType.BoomNum:
			GameManager.Instance.BoomNum += dropNum;
			break;
		case EDropType.FreezeNum:
			GameManager.Instance.FreezeNum += dropNum;
			break;
		case EDropType.WudiNum:
			GameManager.Instance.WudiNum += dropNum;
			break;
		}
	}
}
