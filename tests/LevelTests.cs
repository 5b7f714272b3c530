using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void Goals_ReachLevelComplete_SaveStarsAndUnlockNextStage()
	{
		Game.StartLevel(1, "RiverSide_FreeRoam");
		Game.Send("UIHandler", "OnButtonClick", "Resume");
		for (int i = 0; i < 3; i++) Game.Send("LevelData", "OnCollectBones");
		Assert.Equal("3 / 3", Game.Text("ProgressText"));
		Game.Send("LevelData", "OnHitObjects", e_OBJECT_TYPE.Barrel);
		Game.Send("LevelData", "OnHitObjects", e_OBJECT_TYPE.Barrel);
		Host.Run(0.5f);
		Assert.Equal(e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Game.Send("LevelData", "OnHitObjects", e_OBJECT_TYPE.Crates);
		Host.Run(0.5f);
		Assert.Equal(e_GAME_STATE.LevelComplete, StaticVariables.mGameState);
		Assert.True(Game.Active("LevelCompletePanel"));
		Assert.Equal(1, PlayerPrefs.GetInt("StarsInLevel1"));
		Assert.Equal(2, PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelsDetails));
	}
}
