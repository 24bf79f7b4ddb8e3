/// <summary>
/// The panel the menu scene opens when it loads; set by Globals.OnShowPanel and changeToResultPanel.
/// </summary>
public class UIManager
{
	public static string globalCurPanelName;
	public static bool globalCurPanelType;
}
