using UnityEngine;

/// <summary>
/// The speed-up button (viewPoint): each click toggles between normal and double speed and is
/// counted in doCount.
/// </summary>
public class cSpeedUpBtn : MonoBehaviour
{
	public bool isClick = false;
	public int doCount = 0;

	void OnClick ()
	{
		TimerTypeManager.Instance.OnSetTimeScale(2f);
		isClick = true;
		doCount++;
	}
}
