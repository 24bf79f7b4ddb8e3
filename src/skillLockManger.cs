/*
 * Controls the lock and unlock buttons for three skill factories: boom, freeze and wudi. A lock
 * button sets the static eCurType. Update consumes it once, then binds the confirm button to
 * either a 50-diamond purchase or the shop route, depending on the balance. A purchase stores
 * IsBuy, StartTime and CanRec keys in GameDataManager. Every frame Update also applies real-money
 * success flags from GameManager and shows either the add button or the lock button for each
 * skill.
 */
using System;
using UnityEngine;

public class skillLockManger : MonoBehaviour
{
	public GameObject wudiLockB;

	public GameObject addWudiB;

	public GameObject freezeLockB;

	public GameObject addFreezeB;

	public GameObject boomLockB;

	public GameObject addBoomB;

	public GameObject confirmB;

	public GameObject cancelB;

	public GameObject confirmUseRMBchoose;

	public GameObject cancelUseRMBchoose;

	public GameObject tipsPanel;

	public GameObject tippaneluseRMBchoose;

	private SDKAgent msdkAgent;

	/// <summary>
	/// Static, so lock buttons such as wudiLockBtn can set it; INVALID means nothing is pending,
	/// and Update resets it after handling, so each set acts once.
	/// </summary>
	public static skillLockManger.ESkillType eCurType = skillLockManger.ESkillType.INVALID;

	private void Start()
	{
		// confirmB has no handler until Update binds one for a pending skill.
		this.confirmB.AddComponent<CCommonBtn>().Click = null;
		this.cancelB.AddComponent<CCommonBtn>().Click = new CCommonBtn.ClickDelegate(this.OnCloseTips);
		if (this.msdkAgent == null)
		{
			this.msdkAgent = GameObject.Find("Globals").GetComponent<SDKAgent>();
		}
	}

	/// <summary>
	/// Requests "005" whichever skill is pending.
	/// </summary>
	private void ConfirmBtnUseRMBchoose()
	{
		UnityEngine.Debug.Log(GameManager.Instance.curPayMode);
		this.tippaneluseRMBchoose.SetActive(false);
		switch (GameManager.Instance.curPayMode)
		{
			case GameManager.PayMode.ANDROID_MM:
			{
				Globals.mSDKAgent.BuyItem("005", false);
				break;
			}
			case GameManager.PayMode.ANDROID_SS:
			{
				break;
			}
		}
	}

	private void OnCloseTips()
	{
		this.tipsPanel.SetActive(false);
	}

	/// <summary>
	/// Bound to confirm when diamonds are below 50. It buys directly, opens the pay choice panel,
	/// or, without real-money mode, opens the ShangDian panel.
	/// </summary>
	private void OnShangdian()
	{
		this.tipsPanel.SetActive(false);
		if (Globals.bIsUseRMB)
		{
			if (!Globals.bIsPayCanChoose)
			{
				switch (GameManager.Instance.curPayMode)
				{
					case GameManager.PayMode.ANDROID_MM:
					{
						Globals.mSDKAgent.BuyItem("005", false);
						break;
					}
					case GameManager.PayMode.ANDROID_SS:
					{
						break;
					}
				}
			}
			else
			{
				if (!this.confirmUseRMBchoose.GetComponent<CCommonBtn>())
				{
					this.confirmUseRMBchoose.AddComponent<CCommonBtn>().Click = new CCommonBtn.ClickDelegate(this.ConfirmBtnUseRMBchoose);
				}
				else
				{
					this.confirmUseRMBchoose.GetComponent<CCommonBtn>().Click = new CCommonBtn.ClickDelegate(this.ConfirmBtnUseRMBchoose);
				}
				if (!this.cancelUseRMBchoose.GetComponent<CCommonBtn>())
				{
					this.cancelUseRMBchoose.AddComponent<CCommonBtn>().Click = new CCommonBtn.ClickDelegate(this.CloseTipsUseRMBchoose);
				}
				else
				{
					this.cancelUseRMBchoose.GetComponent<CCommonBtn>().Click = new CCommonBtn.ClickDelegate(this.CloseTipsUseRMBchoose);
				}
				this.tippaneluseRMBchoose.SetActive(true);
			}
		}
		else
		{
			Globals.mSDKAgent.mmApis.Call("EventTrack", new object[]{ "69", "1" });
			UnityEngine.Debug.Log("解锁技能。。。。");
			// Set before the panel opens so the shop can read it.
			GameManager.Instance.ifShowBuyPanelFirst = true;
			Globals.OnShowPanel("ShangDian", false);
		}
	}

