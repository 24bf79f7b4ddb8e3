using UnityEngine;

public class soundBtn : MonoBehaviour
{
	public UISprite sp;

	internal bool isDown;

	/// <summary>
	/// Reads the stored sound setting on start and applies it, so this button, its icon and the
	/// audio match the saved choice when the scene loads.
	/// </summary>
	private void Start()
	{
		this.isDown = GameDataManager.Instance().OnGetBoolValue("DataKey_Sounds");
		AudioManager.Mute(this.isDown);
	}

	private void OnClick()
	{
		this.isDown = !this.isDown;
		GameDataManager.Instance().OnSetValue<bool>("DataKey_Sounds", this.isDown);
		// The stored value is read back after writing, so Mute receives whatever the storage layer
		// now holds.
		AudioManager.Mute(GameDataManager.Instance().OnGetBoolValue("DataKey_Sounds"));
	}

	private void Update()
	{
		// The icon follows the stored flag rather than isDown, so other writers of DataKey_Sounds
		// are reflected too.
		if (!GameDataManager.Instance().OnGetBoolValue("DataKey_Sounds"))
		{
			this.sp.spriteName = "B_sound1";
		}
		else
		{
			this.sp.spriteName = "B_sound0";
		}
		this.sp.MakePixelPerfect();
	}
}
