using UnityEngine;

/// <summary>
/// The countdown before a stage's enemies come, on the timeD object. timeDownCompleted stays false
/// until it has run in this stage (GameManager.OnInit clears it).
/// </summary>
public class timeDown : MonoBehaviour
{
	public static bool timeDownCompleted = false;

	public UILabel label;
	public float countTime = 3f;

	float fTimeLeft;

	void OnEnable ()
	{
		fTimeLeft = countTime;
	}

	void Update ()
	{
		if (TimerTypeManager.Instance.OnCheckTimerPause(ETimerType.NormalType))
			return;
		fTimeLeft -= Time.deltaTime;
		if (fTimeLeft <= 0)
		{
			timeDownCompleted = true;
			gameObject.SetActive(false);
			return;
		}
		label.text = Mathf.CeilToInt(fTimeLeft).ToString();
	}
}