	private void CloseTipsUseRMBchoose()
	{
		this.tippaneluseRMBchoose.SetActive(false);
	}

	/// <summary>
	/// The real-money unlock: the same stored keys as OnStartBoomAdd, with no diamond cost or
	/// event.
	/// </summary>
	private void OnStartBoomAdduseRMB()
	{
		GameDataManager.Instance().OnSetValue<bool>("DataKey_BoomIsBuy", true);
		// Stored as a Windows file time: 100-nanosecond intervals since 1601 UTC.
		GameDataManager.Instance().OnSetValue<long>("DataKey_BoomStartTime", DateTime.Now.ToFileTime());
		GameDataManager.Instance().OnSetValue<bool>("DataKey_BoomCanRec", true);
		this.tipsPanel.SetActive(false);
	}

	private void OnStartFreezeAdduseRMB()
	{
		GameDataManager.Instance().OnSetValue<bool>("DataKey_FreezeIsBuy", true);
		GameDataManager.Instance().OnSetValue<long>("DataKey_FreezeStartTime", DateTime.Now.ToFileTime());
		GameDataManager.Instance().OnSetValue<bool>("DataKey_FreezeCanRec", true);
		this.tipsPanel.SetActive(false);
	}

	private void OnStartWudiAdduseRMB()
	{
		GameDataManager.Instance().OnSetValue<bool>("DataKey_WudiIsBuy", true);
		GameDataManager.Instance().OnSetValue<long>("DataKey_WudiStartTime", DateTime.Now.ToFileTime());
		GameDataManager.Instance().OnSetValue<bool>("DataKey_WudiCanRec", true);
		this.tipsPanel.SetActive(false);
	}

	/// <summary>
	/// Costs 50 diamonds, so 80 becomes 30. Update binds this only when the balance was at least 50
	/// at binding time.
	/// </summary>
	private void OnStartBoomAdd()
	{
		GameManager.Instance.diamond -= 50;
		Globals.mSDKAgent.mmApis.Call("EventTrack", new object[]{ "88", "1" });
		GameDataManager.Instance().OnSetValue<bool>("DataKey_BoomIsBuy", true);
		GameDataManager.Instance().OnSetValue<long>("DataKey_BoomStartTime", DateTime.Now.ToFileTime());
		GameDataManager.Instance().OnSetValue<bool>("DataKey_BoomCanRec", true);
		this.tipsPanel.SetActive(false);
	}

	private void OnStartFreezeAdd()
	{
		GameManager.Instance.diamond -= 50;
		Globals.mSDKAgent.mmApis.Call("EventTrack", new object[]{ "87", "1" });
		GameDataManager.Instance().OnSetValue<bool>("DataKey_FreezeIsBuy", true);
		GameDataManager.Instance().OnSetValue<long>("DataKey_FreezeStartTime", DateTime.Now.ToFileTime());
		GameDataManager.Instance().OnSetValue<bool>("DataKey_FreezeCanRec", true);
		this.tipsPanel.SetActive(false);
	}

	private void OnStartWudiAdd()
	{
		GameManager.Instance.diamond -= 50;
		Globals.mSDKAgent.mmApis.Call("EventTrack", new object[]{ "86", "1" });
		GameDataManager.Instance().OnSetValue<bool>("DataKey_WudiIsBuy", true);
		GameDataManager.Instance().OnSetValue<long>("DataKey_WudiStartTime", DateTime.Now.ToFileTime());
		GameDataManager.Instance().OnSetValue<bool>("DataKey_WudiCanRec", true);
		this.tipsPanel.SetActive(false);
	}

