/*
 * Plays runs of the level through text commands (tap, key, collide, enter, leave, wait, click). It
 * checks the run's state on GlobalVariables, the scene objects' fields, and the printed sound,
 * animation and native-call lines. ToLevel waits out the splash and clicks Play, so each test
 * starts on a level whose run has not begun. The first tap starts the run rather than jumping.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void FirstTapStartsTheRunAndLaterTapsJumpUpToTheJumpCount()
	{
		ToLevel("tap");
		Assert.True(GlobalVariables.gameStarted);
		Assert.Null(Find("Tutorial"));
		Assert.Equal(true, Get<Animator>("Cat").parameters["Start"]);
		// Three taps after the start give only 2 jumps, because the third is past the jump count.
		// Landing on StartPlatform sets jumpCounter back to 0, so the next tap makes jumpsInRun 3.
		string printed = Play("tap", "tap", "tap");
		PlayerMovement cat = Get<PlayerMovement>("Kitty");
		// Each counted jump sets the upward velocity to 10.
		Assert.Equal(10, Get<Rigidbody2D>("Kitty").velocity.y);
		Assert.Equal(2, cat.jumpsInRun);
		Assert.Contains("sound: JumpSound1", printed);
		Assert.Contains("sound: JumpSound2", printed);
		Assert.Contains("sound: LandSound", Play("collide Kitty StartPlatform"));
		Assert.Equal(0, cat.jumpCounter);
		Play("tap");
		Assert.Equal(3, cat.jumpsInRun);
	}

	[Fact]
	public void PointAddsToTheScore()
	{
		// Entering StartPlatform between the two Points adds nothing, so the score is 2.
		ToLevel("tap", "enter Kitty Point", "enter Kitty StartPlatform", "enter Kitty Point");
		Assert.Equal(2, GlobalVariables.score);
		Assert.Equal("2", Get<TextMesh>("Score").text);
	}

	[Fact]
	public void DeathSavesTheRunsRecords()
	{
		// The first tap only starts the run, so the run has one jump. "wait 2" gives the run 2
		// seconds, which become LongestRunTime.
		ToLevel("tap", "wait 2", "tap", "enter Kitty Point");
		string printed = Play("collide Kitty Grass");
		Assert.Null(Find("Kitty"));
		Assert.Contains("particles: Puff", printed);
		Assert.Contains("android: startAction(goInterstitial)", printed);
		Assert.Contains("sound stopped: ThemeMusic", printed);
		// Death switches off the DestroyerCollider, along with the music stop and the interstitial
		// action checked above.
		Assert.False(Get<BoxCollider2D>("DestroyerCollider").enabled);
		Assert.Equal("1", Get<TextMesh>("HighScore").text);
		Assert.Equal(new[] { 1, 1, 1, 2 }, new[] { PlayerPrefs.GetInt("TotalGamesPlayed"), PlayerPrefs.GetInt("TotalJumps"), PlayerPrefs.GetInt("LongestRunJumps"), PlayerPrefs.GetInt("LongestRunTime") });
	}

	[Fact]
	public void GameOverPanelShowsAndSavesAHigherScore()
	{
		ToLevel("tap", "enter Kitty Point", "collide Kitty Grass");
		// The game over panel and its sound come between 0.6 and 0.7 seconds after death. The
		// score of 1 beats the stored 0, so fireworks and the high-score sound follow.
		Assert.DoesNotContain("GameOverSound", Play("wait 0.6"));
		string printed = Play("wait 0.1");
		Assert.Equal("1", Get<TextMesh>("GameOverScore").text);
		foreach (string line in new[] { "animation: Shade ShadePopup", "sound: GameOverSound", "animation: GameOverAnimationHolder GameOverPopup", "particles: Fireworks", "sound: NewHighScoreSound" })
			Assert.Contains(line, printed);
		Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void ATieWithTheHighScoreSavesNothing()
	{
		ToLevel("tap", "enter Kitty Point");
		// A stored high score equal to the run's score of 1 gives the plain game over sound and no
		// fireworks.
		PlayerPrefs.SetInt("HighScore", 1);
		string printed = Play("collide Kitty Grass", "wait 1");
		Assert.Contains("sound: GameOverSound", printed);
		Assert.DoesNotContain("Fireworks", printed);
		Assert.Equal(0, PlayerPrefs.GetInt("LongestRunJumps"));
	}

	[Fact]
	public void LevelSpawnsObstaclesAheadAndRecyclesGrass()
	{
		ToLevel();
		Transform background = Find("Background").transform, platforms = Find("Platforms").transform;
		// The three background pieces sit 20.14 apart from 40.28 (40.28, 60.42, 80.56). Each
		// "leave" of Grass moves the first child past the last, to 100.70 and then to 120.84.
		Assert.Equal(3, background.childCount);
		for (int i = 0; i < 3; i++)
			Assert.Equal(40.28 + 20.14 * i, background.GetChild(i).position.x, 2);
		// The level holds six obstacles, the first at x 20 and each 11 to 15 past the one before.
		// Obstacle0 sits between heights 2.3 and 4, and the others between 1.64 and 4.65.
		Assert.Equal(6, platforms.childCount);
		Assert.Equal(20, platforms.GetChild(0).position.x);
		for (int i = 0; i < 6; i++)
		{
			Transform obstacle = platforms.GetChild(i);
			if (i > 0)
				Assert.InRange(obstacle.position.x - platforms.GetChild(i - 1).position.x, 11, 15);
			if (obstacle.name == "Obstacle0")
				Assert.InRange(obstacle.position.y, 2.3f, 4f);
			else
				Assert.InRange(obstacle.position.y, 1.64f, 4.65f);
		}
		float last = platforms.GetChild(5).position.x;
		// An obstacle reaching the DestroyerCollider is replaced ahead. The count stays six, the
		// first child now lies past 20, and the new last one is 11 to 15 past the old last.
		Play("enter DestroyerCollider Ground");
		Assert.Equal(6, platforms.childCount);
		Assert.True(platforms.GetChild(0).position.x > 20);
		Assert.InRange(platforms.GetChild(5).position.x - last, 11, 15);
		Play("leave DestroyerCollider Grass");
		Assert.Equal(100.70, background.GetChild(0).position.x, 2);
		Play("leave DestroyerCollider Grass");
		Assert.Equal(120.84, background.GetChild(0).position.x, 2);
	}

	[Fact]
	public void BackgroundsCloudsAndPlaneScroll()
	{
		// The clouds plane already scrolls in the main menu, before any level.
		Play("wait 6", "wait");
		Renderer plane = Get<Renderer>("CloudsPlane");
		Assert.True(plane.material.mainTextureOffset.x > 0);
		ToLevel("wait");
		Transform background = Find("BackgroundCloudsPlan1_1").transform;
		plane = Get<Renderer>("CloudsPlane");
		Assert.Equal(0, background.position.x);
		Assert.Equal(0, plane.material.mainTextureOffset.x);
		Play("tap", "wait");
		// After the starting tap and one wait, the near background has moved 0.1 left and the
		// plane's offset has reached 0.002. Before the tap, both stayed at 0.
		Assert.Equal(-0.1, background.position.x, 3);
		Assert.Equal(0.002, plane.material.mainTextureOffset.x, 4);
		Play("key Escape");
		float paused = background.position.x;
		Play("wait");
		// While paused, the timeScale of 0 gives a deltaTime of 0, so nothing scrolls.
		Assert.Equal(paused, background.position.x);
		// A piece left at x -22.05 is found at 22.07 after the continue, 44.12 further right.
		background.position = new Vector3(-22.05f, 53.5f, 0);
		Play("click ContinueButton");
		Assert.Equal(22.07, background.position.x, 2);
		plane.material.mainTextureOffset = new Vector2(0.9995f, 0);
		Transform cloud = Find("Cloud").transform;
		cloud.localPosition = new Vector3(-34.99f, 0, 0);
		Play("wait");
		// An offset that passes 1 wraps back to 0. A cloud near -35 is moved to x 25 at a random
		// height from -2.1 to 1.5.
		Assert.Equal(0, plane.material.mainTextureOffset.x);
		Assert.Equal(25, cloud.localPosition.x, 2);
		Assert.InRange(cloud.localPosition.y, -2.1f, 1.5f);
	}

	[Fact]
	public void CameraPuffAndShadowFollowThePlayer()
	{
		ToLevel();
		Transform kitty = Find("Kitty").transform;
		kitty.position = new Vector3(7, 2, 0);
		Play("wait");
		// The camera sits 4 ahead of the player (7 gives 11). The puff sits 1 above the player at
		// z -1, and the shadow keeps y -0.6. A player far back at x -50 hides the shadow.
		Assert.Equal(11, Camera.main.transform.position.x);
		Vector3 puff = Find("Puff").transform.position;
		Assert.Equal(new[] { 7f, 3f, -1f }, new[] { puff.x, puff.y, puff.z });
		Assert.Equal(-0.6, Find("Shadow").transform.position.y, 3);
		Assert.True(Get<SpriteRenderer>("Shadow").enabled);
		kitty.position = new Vector3(-50, 2, 0);
		Play("wait");
		Assert.False(Get<SpriteRenderer>("Shadow").enabled);
	}

	[Fact]
	public void PauseStopsTheRunAndShowsThePanel()
	{
		string printed = ToLevel("tap", "wait", "enter Kitty Point", "click PauseButton");
		Assert.True(GlobalVariables.gamePaused);
		// The pause sets timeScale to 0, and the player's movement script is disabled as well.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Paused", Get<SpriteRenderer>("PauseButton").sprite.name);
		Assert.Equal("1", Get<TextMesh>("PauseScore").text);
		Assert.Contains("animation: Shade ShadePopup", printed);
		Assert.Contains("animation: PauseMenuAnimationHolder PausePopup", printed);
		Assert.Contains("sound: PopupAppearSound", printed);
		Assert.False(Get<PlayerMovement>("Kitty").enabled);
	}

	[Fact]
	public void NoPauseBeforeTheStartOrAfterDeath()
	{
		ToLevel("key Escape");
		Assert.False(GlobalVariables.gamePaused);
		// Escape before the first tap, and both Escape and the pause button after death, leave the
		// game unpaused at full time.
		Play("tap", "collide Kitty Grass", "key Escape", "click PauseButton");
		Assert.False(GlobalVariables.gamePaused);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ContinueResumesTheRun()
	{
		ToLevel("tap", "key Escape");
		string printed = Play("click ContinueButton");
		Assert.Contains("animation: PauseMenuAnimationHolder PausePopupLeave", printed);
		Assert.Equal(1, Time.timeScale);
		Assert.False(GlobalVariables.gamePaused);
		Assert.Equal("Unpaused", Get<SpriteRenderer>("PauseButton").sprite.name);
		Play("tap");
		// One tap after continuing counts as a jump, so taps reach the player again.
		Assert.Equal(1, Get<PlayerMovement>("Kitty").jumpCounter);
	}

	[Fact]
	public void HomeCountsTheLevelTimeAndLoadsTheMenu()
	{
		ToLevel("tap", "wait 3", "key Escape", "key Escape", "click HomeButton");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.False(GlobalVariables.gamePaused);
		// The 3 seconds are the wait inside the level, with the menu left right after it loaded.
		Assert.Equal(3, PlayerPrefs.GetInt("TotalTimePlayed"));
	}

	[Fact]
	public void RestartFromTheGameOverPanelStartsANewRun()
	{
		ToLevel("tap", "wait 2", "collide Kitty Grass", "wait 1");
		Assert.Contains("scene: Level", Play("click GameOverRestartButton"));
		// 3 is the 2 seconds of the run plus the 1 second after death. In the new run, the first
		// tap starts and the second jumps, giving jumpCounter 1.
		Assert.Equal(3, PlayerPrefs.GetInt("TotalTimePlayed"));
		Play("tap", "tap");
		Assert.Equal(1, Get<PlayerMovement>("Kitty").jumpCounter);
	}

	[Fact]
	public void RestartFromThePausePanelRunsUnpaused()
	{
		ToLevel("tap", "click PauseButton", "click RestartButton", "tap", "tap");
		Assert.Equal(1, Time.timeScale);
		Assert.False(GlobalVariables.gamePaused);
		// Restarting from the pause panel puts timeScale back to 1 before the new run.
		Assert.Equal(1, Get<PlayerMovement>("Kitty").jumpCounter);
	}

	[Fact]
	public void LegsAndFeetPlayTheirSoundsOnGround()
	{
		ToLevel();
		// The legs play their sound on ground only once the run has started. The feet play the
		// landing sound.
		Assert.DoesNotContain("sound: Legs", Play("enter Legs StartPlatform"));
		Assert.Contains("sound: Legs", Play("tap", "enter Legs StartPlatform"));
		Assert.Contains("sound: LandSound", Play("enter Feet StartPlatform"));
	}
}
