using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The base of towers and enemies. A tower hits the nearest enemy of its row within its range; an
/// enemy walks towards +z while nothing is in reach. Both die when their hit points run out.
/// </summary>
public class cCreatureBase : MonoBehaviour
{
	/// <summary>
	/// How long the freeze skill holds a creature still.
	/// </summary>
	public const float cStaticTime = 5f;
	/// <summary>
	/// Flying creatures keep this height.
	/// </summary>
	public const float cAirHeight = 4f;

	public List<Transform> firePoints = new List<Transform>();
	public GameObject deathParticle;
	public float attackSepTime = 1f;
	public float speed = 2f;

	public CreatureData creatureData;
	public EnemyData enemyData;
	public SoldierData soldierData;

	public Transform target;
	public Vector3 targetDir;
	public float dist;
	public float shootTimeLeft;
	public float startTime;
	public float fDeltaTime;
	public float curHp;
	public bool bFrozen;
	/// <summary>
	/// 0 while alive; playDeath moves it on.
	/// </summary>
	public int state;

	float fStaticTime;
	float fNormalSpeed;

	/// <summary>
	/// The lane tag, as cMainController or cTowerPos writes it into CreatureData.
	/// </summary>
	public string row
	{
		get { return creatureData.row; }
	}

	void Awake ()
	{
		creatureData = GetComponent<CreatureData>();
		enemyData = GetComponent<EnemyData>();
		soldierData = GetComponent<SoldierData>();
		if (this is cTowerBase)
			GameManager.Instance.mTowers.Add(this);
		else
			GameManager.Instance.mEnemies.Add(this);
	}

	protected virtual void Start ()
	{
		curHp = creatureData.curHp;
		startTime = Time.time;
		if (creatureData.isAir)
		{
			Vector3 pos = transform.position;
			pos.y = cAirHeight;
			transform.position = pos;
		}
	}

	protected virtual void Update ()
	{
		if (TimerTypeManager.Instance.OnCheckTimerPause(ETimerType.NormalType))
			return;
		if (!bFrozen)
		{
			getClosestEnemy();
			if (target == null)
				walk();
		}
		curHp = creatureData.curHp;
		if (curHp <= 0f && state == 0)
			playDeath();
		CheckSpeedLowState();
	}

	/// <summary>
	/// The tower's search: the nearest enemy of its row within attackDistance bricks that it can hit,
	/// fired at once every attackSepTime seconds.
	/// </summary>
	protected virtual void getClosestEnemy ()
	{
		float minDist = float.PositiveInfinity;
		Transform closest = null;
		foreach (cCreatureBase enemy in GameManager.Instance.mEnemies)
		{
			if (enemy == null || enemy.state != 0 || enemy.row != row)
				continue;
			dist = Mathf.Abs(enemy.transform.position.z - transform.position.z);
			if (dist >= cMainController.brickSize * creatureData.attackDistance || dist >= minDist)
				continue;
			if (!CreatureData.checkCanAttack(enemy.creatureData, creatureData))
				continue;
			minDist = dist;
			closest = enemy.transform;
		}
		target = closest;
		if (target == null)
			return;
		if (Time.time - startTime >= attackSepTime)
		{
			foreach (Transform firePoint in firePoints)
			{
				targetDir = target.position - firePoint.position;
				fire(firePoint);
			}
			startTime = Time.time;
		}
	}

	/// <summary>
	/// One hit: the target loses this creature's damage. Towers take none while the shield runs.
	/// </summary>
	protected virtual void fire (Transform firePoint)
	{
		if (GameManager.Instance.bWudi && target.GetComponent<cTowerBase>() != null)
			return;
		target.GetComponent<CreatureData>().curHp -= creatureData.damage;
	}

	/// <summary>
	/// Enemies walk towards +z; towers do not move.
	/// </summary>
	protected virtual void walk ()
	{
		if (this is cTowerBase)
			return;
		transform.Translate(0f, 0f, speed * Time.deltaTime);
	}

	/// <summary>
	/// Freezes or frees the creature: a frozen one has no speed. A freeze ends by itself after
	/// cStaticTime.
	/// </summary>
	public virtual void onStatic (bool pauseStatus)
	{
		if (pauseStatus && !bFrozen)
		{
			fNormalSpeed = speed;
			speed = 0f;
		}
		else if (!pauseStatus && bFrozen)
		{
			speed = fNormalSpeed;
		}
		bFrozen = pauseStatus;
		fStaticTime = pauseStatus ? cStaticTime : 0f;
	}

	public virtual void playDeath ()
	{
		state = 1;
		if (this is cTowerBase)
			GameManager.Instance.DestroyOneTower(this);
	}

	/// <summary>
	/// Counts a freeze down and frees the creature when it has run out.
	/// </summary>
	public void CheckSpeedLowState ()
	{
		if (!bFrozen)
			return;
		fStaticTime -= Time.deltaTime;
		if (fStaticTime <= 0f)
			onStatic(false);
	}
}
