using UnityEngine;

/// <summary>
/// The freeze skill: one item holds every enemy on the field still for cCreatureBase.cStaticTime.
/// While the tutorial's panel is up (gameController.isYDING stays set after it), a click only
/// tells the tutorial through isClick.
/// </summary>
public class cFreezrBtn : MonoBehaviour
{
	public GameObject FrezBG;
	public cMainController gameController;
	public GameObject buyttip;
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
		if (GameManager.Instance.FreezeNum > 0)
		{
			GameManager.Instance.FreezeNum--;
			foreach (cCreatureBase enemy in GameManager.Instance.mEnemies)
			{
				enemy.onStatic(true);
			}
			fTimeLeft = cCreatureBase.cStaticTime;
			CanHit = false;
		}
		else
		{
			GameManager.Instance.whichSkillWindowToShow = GameManager.Instance.diamond >= 20 ? 5 : 6;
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
			CanHit = true;
	}
}
