using UnityEngine;

/// <summary>
/// The close button of the intro card.
/// </summary>
public class PictureShowButton : MonoBehaviour
{
	public GameObject pictureshow;
	public bool isClick = false;

	void OnClick ()
	{
		pictureshow.SetActive(false);
		isClick = true;
	}
}
