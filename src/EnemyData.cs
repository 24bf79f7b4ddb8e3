using UnityEngine;

/// <summary>
/// What an enemy is worth: the money a kill pays and its own drop.
/// </summary>
public class EnemyData : MonoBehaviour
{
	public bool isboss;
	public int money;
	public DropData drop;
}
