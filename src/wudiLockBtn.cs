/*
 * Handles a click on the wudi lock button, acting only while DataKey_WudiIsBuy is unset. It fills
 * the Baoyue text and sets showBaoyue to 1. Then it shows a diamond tip, buys directly, or shows a
 * real-money tip, based on Globals flags. Finally it sets skillLockManger.eCurType to WUDI, so the
 * manager binds the confirm action on its next Update.
 */
using UnityEngine;

public class wudiLockBtn : MonoBehaviour
{
	public GameObject tipsPanel;

	public GameObject label500;

	public GameObject label250;

	public GameObject labelwudi;

	public GameObject labelStar;

	/// <summary>
	/// skillLockManger shows or hides this by the diamond balance after each click.
	/// </summary>
	public GameObject labelLack;

	public UILabel baoyue;

	public UILabel labelD;

	public GameObject spriteD;

	public UILabel labelusdRMB;

	private void OnClick()
	{
		if (!GameDataManager.Instance().OnGetBoolValue("DataKey_WudiIsBuy"))
		{
			this.baoyue.text = "仅需3元即可\n开启防护罩工房包月功能";
			GameManager.Instance.showBaoyue = 1;
			// Without real-money mode the diamond-cost text is shown; labelLack is hidden here,
			// but the manager may show it again.
			if (!Globals.bIsUseRMB)
			{
				Debug.Log("进来吧！！！！！！！！！！！");
				this.labelLack.SetActive(false);
				this.label500.SetActive(false);
				this.labelStar.SetActive(false);
				this.label250.SetActive(false);
				this.labelwudi.GetComponent<UILabel>().text = "您是否需要花费50 开启防护罩工厂？\n防护罩工厂开启会后每隔8小时生产一批防护罩";
				this.labelwudi.SetActive(true);
				this.labelD.text = "钻石不足，是否购买";
				this.spriteD.SetActive(true);
				this.labelusdRMB.active = false;
				this.tipsPanel.SetActive(true);
			}
			else if (!Globals.bIsShowDialogBox)
			{
				GameManager.Instance.whichuseRMB = GameManager.whichUseRMB.Keji_wudi;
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
				// The real-money prompt hides every diamond label and shows only labelusdRMB.
				this.labelLack.SetActive(false);
				this.label500.SetActive(false);
				this.labelStar.SetActive(false);
				this.label250.SetActive(false);
				this.labelwudi.SetActive(false);
				this.labelD.text = string.Empty;
				this.spriteD.SetActive(false);
				this.labelusdRMB.text = "钻石不足\n是否花费[F94747]6[-]元开启防护罩工房？\n点击确定前往支付";
				this.labelusdRMB.active = true;
				this.tipsPanel.SetActive(true);
			}
			// Set in all three routes, including the direct purchase, so the manager also rebinds
			// confirm then.
			skillLockManger.eCurType = skillLockManger.ESkillType.WUDI;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
