using UnityEngine;

/// <summary>
/// The fighting data of a tower or an enemy: its lane, what it is and what it can hit, its range
/// in bricks, its hit points and the damage of one hit.
/// </summary>
public class CreatureData : MonoBehaviour
{
	public string row;
	public bool isAir;
	public bool attackLand = true;
	public bool attackAir;
	public float attackDistance = 1f;
	public float curHp = 100f;
	public float damage = 10f;

	/// <summary>
	/// A flying target needs an attacker that hits the air, a ground one an attacker that hits land.
	/// </summary>
	public static bool checkCanAttack(CreatureData target, CreatureData attacker)
	{
		if (target == null || attacker == null)
			return false;
		return target.isAir ? attacker.attackAir : attacker.attackLand;
	}
}
