/*
 * A button handler for the in-game buy tip. With confirmOrCancel set to 2 it closes the tip and
 * sets time scale back to 1. With it set to 1 it acts on
 * GameManager.Instance.whichSkillWindowToShow: the odd cases 1, 3, 5 and 7 spend diamonds on an
 * item, while 2, 4, 6 and 8 take the real-money route when Globals.bIsUseRMB is set. That route
 * records whichuseRMB and then either calls BuyItem at once or opens a choice panel through
 * showPanel. Otherwise those cases open the diamond shop panel.
 */
using UnityEngine;

public class BuyTipConfirmOrCancel : MonoBehaviour
{
	/// <summary>
	/// 2 is the cancel path and 1 is the confirm path; any other value makes OnClick do nothing.
	/// </summary>
	public int confirmOrCancel;

	public GameObject buyttip;

	public GameObject buydiamondpanel;

	public GameObject checkbox;

	public GameObject confirmUseRMBchoose;

	public GameObject cancelUseRMBchoose;

	public GameObject tippaneluseRMBchoose;

	/// <summary>
	/// Filled in Start from the object named "Globals". Its buyInWhere flag decides whether diamond
	/// purchases send a tracking event.
	/// </summary>
	public SDKAgent sdkAgent;

	/// <summary>
	/// showPanel binds this to the confirm button for every whichuseRMB value except Zhandou_boom.
	/// It hides the choice panel, and in ANDROID_MM mode it requests "001"; ANDROID_SS makes no
	/// call.
	/// </summary>
	private void ConfirmBtnUseRMBchoose()
	{
		Debug.Log(GameManager.Instance.curPayMode);
		this.tippaneluseRMBchoose.SetActive(false);
		switch (GameManager.Instance.curPayMode)
		{
			case GameManager.PayMode.ANDROID_MM:
			{
				Globals.mSDKAgent.BuyItem("001", false);
				break;
			}
			case GameManager.PayMode.ANDROID_SS:
			{
				break;
			}
		}
	}

	/// <summary>
	/// The Zhandou_boom counterpart, which requests "002" in the same way that case 8 does when it
	/// buys directly.
	/// </summary>
	private void ConfirmBtnUseRMBchooseBoom()
	{
		Debug.Log(GameManager.Instance.curPayMode);
		this.tippaneluseRMBchoose.SetActive(false);
		switch (GameManager.Instance.curPayMode)
		{
			case GameManager.PayMode.ANDROID_MM:
			{
				Globals.mSDKAgent.BuyItem("002", false);
				break;
			}
			case GameManager.PayMode.ANDROID_SS:
			{
				break;
			}
		}
	}

	/// <summary>
	/// Bound to the choice panel's cancel button; besides hiding the panel it sets Time.timeScale
	/// back to 1.
	/// </summary>
	private void CloseTipsUseRMBchoose()
	{
		Time.timeScale = 1f;
		this.tippaneluseRMBchoose.SetActive(false);
	}

