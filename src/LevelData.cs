using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One stage, on a level object: its start money and life, its enemy groups in order, its drops and
/// the stage that follows it.
/// </summary>
public class LevelData : MonoBehaviour
{
	public int originalMoney;
	public int levelLife;
	/// <summary>
	/// Sub-stage index inside the main stage, from 0.
	/// </summary>
	public int levelIndex;
	public int mainLevelIndex;
	public string levelName;
	public GameObject pictureshow;
	public List<GameObject> enemyGroups = new List<GameObject>();
	public GameObject nextLevel;
	public DropData levelEndDrops;
	public List<DropData> levelDrops = new List<DropData>();

	/// <summary>
	/// The save key of this stage's stars at one difficulty.
	/// </summary>
	public string levelDataKey(int difficulty)
	{
		return "LevelStar_" + mainLevelIndex + "_" + levelIndex + "_" + difficulty;
	}
}
