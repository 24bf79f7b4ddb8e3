/// <summary>
/// Timer kind that creatures check each Update through TimerTypeManager.OnCheckTimerPause, skipping
/// the frame when NormalType reports paused.
/// </summary>
public enum ETimerType
{
	NormalType
}
