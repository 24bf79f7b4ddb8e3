/// <summary>
/// The difficulty chosen on the level select screen; 0 is the lowest.
/// </summary>
public class MainLevelSelect
{
	public static int sCurMainLevelDiff;
}
