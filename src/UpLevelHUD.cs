using UnityEngine;

/// <summary>
/// The tower HUD (ulHUD) with UpBtn, SellBtn and UpCloseBtn; it follows the selected tower.
/// </summary>
public class UpLevelHUD : MonoBehaviour
{
	public Transform target;
	public cMainController gameController;
	/// <summary>
	/// The upgrade effect.
	/// </summary>
	public GameObject upPS;

	void Update ()
	{
		if (target != null)
			transform.position = target.position;
	}
}
