using UnityEngine;

public class boomLockBtn : MonoBehaviour
{
	public GameObject tipsPanel;

	public GameObject labelwudi;

	public GameObject labelfreeze;

	public GameObject labelboom;

	public GameObject labelStar;

	public GameObject labelLack;

	public UILabel baoyue;

	public UILabel labelD;

	public GameObject spriteD;

	public UILabel labelusdRMB;

	/// <summary>
	/// Does nothing once the boom factory is bought; otherwise fills the shared tips panel for one
	/// of three cases and tells skillLockManger which skill is pending.
	/// </summary>
	private void OnClick()
	{
		if (!GameDataManager.Instance().OnGetBoolValue("DataKey_BoomIsBuy"))
		{
			this.baoyue.text = "仅需3元即可\n开启核弹工房包月功能";
			GameManager.Instance.showBaoyue = 1;
			if (!Globals.bIsUseRMB)
			{
				this.labelLack.SetActive(false);
				this.labelwudi.SetActive(false);
				this.labelStar.SetActive(false);
				this.labelfreeze.SetActive(false);
				this.labelboom.GetComponent<UILabel>().text = "您是否需要花费50 开启核弹工厂？\n核弹工厂开启会后每隔8小时生产一批核弹";
				this.labelboom.SetActive(true);
				this.labelD.text = "钻石不足，是否购买";
				this.spriteD.SetActive(true);
				// Hides the RMB label for the diamond dialog; the RMB branch below turns it back
				// on, so both branches must set it.
				this.labelusdRMB.active = false;
				this.tipsPanel.SetActive(true);
			}
			else if (!Globals.bIsShowDialogBox)
			{
				// Direct purchase with no dialog; whichuseRMB must be set before BuyItem so the
				// success flag maps to boom.
				GameManager.Instance.whichuseRMB = GameManager.whichUseRMB.Keji_boom;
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
				this.labelLack.SetActive(false);
				this.labelwudi.SetActive(false);
				this.labelStar.SetActive(false);
				this.labelfreeze.SetActive(false);
				this.labelboom.SetActive(false);
				this.labelD.text = string.Empty;
				this.spriteD.SetActive(false);
				this.labelusdRMB.text = "钻石不足\n是否花费[F94747]6[-]元开启核弹工房？\n点击确定前往支付";
				this.labelusdRMB.active = true;
				this.tipsPanel.SetActive(true);
			}
			// Set in every branch so skillLockManger's next Update rebinds the confirm button for
			// boom.
			skillLockManger.eCurType = skillLockManger.ESkillType.BOOM;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
