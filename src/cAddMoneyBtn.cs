using UnityEngine;

/// <summary>
/// The money skill: one item adds 200 to the stage's money.
/// While the tutorial's panel is up (gameController.isYDING stays set after it), a click only
/// tells the tutorial through isClick.
/// </summary>
public class cAddMoneyBtn : MonoBehaviour
{
	public GameObject AddMonBG;
	public cMainController gameController;
	/// <summary>
	/// The buy tip of BuyTipConfirmOrCancel, opened when no item is left.
	/// </summary>
	public GameObject buyttip;
	public bool CanHit = true;
	public bool isClick = false;

	void OnClick ()
	{
		if (gameController.isYDING && gameController.ydPanel.activeSelf)
		{
			isClick = true;
			return;
		}
		if (GameManager.Instance.MoneyNum > 0)
		{
			GameManager.Instance.MoneyNum--;
			GameManager.Instance.mTotalMoney += 200;
		}
		else
		{
			GameManager.Instance.whichSkillWindowToShow = GameManager.Instance.diamond >= 20 ? 1 : 2;
			buyttip.SetActive(true);
			Time.timeScale = 0f;
		}
	}
}
