using UnityEngine;

/// <summary>
/// On the scene object named "Globals", beside SDKAgent. Holds the shared services and the build
/// flags of this version of the game.
/// </summary>
public class Globals : MonoBehaviour
{
	public static SDKAgent mSDKAgent;
	public static DataCenter mDataCenter;
	public static ParticleManager mParticleManager;

	/// <summary>
	/// Real-money build: purchases go to the phone's billing SDK.
	/// </summary>
	public static bool bIsUseRMB;
	/// <summary>
	/// Real-money build: the player chooses the payment on a panel first.
	/// </summary>
	public static bool bIsPayCanChoose;
	/// <summary>
	/// Real-money build: a dialog explains the price before the purchase.
	/// </summary>
	public static bool bIsShowDialogBox;
	public static bool bIsDikangVer;

	void Awake ()
	{
		mSDKAgent = GetComponent<SDKAgent>();
		mDataCenter = new DataCenter();
		mParticleManager = new ParticleManager();
	}

	public static void ChangeScene(string scene, bool flag)
	{
		Application.LoadLevel(scene);
	}

	/// <summary>
	/// Asks the menu scene's UIManager to open this panel.
	/// </summary>
	public static void OnShowPanel(string panel, bool flag)
	{
		UIManager.globalCurPanelName = panel;
		UIManager.globalCurPanelType = flag;
	}
}
