using UnityEngine;

/// <summary>
/// A button whose click runs whatever handler its owner put in Click.
/// </summary>
public class CCommonBtn : MonoBehaviour
{
	public delegate void ClickDelegate();

	public ClickDelegate Click;

	void OnClick ()
	{
		if (Click != null)
			Click();
	}
}
