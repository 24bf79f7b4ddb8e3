/*
 * An enemy that moves toward increasing z. It picks the nearest attackable tower in its row within
 * range and fires at intervals. On death it pays money, spawns effects and drops, and removes
 * itself through GameManager. An enemy passing z 30 is removed and costs one life.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cEnemyBase : cCreatureBase
{
	/// <summary>
	/// A tower counts only if it lies ahead in z and closer than brickSize times attackDistance.
	/// With a product of 6, a tower 5 ahead qualifies and one 6 ahead does not.
	/// </summary>
	protected override void getClosestEnemy()
	{
		if (TimerTypeManager.Instance.OnCheckTimerPause(ETimerType.NormalType))
		{
			return;
		}
		List<cCreatureBase> towers = GameManager.Instance.FindTowersByRow(this.row);
		float minDist = float.PositiveInfinity;
		Transform closest = null;
		foreach (cCreatureBase tower in towers)
		{
			if (tower == null)
			{
				continue;
			}
			if (tower.transform.position.z <= base.transform.position.z)
			{
				continue;
			}
			this.dist = tower.transform.position.z - base.transform.position.z;
			if (this.dist >= cMainController.brickSize * this.creatureData.attackDistance)
			{
				continue;
			}
			// Because the comparison is strict, equal distances keep the tower found first.
			if (!(base.transform.position.z < tower.transform.position.z) || !(this.dist < minDist) || !CreatureData.checkCanAttack(tower.creatureData, this.creatureData))
			{
				continue;
			}
			minDist = this.dist;
			closest = tower.transform;
		}
		this.target = closest;
		// Elapsed time is cut to whole seconds, so 1.9 s counts as 1. Once a fire point fires,
		// startTime resets, and later points in the same loop see 0 elapsed.
		foreach (Transform firePoint in this.firePoints)
		{
			if (this.target != null && firePoint != null)
			{
				this.targetDir = this.target.position - firePoint.position;
				this.shootTimeLeft = (int)(Time.time - this.startTime);
				if (this.shootTimeLeft >= this.attackSepTime)
				{
					this.fire(firePoint);
					this.startTime = Time.time;
					this.shootTimeLeft = 0;
				}
			}
		}
	}

	public override void onStatic(bool pauseStatus)
	{
		base.onStatic(pauseStatus);
	}

	/// <summary>
	/// The base death logic runs first, and DestroyOneEnemy runs last, after rewards and drops have
	/// used this transform.
	/// </summary>
	public override void playDeath()
	{
		base.playDeath();
		GameManager.Instance.mTotalMoney += this.enemyData.money;
		if (this.deathParticle != null)
		{
			if (this.creatureData.isAir)
			{
				// Air enemies get the particle at height 4; ground enemies keep the prefab's own
				// height.
				UnityEngine.Object.Instantiate(this.deathParticle, new Vector3(base.transform.position.x, 4f, base.transform.position.z), this.deathParticle.transform.rotation);
			}
			else
			{
				UnityEngine.Object.Instantiate(this.deathParticle, new Vector3(base.transform.position.x, this.deathParticle.transform.position.y, base.transform.position.z), this.deathParticle.transform.rotation);
			}
		}
		if (this.enemyData.drop != null)
		{
			this.enemyData.drop.createDrop(base.transform);
		}
		LevelData levelData = GameManager.Instance.OnGetCurLevelData();
		if (levelData != null && levelData.levelDrops.Count > 0)
		{
			// The integer Random.Range excludes its maximum, so 3 level drops give an index of 0,
			// 1 or 2.
			int dropIndex = UnityEngine.Random.Range(0, levelData.levelDrops.Count);
			levelData.levelDrops[dropIndex].createDrop(base.transform);
		}
		GameManager.Instance.DestroyOneEnemy(this);
	}

	protected override void Start()
	{
		base.Start();
		if (this.creatureData.isAir && this.creatureData.attackLand)
		{
			AudioManager.Play2D(AudioManager.ZSFJ);
		}
	}

	/// <summary>
	/// base.Update runs even while paused; the escape check below does not.
	/// </summary>
	protected override void Update()
	{
		base.Update();
		if (TimerTypeManager.Instance.OnCheckTimerPause(ETimerType.NormalType))
		{
			return;
		}
		if (base.transform.position.z > 30f)
		{
			GameManager.Instance.DestroyOneEnemy(this);
			GameManager.Instance.life--;
		}
	}

	private void OnBecameInvisible()
	{
		Debug.LogError("cannot see");
	}
}
