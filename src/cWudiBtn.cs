using UnityEngine;

/// <summary>
/// The shield skill: one item keeps the towers from taking damage for wudiTime seconds.
/// While the tutorial's panel is up (gameController.isYDING stays set after it), a click only
/// tells the tutorial through isClick.
/// </summary>
public class cWudiBtn : MonoBehaviour
{
	public GameObject WudiBG;
	public cMainController gameController;
	public GameObject buyttip;
	public float wudiTime = 10f;
	public bool CanHit = true;
	public bool isClick = false;

	float fTimeLeft;

	void OnClick ()
	{
		if (gameController.isYDING && gameController.ydPanel.activeSelf)
		{
			isClick = true;
			return;
		}
		if (!CanHit)
			return;
		if (GameManager.Instance.WudiNum > 0)
		{
			GameManager.Instance.WudiNum--;
			GameManager.Instance.bWudi = true;
			fTimeLeft = wudiTime;
			CanHit = false;
		}
		else
		{
			GameManager.Instance.whichSkillWindowToShow = GameManager.Instance.diamond >= 20 ? 3 : 4;
			buyttip.SetActive(true);
			Time.timeScale = 0f;
		}
	}

	void Update ()
	{
		if (CanHit || TimerTypeManager.Instance.OnCheckTimerPause(ETimerType.NormalType))
			return;
		fTimeLeft -= Time.deltaTime;
		if (fTimeLeft <= 0)
		{
			GameManager.Instance.bWudi = false;
			CanHit = true;
		}
	}
}
