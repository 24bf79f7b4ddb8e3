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
	/// Any answer lets time run again (the buy tip paused it). A paid purchase grants what
	/// whichuseRMB names: 10 items or 10 stars, as the same purchase for diamonds, or unlocks the
	/// factory; unpaid grants nothing.
	/// </summary>
	void OnPayResult (string result)
	{
		Time.timeScale = 1f;
		if (result != "paid")
			return;
		switch (GameManager.Instance.whichuseRMB)
		{
		case GameManager.whichUseRMB.Zhandou_ziyuanbao:
			GameManager.Instance.MoneyNum += 10;
			break;
		case GameManager.whichUseRMB.Zhandou_wudi:
			GameManager.Instance.WudiNum += 10;
			break;
		case GameManager.whichUseRMB.Zhandou_frezze:
			GameManager.Instance.FreezeNum += 10;
			break;
		case GameManager.whichUseRMB.Zhandou_boom:
			GameManager.Instance.BoomNum += 10;
			break;
		case GameManager.whichUseRMB.Keji_boom:
			GameManager.Instance.buyKejiBoomUseRMBsucess = true;
			break;
		case GameManager.whichUseRMB.Keji_freeze:
			GameManager.Instance.buyKejiFreezeUseRMBsucess = true;
			break;
		case GameManager.whichUseRMB.Keji_wudi:
			GameManager.Instance.buyKejiWudiUseRMBsucess = true;
			break;
		case GameManager.whichUseRMB.Keji_jinengxing:
			GameManager.Instance.storedStarNum += 10;
			break;
		}
	}
}
