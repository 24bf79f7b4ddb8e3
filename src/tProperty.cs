using UnityEngine;

/// <summary>
/// One technology level (the objects level5, level6, ...): its star price, the bonus it sets and
/// the level after it (none at the top).
/// </summary>
public class tProperty : MonoBehaviour
{
	public enum Properties
	{
		addedDamage,
		cuttedUpdataCost,
		addedAttackSpeed,
		addedLifeValue,
		addedSlowEffect,
		cuttedBuildCash
	}

	public int level;
	public Properties property;
	public float addedProperty;
	public int wantedTechnologyStar;
	public string curTec;
	public int curTecLevel;
	public int maxTecLevel;
	public GameObject nextLevel;
}
