/*
 * An enemy that fixes its aim on the first target position it finds and flies there. Once its
 * height falls below 2, it spawns jsBoom and dies. Its Update replaces the base one, so targeting,
 * death and escape are handled here, and fire and walk are empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class daoDanEnemy : cEnemyBase
{
	public GameObject jsBoom;

	/// <summary>
	/// Vector3.zero means not yet aimed. Update sets it once from target and then leaves it, so a
	/// target exactly at the origin would look unset.
	/// </summary>
	private Vector3 tarPos;

	/// <summary>
	/// The same row filter as the base, without the pause check or firing.
	/// </summary>
	protected override void getClosestEnemy()
	{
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
			if (!(base.transform.position.z < tower.transform.position.z) || !(this.dist < minDist) || !CreatureData.checkCanAttack(tower.creatureData, this.creatureData))
			{
				continue;
			}
			minDist = this.dist;
			closest = tower.transform;
		}
		this.target = closest;
	}

	public override void playDeath()
	{
		base.playDeath();
	}

	/// <summary>
	/// Moves at most 15 units per second toward tarPos, clamped so it cannot overshoot; at 60 fps
	/// the step is 0.25, but 0.1 away moves only 0.1.
	/// </summary>
	private void Shoot()
	{
		if (this.tarPos != Vector3.zero && !this.bFrozen)
		{
			base.transform.LookAt(this.tarPos);
			base.transform.rotation = base.transform.rotation * new Quaternion(-0.4f, 0f, 0f, 3f);
			float distance = Vector3.Distance(base.transform.position, this.tarPos);
			base.transform.Translate(Vector3.forward * Mathf.Min(15f * Time.deltaTime, distance));
		}
		// With no target it moves along its local z at speed; this can run in the same frame as
		// the aimed move above.
		if (this.target == null)
		{
			base.transform.Translate(0f, 0f, Time.deltaTime * this.speed);
		}
		// The blast spawns at a fixed ground height, 4 units further along z, and is given this
		// enemy's creatureData.
		if (base.transform.position.y < 2f)
		{
			GameObject boom = UnityEngine.Object.Instantiate(this.jsBoom, new Vector3(base.transform.position.x, 0.675f, base.transform.position.z + 4f), this.jsBoom.transform.rotation) as GameObject;
			boom.GetComponent<ddBoom>().creatureData = this.creatureData;
			this.playDeath();
		}
	}

	protected override void fire(Transform firePoint)
	{
	}

	protected override void Start()
	{
		base.Start();
		this.tarPos = Vector3.zero;
	}

	/// <summary>
	/// The first target search waits until attackSepTime has passed; until then target is null and
	/// the enemy moves straight.
	/// </summary>
	protected override void Update()
	{
		if (TimerTypeManager.Instance.OnCheckTimerPause(ETimerType.NormalType))
		{
			return;
		}
		this.fDeltaTime += Time.deltaTime;
		if (this.fDeltaTime > this.attackSepTime)
		{
			this.fDeltaTime = 0f;
			this.getClosestEnemy();
		}
		if (this.tarPos == Vector3.zero && this.target != null)
		{
			this.tarPos = this.target.position;
		}
		this.Shoot();
		this.curHp = this.creatureData.curHp;
		// Death fires only while state is 0.
		if (this.curHp <= 0f && this.state == 0)
		{
			this.playDeath();
		}
		this.CheckSpeedLowState();
		if (base.transform.position.z > 30f)
		{
			GameManager.Instance.DestroyOneEnemy(this);
			GameManager.Instance.life--;
		}
	}

	protected override void walk()
	{
	}
}
