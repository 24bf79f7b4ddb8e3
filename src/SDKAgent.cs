using UnityEngine;

/// <summary>
/// On the Globals object: the bridge to the phone's billing and analytics SDK (mmApis). The SDK
/// answers a purchase through OnPayResult.
/// </summary>
public class SDKAgent : MonoBehaviour
{
	/// <summary>
	/// Whether purchases made with diamonds are tracked too.
	/// </summary>
	public bool buyInWhere;

	public AndroidJavaObject mmApis;

	void Awake ()
	{
		mmApis = new AndroidJavaObject("MMApis", gameObject.name);
	}

	public void BuyItem (string item, bool flag)
	{
		mmApis.Call("Pay", item, flag);
	}

	/// <summary>
	/// A paid purchase unlocks the factory that whichuseRMB names; unpaid changes nothing.
	/// </summary>
	void OnPayResult (string result)
	{
		if (result != "paid")
			return;
		switch (GameManager.Instance.whichuseRMB)
		{
		case GameManager.whichUseRMB.Keji_boom:
			GameManager.Instance.buyKejiBoomUseRMBsucess = true;
			break;
		case GameManager.whichUseRMB.Keji_freeze:
			GameManager.Instance.buyKejiFreezeUseRMBsucess = true;
			break;
		case GameManager.whichUseRMB.Keji_wudi:
			GameManager.Instance.buyKejiWudiUseRMBsucess = true;
			break;
		}
	}
}
