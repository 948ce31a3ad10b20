/*
 * Tests that play the stunt-flying game from its start menu. Each test enters the game scene
 * through Play, sets input axes and steps frames until a condition holds. It then checks the
 * controller's state, where HUD images are placed, the sound names printed to output and the score
 * lines the site received. Time-based checks use ranges because time only moves in whole frames.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void ThrustFliesThroughTheFirstRingAndTheNextLevelStartsSixSecondsLater()
	{
		GameController controller = Play.StartGame();
		// Full thrust with no steering; the test expects this alone to carry the plane through the
		// first ring.
		Engine.axes["Thrust"] = 1;
		Play.Until(() => controller.glevelPassed);
		// The moment the flag went up is kept so that the wait before the next level can be
		// measured from it.
		float passed = Time.time;
		// One more frame, so the HUD is drawn with the level-passed state before it is inspected.
		Engine.Frame();
		Assert.Equal(1, controller.level);
		Assert.Contains("play levelPassed", Play.output.ToString());
		// An x of 200 is the position these tests treat as the image being on screen.
		Assert.Equal(200, Play.Image("levelPassed").rect.x);
		Play.Until(() => controller.level == 2);
		// A range of 5 to 7 allows for whole-frame steps around the six-second wait.
		Assert.InRange(Time.time - passed, 5, 7);
		// Posts holds only the site traffic since this test's Start, and the anchors require
		// exactly one score line, for level 1.
		Assert.Matches(@"^score realpilottrainer md=42 ms=1 mt=\d+\n$", Play.Posts);
		Assert.True(controller.ringlist[1].isActive);
		Assert.False(controller.ringlist[0].isActive);
	}

	[Fact]
	public void TheLastLevelWaitsThreeSecondsMoreShowsGameFinishedAndEndsTheGame()
	{
		GameController controller = Play.StartGame();
		// Jumping to level 18 and resetting puts the plane at that level's start, so the
		// level-passed path runs for the last level.
		controller.level = 18;
		controller.resetToStartposition();
		Engine.axes["Thrust"] = 1;
		// Index 17 is the eighteenth ring, because the list is zero-based; the plane is placed 40
		// units short of it along z.
		Play.Find<PlaneSim>().transform.position = controller.ringlist[17].transform.position - new Vector3(0, 0, 40);
		Play.Until(() => controller.glevelPassed);
		float passed = Time.time;
		Engine.Frame();
		Assert.Equal(200, Play.Image("gameFinished").rect.x);
		// When the game-finished image is shown, the level-passed image is moved to x -1111.
		Assert.Equal(-1111, Play.Image("levelPassed").rect.x);
		Play.Until(() => Application.loadedLevelName == "gameOverScene");
		// 8 to 10 seconds brackets the six-second wait plus the three extra seconds.
		Assert.InRange(Time.time - passed, 8, 10);
		Assert.Contains("score realpilottrainer md=42 ms=18", Play.Posts);
	}

	[Fact]
	public void RingIsPassedOnlyWhenThePlaneIsAboutEquallyFarFromBothMarkers()
	{
		GameController controller = Play.StartGame();
		PlaneSim plane = Play.Find<PlaneSim>();
		Ring ring = controller.ringlist[0];
		// At 10 units sideways the plane is not passing; at 1 unit it is, which matches the rule
		// that both markers must be at about the same distance.
		plane.transform.position = ring.transform.position + new Vector3(10, 0, -40);
		Engine.Frame();
		Assert.False(ring.isPassed);
		plane.transform.position = ring.transform.position + new Vector3(1, 0, -40);
		Engine.Frame();
		Assert.True(ring.isPassed);
		Assert.True(ring.transform.Find("ringstar").GetComponent<MeshRenderer>().enabled);
		Assert.Contains("play ringPassed", Play.output.ToString());
	}

	[Fact]
	public void CrashCostsALifeAndThePlaneIsBackAtItsStartEightSecondsLater()
	{
		GameController controller = Play.StartGame();
		PlaneSim plane = Play.Find<PlaneSim>();
		// No thrust is set, so the plane comes down on its own and crashes.
		Play.Until(() => controller.gPlaneCrashed);
		float crashed = Time.time;
		Engine.Frame();
		// The lives label drops from 6 to 5 after one crash.
		Assert.Equal("5", Play.At(456, 23).text);
		Play.Until(() => !controller.gPlaneCrashed);
		Assert.InRange(Time.time - crashed, 7, 9);
		// The positions are compared as text, so any difference smaller than the printed precision
		// is ignored.
		Assert.Equal(new Vector3(0, 100, 0).ToString(), plane.transform.position.ToString());
		Assert.Equal(0, plane.rigidbody.velocity.magnitude, 1);
	}

	[Fact]
	public void TheGameStartsWhateverStartRunsFirst()
	{
		Play.Start("startScene");
		Play.Click("PLAY");
		// The HUD is switched off before its first frame; the controller must still set its lives
		// to 6 without it.
		Play.Find<GameHud>().enabled = false;
		Engine.Frame();
		Assert.Equal(6, Play.Find<GameController>().can);
	}

	[Fact]
	public void SixCrashesShowGameOverAndLoadTheGameOverScene()
	{
		GameController controller = Play.StartGame();
		// Six lives run out through repeated crashes with no input.
		Play.Until(() => controller.can == 0);
		Engine.Frame();
		Assert.Equal(200, Play.Image("gameOver").rect.x);
		Play.Until(() => Application.loadedLevelName == "gameOverScene", 500);
		// The score saved for a game that ends on the first level is 1.
		Assert.Equal(1, Play.Find<GameGlobals>().gMyScore);
	}

	[Fact]
	public void HudShowsLevelLivesAndClockAndMenuGoesBackToTheStart()
	{
		Play.StartGame();
		// The test expects 150 frames to show as 0:03 on the clock.
		Play.Frames(150);
		Assert.Equal("1", Play.At(334, 23).text);
		Assert.Equal("6", Play.At(456, 23).text);
		Assert.Equal("0:03", Play.At(565, 23).text);
		Play.Click("MENU");
		Assert.Equal("startScene", Application.loadedLevelName);
	}

	[Fact]
	public void PauseButtonStopsTimeAndSoundUntilPressedAgain()
	{
		Play.StartGame();
		Play.Press("pauseButton");
		float time = Time.time;
		Play.Frames(5);
		// While paused, Time.time stays the same across frames.
		Assert.Equal(time, Time.time);
		Assert.True(AudioListener.pause);
		Play.Press("pauseButton");
		Engine.Frame();
		Assert.True(Time.time > time);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void MuteButtonPausesTheGameSoundButNotWhileThePauseIsOn()
	{
		Play.StartGame();
		GameGlobals globals = Play.Find<GameGlobals>();
		Play.Press("pauseButton");
		// A mute press during the pause is ignored; the same press after unpausing takes effect.
		Play.Press("muteButton");
		Assert.False(globals.gGameMuted);
		Play.Press("pauseButton");
		Play.Press("muteButton");
		Assert.True(globals.gGameMuted);
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void RadarArrowPointsToTheRingHidesWhenItIsAheadAndPinsToAnEdgeWhenBehind()
	{
		Play.StartGame();
		GameRadarScript radar = Play.Find<GameRadarScript>();
		Transform plane = Play.Find<PlaneSim>().transform;
		Engine.Frame();
		// With the ring straight ahead, the arrow is parked at x -1300.
		Assert.Equal(-1300, Play.Image("radarArrow").rect.x);
		// After turning 60 degrees one way, the ring is off to the side: the arrow sits at x 540
		// and points at 90 degrees.
		plane.rotation = Quaternion.Euler(0, -60, 0);
		Engine.Frame();
		Assert.Equal(540, Play.Image("radarArrow").rect.x);
		Assert.Equal(90, Play.Image("radarArrow").angle, 0);
		plane.rotation = Quaternion.Euler(0, 180, 0);
		Engine.Frame();
		Rect rect = Play.Image("radarArrow").rect;
		// With the ring behind, the arrow must be on one of the four edges: x 100 or 540, or y 100
		// or 380.
		Assert.True(rect.x == 100 || rect.x == 540 || rect.y == 100 || rect.y == 380);
	}

	[Fact]
	public void CopiedRadarPointsToTheFixedCentre()
	{
		Play.StartGame();
		Transform plane = Play.Find<PlaneSim>().transform;
		Engine.Frame();
		// This second arrow is checked against a fixed point rather than a ring; it is parked at x
		// -1320 while that point is ahead.
		Assert.Equal(-1320, Play.Image("centreArrow").rect.x);
		plane.rotation = Quaternion.Euler(0, 60, 0);
		Engine.Frame();
		Assert.Equal(100, Play.Image("centreArrow").rect.x);
		Assert.Equal(-90, Play.Image("centreArrow").angle, 0);
		plane.rotation = Quaternion.identity;
		// Moving 10 units to either side of x 0 flips the arrow between x 540 at 135 degrees and x
		// 100 at -135 degrees.
		plane.position = new Vector3(-10, 200, 1100);
		Engine.Frame();
		Assert.Equal(540, Play.Image("centreArrow").rect.x);
		Assert.Equal(135, Play.Image("centreArrow").angle, 0);
		plane.position = new Vector3(10, 200, 1100);
		Engine.Frame();
		Assert.Equal(100, Play.Image("centreArrow").rect.x);
		Assert.Equal(-135, Play.Image("centreArrow").angle, 0);
	}

	[Fact]
	public void PlaneFliesAtFullThrustAndPitchesAndRollsWithTheAxes()
	{
		Play.StartGame();
		PlaneSim plane = Play.Find<PlaneSim>();
		Engine.axes["Thrust"] = 1;
		Engine.axes["Vertical"] = 1;
		Play.Frames(50);
		// After 50 frames at full thrust, the speed is 20 to one decimal place.
		Assert.Equal(20, plane.rigidbody.velocity.magnitude, 1);
		Assert.Equal(-0.34, plane.transform.forward.y, 1);
		Engine.axes["Vertical"] = 0;
		Engine.axes["Horizontal"] = 1;
		Play.Frames(50);
		Assert.Equal(-0.34, plane.transform.right.y, 1);
		Engine.axes["Thrust"] = 0;
		Play.Frames(50);
		// With the thrust off, the plane falls at more than 9 units per second.
		Assert.True(plane.rigidbody.velocity.y < -9);
	}
}
