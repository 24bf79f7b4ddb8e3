using UnityEngine;

/// <summary>
/// The intro card of a stage: the picture and the two texts that cMainController shows.
/// </summary>
public class PictureShowData : MonoBehaviour
{
	public string pictureName = string.Empty;
	public string details = string.Empty;
	public string detailtitle = string.Empty;
}
