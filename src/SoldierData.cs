using UnityEngine;

/// <summary>
/// A tower level's prices: to build it, to upgrade it to levelUpTarget (null at max level) and what
/// selling it returns. isbuy marks that its gold upgrade has been bought.
/// </summary>
public class SoldierData : MonoBehaviour
{
	public int buildCost;
	public int levelUpCost;
	public int sellPrice;
	public GameObject levelUpTarget;
	public bool isbuy;
}
