using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One enemy group of a stage: its enemies in order, each with its lane (0 to 3), one every
/// interval seconds once the group before it has completed.
/// </summary>
public class EnemyGroupData : MonoBehaviour
{
	public List<GameObject> enemies = new List<GameObject>();
	public List<int> positions = new List<int>();
	public float interval = 1f;

	public EnemyGroupData lastGroup;
	public bool completed;

	float fTime;
	int iNext;
	int iCurPos;

	public void OnTick(float dt)
	{
		fTime += dt;
	}

	public bool CanValidNow()
	{
		return lastGroup == null || lastGroup.completed;
	}

	public GameObject GetOneEnemy()
	{
		if (completed || fTime < interval)
			return null;
		fTime = 0;
		GameObject enemy = enemies[iNext];
		iCurPos = positions[iNext];
		iNext++;
		if (iNext >= enemies.Count)
			completed = true;
		return enemy;
	}

	public int GetCurPos()
	{
		return iCurPos;
	}
}
