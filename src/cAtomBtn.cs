using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The bomb skill: one item kills every enemy on the field.
/// While the tutorial's panel is up (gameController.isYDING stays set after it), a click only
/// tells the tutorial through isClick.
/// </summary>
public class cAtomBtn : MonoBehaviour
{
	public GameObject AtomBG;
	public cMainController gameController;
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
		if (GameManager.Instance.BoomNum > 0)
		{
			GameManager.Instance.BoomNum--;
			foreach (cCreatureBase enemy in new List<cCreatureBase>(GameManager.Instance.mEnemies))
			{
				if (enemy != null && enemy.state == 0)
					enemy.playDeath();
			}
		}
		else
		{
			GameManager.Instance.whichSkillWindowToShow = GameManager.Instance.diamond >= 100 ? 7 : 8;
			buyttip.SetActive(true);
			Time.timeScale = 0f;
		}
	}
}
