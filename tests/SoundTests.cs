using UnityEngine;
using Xunit;

public class SoundTests : SceneTest
{
	static string Icon => Host.Find("soundBtn").GetComponent<UISprite>().spriteName;
	static bool Saved => GameDataManager.Instance().OnGetBoolValue("DataKey_Sounds");

	// The sound button saves its state, mutes (an effect is not heard) and unmutes, and the icon follows; the next load keeps it.
	[Fact]
	public void Sound_button_toggles_saved_state_mute_and_icon()
	{
		MenuScene.Build();
		Host.Frame();
		GameManager.Instance.storedStarNum = 10;
		Assert.Equal((false, 1f, "B_sound1"), (Saved, AudioListener.volume, Icon));
		Host.Click("soundBtn");
		Host.Click("riseBtn");
		Host.Frame();
		Assert.Equal((true, 0f, "B_sound0", 7), (Saved, AudioListener.volume, Icon, GameManager.Instance.storedStarNum));
		Assert.Equal(new[] { "ZYY" }, AudioSource.history);
		Host.Click("soundBtn");
		Host.Wait(5f);
		Host.Click("riseBtn");
		Host.Frame();
		Assert.Equal((false, 1f, "B_sound1"), (Saved, AudioListener.volume, Icon));
		Assert.Equal(new[] { "ZYY", "DL" }, AudioSource.history);
		// A saved mute holds through the next load.
		Host.Click("soundBtn");
		Restart();
		MenuScene.Build();
		Host.Frame();
		Assert.Equal((true, 0f, "B_sound0"), (Saved, AudioListener.volume, Icon));
	}

	// Settings opens the sound panel, menu music ZYY, battle music ZDYY.
	[Fact]
	public void Settings_opens_sound_panel_and_scenes_play_their_music()
	{
		MenuScene.Build();
		Host.Frame();
		Assert.False(Host.Find("soundsUI").activeSelf);
		Host.Click("SheZhiBtn");
		Assert.True(Host.Find("soundsUI").activeSelf);
		Assert.Contains("music ZYY", Host.Show());
		Restart();
		BattleScene.Build(2, 1);
		Host.Frame();
		Assert.Contains("music ZDYY", Host.Show());
	}
}
