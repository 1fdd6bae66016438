/*
 * Loads the menu, then runs the level scene for 300 frames to see the player cover some distance,
 * then returns to the menu with no errors logged.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void BothScenesBuildAndRunWithNoErrorLogged()
	{
		Support.StartMenu();
		Assert.Equal("StartMenu", Application.loadedLevelName);
		Assert.Equal("Play", Support.Text("PlayLabel"));
		Daemon.currentLevel = 0;
		Application.LoadLevel("LevelScene");
		Engine.Frames(300);
		Assert.Equal("LevelScene", Application.loadedLevelName);
		Assert.True(Game.instance.dist > 0f);
		// Going back to scene 0 checks that leaving the level logs nothing either.
		Application.LoadLevel(0);
		Engine.Frames(5);
		Assert.Equal(0, Debug.errorCount);
	}
}
