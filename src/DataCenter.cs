using UnityEngine;

/// <summary>
/// Shared battle selection: the tower whose HUD is open.
/// </summary>
public class DataCenter
{
	public GameObject ClickButton;
}
