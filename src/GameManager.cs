using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Lazily created singleton with the stage state (level, money, life, towers and enemies) and the
/// player's holdings. Holdings, gold towers and monthly passes are kept through GameDataManager.
/// </summary>
public class GameManager
{
	static GameManager s_instance = null;

	public static GameManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new GameManager();
			}
			return s_instance;
		}
	}

	public enum PayMode
	{
		ANDROID_MM,
		ANDROID_SS
	}

	public enum whichUseRMB
	{
		Zhandou_ziyuanbao,
		Zhandou_wudi,
		Zhandou_frezze,
		Zhandou_boom,
		Keji_boom,
		Keji_freeze,
		Keji_wudi,
		Keji_jinengxing
	}

	public enum EBaoyueType
	{
		FactoryBoom,
		FactoryFreeze,
		FactoryWudi
	}

	public GameObject curLevel;
	public GameObject mFirstLevel;

	public int mTotalMoney;
	public int life;
	public string levelName;
	public int maxGroup;
	/// <summary>
	/// The stage's full life, taken by OnInit; the stars are counted against it after OnNextLevel.
	/// </summary>
	int levelLife;

	public bool ifDropCriminalPanelShow;
	/// <summary>
	/// Set while the shield skill runs; towers take no damage then.
	/// </summary>
	public bool bWudi;

	public List<cCreatureBase> mTowers = new List<cCreatureBase>();
	public List<cCreatureBase> mEnemies = new List<cCreatureBase>();

	public PayMode curPayMode = PayMode.ANDROID_MM;
	public whichUseRMB whichuseRMB;
	public int whichSkillWindowToShow;
	public bool ifShowBuyPanelFirst;
	public bool buyKejiBoomUseRMBsucess;
	public bool buyKejiFreezeUseRMBsucess;
	public bool buyKejiWudiUseRMBsucess;
	public int showBaoyue;

	/// <summary>
	/// One flag per gold tower (UpBtn's 12 names), loaded from and stored through GameDataManager.
	/// </summary>
	public bool[] MallGoldTower = new bool[12];

	public GameManager()
	{
		for (int i = 0; i < MallGoldTower.Length; i++)
		{
			MallGoldTower[i] = GameDataManager.Instance().OnGetBoolValue("DataKey_MallGoldTower" + i);
		}
	}

	public int diamond
	{
		get { return GameDataManager.Instance().OnGetIntValue("DataKey_Diamond"); }
		set { GameDataManager.Instance().OnSetValue("DataKey_Diamond", value); }
	}

	public int MoneyNum
	{
		get { return GameDataManager.Instance().OnGetIntValue("DataKey_MoneyNum"); }
		set { GameDataManager.Instance().OnSetValue("DataKey_MoneyNum", value); }
	}

	public int BoomNum
	{
		get { return GameDataManager.Instance().OnGetIntValue("DataKey_BoomNum"); }
		set { GameDataManager.Instance().OnSetValue("DataKey_BoomNum", value); }
	}

	public int FreezeNum
	{
		get { return GameDataManager.Instance().OnGetIntValue("DataKey_FreezeNum"); }
		set { GameDataManager.Instance().OnSetValue("DataKey_FreezeNum", value); }
	}

	public int WudiNum
	{
		get { return GameDataManager.Instance().OnGetIntValue("DataKey_WudiNum"); }
		set { GameDataManager.Instance().OnSetValue("DataKey_WudiNum", value); }
	}

	/// <summary>
	/// The technology stars, kept under the same "Star" key that tTechnologyController seeds.
	/// </summary>
	public int storedStarNum
	{
		get { return GameDataManager.Instance().OnGetIntValue("Star"); }
		set { GameDataManager.Instance().OnSetValue("Star", value); }
	}

	public void SetMallGoldTower(int index, bool bBuy)
	{
		MallGoldTower[index] = bBuy;
		GameDataManager.Instance().OnSetValue("DataKey_MallGoldTower" + index, bBuy);
	}

	public bool CheckMallGoldTower(int index)
	{
		return MallGoldTower[index];
	}

	/// <summary>
	/// Seconds left on a factory's monthly pass, from its stored expiry (a file time); 0 when there
	/// is none or it has run out.
	/// </summary>
	public long OnCheckBaoyueLastSecond(EBaoyueType type)
	{
		string key = "DataKey_BaoyueEnd_" + type;
		if (!GameDataManager.Instance().HasKey(key))
			return 0;
		TimeSpan left = DateTime.FromFileTime(GameDataManager.Instance().OnGetLongValue(key)) - DateTime.Now;
		return left.TotalSeconds > 0 ? (long)left.TotalSeconds : 0;
	}

	public GameObject OnGetCurLevel()
	{
		if (curLevel == null)
			curLevel = mFirstLevel;
		return curLevel;
	}

	public LevelData OnGetCurLevelData()
	{
		if (curLevel == null)
			return null;
		return curLevel.GetComponent<LevelData>();
	}

	/// <summary>
	/// Clears what the last stage left: its towers, its enemies, the shield and the countdown.
	/// </summary>
	public void OnInit()
	{
		foreach (cCreatureBase tower in mTowers)
		{
			if (tower != null)
				UnityEngine.Object.Destroy(tower.gameObject);
		}
		foreach (cCreatureBase enemy in mEnemies)
		{
			if (enemy != null)
				UnityEngine.Object.Destroy(enemy.gameObject);
		}
		mTowers.Clear();
		mEnemies.Clear();
		bWudi = false;
		timeDown.timeDownCompleted = false;
		levelLife = OnGetCurLevelData().levelLife;
	}

	public bool OnTestEnd()
	{
		return mEnemies.Count == 0;
	}

	public bool Success()
	{
		return life > 0;
	}

	/// <summary>
	/// Three stars with no life lost, two with at least half left, else one.
	/// </summary>
	public int OnGetStar()
	{
		if (life >= levelLife)
			return 3;
		if (life * 2 >= levelLife)
			return 2;
		return 1;
	}

	public void OnNextLevel()
	{
		GameObject next = OnGetCurLevelData().nextLevel;
		if (next != null)
			curLevel = next;
	}

	public List<cCreatureBase> FindTowersByRow(string row)
	{
		List<cCreatureBase> towers = new List<cCreatureBase>();
		foreach (cCreatureBase tower in mTowers)
		{
			if (tower != null && tower.row == row)
				towers.Add(tower);
		}
		return towers;
	}

	public void DestroyOneTower(cCreatureBase tower)
	{
		mTowers.Remove(tower);
		UnityEngine.Object.Destroy(tower.gameObject);
	}

	public void DestroyOneEnemy(cCreatureBase enemy)
	{
		mEnemies.Remove(enemy);
		UnityEngine.Object.Destroy(enemy.gameObject);
	}
}
