/*
 * Builds the battle scene and, after a Restart, the menu scene; for each it checks the printed
 * view and a button click.
 */
using Xunit;

public class ExampleTests : SceneTest
{
	[Fact]
	public void Each_scene_starts_and_answers_show_and_click()
	{
		BattleScene.Build(2, 0);
		Host.Frame();
		Assert.Contains("money 300", Host.Show());
		Assert.True(Host.Click("slot_tb1"));
		Restart();
		MenuScene.Build();
		Host.Frame();
		Assert.Contains("riseBtn", Host.Show());
		Assert.True(Host.Click("SheZhiBtn"));
	}
}
