/// <summary>
/// The row tag of each of the four lanes, in the order of the tile columns.
/// </summary>
public class GameDefs
{
	public static string[] ROWS = new string[4] { "Row1", "Row2", "Row3", "Row4" };
}