	/// <summary>
	/// The else-if chain applies at most one real-money success per frame; others wait for later
	/// frames.
	/// </summary>
	private void Update()
	{
		if (Globals.bIsUseRMB)
		{
			if (GameManager.Instance.buyKejiBoomUseRMBsucess)
			{
				GameManager.Instance.buyKejiBoomUseRMBsucess = false;
				this.OnStartBoomAdduseRMB();
			}
			else if (GameManager.Instance.buyKejiFreezeUseRMBsucess)
			{
				GameManager.Instance.buyKejiFreezeUseRMBsucess = false;
				this.OnStartFreezeAdduseRMB();
			}
			else if (GameManager.Instance.buyKejiWudiUseRMBsucess)
			{
				GameManager.Instance.buyKejiWudiUseRMBsucess = false;
				this.OnStartWudiAdduseRMB();
			}
		}
		if (skillLockManger.eCurType == skillLockManger.ESkillType.BOOM)
		{
			skillLockManger.eCurType = skillLockManger.ESkillType.INVALID;
			// The threshold matches the 50 spent by the OnStart*Add methods. At 49 the shop route
			// is bound, and whichuseRMB records the skill.
			if (GameManager.Instance.diamond >= 50)
			{
				this.boomLockB.GetComponent<boomLockBtn>().labelLack.SetActive(false);
				this.confirmB.GetComponent<CCommonBtn>().Click = new CCommonBtn.ClickDelegate(this.OnStartBoomAdd);
			}
			else
			{
				this.boomLockB.GetComponent<boomLockBtn>().labelLack.SetActive(true);
				this.confirmB.GetComponent<CCommonBtn>().Click = new CCommonBtn.ClickDelegate(this.OnShangdian);
				GameManager.Instance.whichuseRMB = GameManager.whichUseRMB.Keji_boom;
			}
		}
		if (skillLockManger.eCurType == skillLockManger.ESkillType.FREEZE)
		{
			skillLockManger.eCurType = skillLockManger.ESkillType.INVALID;
			if (GameManager.Instance.diamond >= 50)
			{
				this.freezeLockB.GetComponent<freezeLockBtn>().labelLack.SetActive(false);
				this.confirmB.GetComponent<CCommonBtn>().Click = new CCommonBtn.ClickDelegate(this.OnStartFreezeAdd);
			}
			else
			{
				this.freezeLockB.GetComponent<freezeLockBtn>().labelLack.SetActive(true);
				this.confirmB.GetComponent<CCommonBtn>().Click = new CCommonBtn.ClickDelegate(this.OnShangdian);
				GameManager.Instance.whichuseRMB = GameManager.whichUseRMB.Keji_freeze;
			}
		}
		if (skillLockManger.eCurType == skillLockManger.ESkillType.WUDI)
		{
			skillLockManger.eCurType = skillLockManger.ESkillType.INVALID;
			if (GameManager.Instance.diamond >= 50)
			{
				this.wudiLockB.GetComponent<wudiLockBtn>().labelLack.SetActive(false);
				this.confirmB.GetComponent<CCommonBtn>().Click = new CCommonBtn.ClickDelegate(this.OnStartWudiAdd);
			}
			else
			{
				this.wudiLockB.GetComponent<wudiLockBtn>().labelLack.SetActive(true);
				this.confirmB.GetComponent<CCommonBtn>().Click = new CCommonBtn.ClickDelegate(this.OnShangdian);
				GameManager.Instance.whichuseRMB = GameManager.whichUseRMB.Keji_wudi;
			}
		}
		// Rechecked every frame, so a stored purchase or remaining Baoyue time above 0 swaps lock
		// for add without further calls.
		if (GameDataManager.Instance().OnGetBoolValue("DataKey_FreezeIsBuy") || GameManager.Instance.OnCheckBaoyueLastSecond(GameManager.EBaoyueType.FactoryFreeze) > 0)
		{
			this.addFreezeB.SetActive(true);
			this.freezeLockB.SetActive(false);
		}
		else
		{
			this.addFreezeB.SetActive(false);
			this.freezeLockB.SetActive(true);
		}
		if (GameDataManager.Instance().OnGetBoolValue("DataKey_BoomIsBuy") || GameManager.Instance.OnCheckBaoyueLastSecond(GameManager.EBaoyueType.FactoryBoom) > 0)
		{
			this.addBoomB.SetActive(true);
			this.boomLockB.SetActive(false);
		}
		else
		{
			this.addBoomB.SetActive(false);
			this.boomLockB.SetActive(true);
		}
		if (GameDataManager.Instance().OnGetBoolValue("DataKey_WudiIsBuy") || GameManager.Instance.OnCheckBaoyueLastSecond(GameManager.EBaoyueType.FactoryWudi) > 0)
		{
			this.addWudiB.SetActive(true);
			this.wudiLockB.SetActive(false);
		}
		else
		{
			this.addWudiB.SetActive(false);
			this.wudiLockB.SetActive(true);
		}
	}

	/// <summary>
	/// INVALID is the idle value and the one given to eCurType at start.
	/// </summary>
	public enum ESkillType
	{
		BOOM,
		FREEZE,
		WUDI,
		INVALID
	}
}