	private void OnClick()
	{
		if (this.confirmOrCancel == 2)
		{
			Time.timeScale = 1f;
			this.buyttip.SetActive(false);
		}
		else if (this.confirmOrCancel == 1)
		{
			// Values outside 1 to 9 match no case and fall through to hiding the buy tip.
			switch (GameManager.Instance.whichSkillWindowToShow)
			{
				case 1:
				{
					// Costs 20 diamonds, so 35 becomes 15, and adds 10 to MoneyNum; cases 3 and 5
					// do the same for WudiNum and FreezeNum.
					GameManager.Instance.diamond -= 20;
					Time.timeScale = 1f;
					GameManager.Instance.MoneyNum += 10;
					if (this.sdkAgent.buyInWhere)
					{
						Globals.mSDKAgent.mmApis.Call("EventTrack", new object[]{ "78", "1" });
					}
					break;
				}
				case 2:
				{
					// showPanel later reads whichuseRMB to pick which confirm handler to bind.
					if (Globals.bIsUseRMB)
					{
						GameManager.Instance.whichuseRMB = GameManager.whichUseRMB.Zhandou_ziyuanbao;
						// When the pay method cannot be chosen, the purchase is requested at once;
						// otherwise the choice panel opens and the request waits for its confirm
						// button.
						if (!Globals.bIsPayCanChoose)
						{
							switch (GameManager.Instance.curPayMode)
							{
								case GameManager.PayMode.ANDROID_MM:
								{
									Globals.mSDKAgent.BuyItem("001", false);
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
							this.showPanel();
						}
					}
					else
					{
						// Without real-money mode the player is sent to the diamond purchase
						// panel, after a tracking event.
						Globals.mSDKAgent.mmApis.Call("EventTrack", new object[]{ "79", "1" });
						Debug.Log("战斗进商店。。。");
						this.buydiamondpanel.SetActive(true);
					}
					break;
				}
				case 3:
				{
					GameManager.Instance.diamond -= 20;
					Time.timeScale = 1f;
					GameManager.Instance.WudiNum += 10;
					if (this.sdkAgent.buyInWhere)
					{
						Globals.mSDKAgent.mmApis.Call("EventTrack", new object[]{ "76", "1" });
					}
					break;
				}
				case 4:
				{
					if (Globals.bIsUseRMB)
					{
						GameManager.Instance.whichuseRMB = GameManager.whichUseRMB.Zhandou_wudi;
						if (!Globals.bIsPayCanChoose)
						{
							switch (GameManager.Instance.curPayMode)
							{
								case GameManager.PayMode.ANDROID_MM:
								{
									Globals.mSDKAgent.BuyItem("001", false);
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
							this.showPanel();
						}
					}
					else
					{
						Globals.mSDKAgent.mmApis.Call("EventTrack", new object[]{ "79", "1" });
						Debug.Log("战斗进商店。。。");
						this.buydiamondpanel.SetActive(true);
					}
					break;
				}
				case 5:
				{
					GameManager.Instance.diamond -= 20;
					Time.timeScale = 1f;
					GameManager.Instance.FreezeNum += 10;
					if (this.sdkAgent.buyInWhere)
					{
						Globals.mSDKAgent.mmApis.Call("EventTrack", new object[]{ "77", "1" });
					}
					break;
				}
				case 6:
				{
					if (Globals.bIsUseRMB)
					{
						GameManager.Instance.whichuseRMB = GameManager.whichUseRMB.Zhandou_frezze;
						if (!Globals.bIsPayCanChoose)
						{
							switch (GameManager.Instance.curPayMode)
							{
								case GameManager.PayMode.ANDROID_MM:
								{
									Globals.mSDKAgent.BuyItem("001", false);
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
							this.showPanel();
						}
					}
					else
					{
						Globals.mSDKAgent.mmApis.Call("EventTrack", new object[]{ "79", "1" });
						Debug.Log("战斗进商店。。。");
						this.buydiamondpanel.SetActive(true);
					}
					break;
				}
				case 7:
				{
					// The costliest item here: 100 diamonds, so 120 becomes 20, for 10 more
					// BoomNum.
					GameManager.Instance.diamond -= 100;
					Time.timeScale = 1f;
					GameManager.Instance.BoomNum += 10;
					if (this.sdkAgent.buyInWhere)
					{
						Globals.mSDKAgent.mmApis.Call("EventTrack", new object[]{ "75", "1" });
					}
					break;
				}
				case 8:
				{
					if (Globals.bIsUseRMB)
					{
						GameManager.Instance.whichuseRMB = GameManager.whichUseRMB.Zhandou_boom;
						if (!Globals.bIsPayCanChoose)
						{
							switch (GameManager.Instance.curPayMode)
							{
								case GameManager.PayMode.ANDROID_MM:
								{
									// Case 8 uses "002", not the "001" used by cases 2, 4 and 6.
									Globals.mSDKAgent.BuyItem("002", false);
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
							this.showPanel();
						}
					}
					else
					{
						Globals.mSDKAgent.mmApis.Call("EventTrack", new object[]{ "79", "1" });
						Debug.Log("战斗进商店。。。");
						this.buydiamondpanel.SetActive(true);
					}
					break;
				}
				case 9:
				{
					// The event is sent in both modes, but the diamond panel opens only when
					// real-money mode is off.
					Globals.mSDKAgent.mmApis.Call("EventTrack", new object[]{ "79", "1" });
					if (!Globals.bIsUseRMB)
					{
						this.buydiamondpanel.SetActive(true);
					}
					Debug.Log("战斗进商店。。。");
					break;
				}
			}
			// Runs after every confirm case, so the tip closes even when showPanel has just opened
			// the choice panel.
			this.buyttip.SetActive(false);
		}
	}

	/// <summary>
	/// Assigning Click replaces any earlier handler rather than adding one, so repeated calls leave
	/// one binding per button. The component is added only when the button lacks it.
	/// </summary>
	private void showPanel()
	{
		if (GameManager.Instance.whichuseRMB != GameManager.whichUseRMB.Zhandou_boom)
		{
			if (!this.confirmUseRMBchoose.GetComponent<CCommonBtn>())
			{
				this.confirmUseRMBchoose.AddComponent<CCommonBtn>().Click = new CCommonBtn.ClickDelegate(this.ConfirmBtnUseRMBchoose);
			}
			else
			{
				this.confirmUseRMBchoose.GetComponent<CCommonBtn>().Click = new CCommonBtn.ClickDelegate(this.ConfirmBtnUseRMBchoose);
			}
		}
		else if (!this.confirmUseRMBchoose.GetComponent<CCommonBtn>())
		{
			this.confirmUseRMBchoose.AddComponent<CCommonBtn>().Click = new CCommonBtn.ClickDelegate(this.ConfirmBtnUseRMBchooseBoom);
		}
		else
		{
			this.confirmUseRMBchoose.GetComponent<CCommonBtn>().Click = new CCommonBtn.ClickDelegate(this.ConfirmBtnUseRMBchooseBoom);
		}
		// The cancel button is rebound on every call, whatever item is being bought.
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

	private void Start()
	{
		// GameObject.Find returns null when no object has that name, and GetComponent would then
		// throw.
		this.sdkAgent = GameObject.Find("Globals").GetComponent<SDKAgent>();
	}

	private void Update()
	{
	}
}
