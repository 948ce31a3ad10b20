/*
 * Tests for the start and game-over screens. They cover the signed-in member fetched from the
 * served site, the buttons that open pages or load scenes, the menu music and its mute button, the
 * globals object that is kept across scene loads, and the score post and labels on the game-over
 * screen.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartMenuShowsTheSignedInMemberFetchedFromTheSite()
	{
		Play.Start("startScene");
		Engine.Frame();
		Assert.Equal("pilot", Play.At(170, 190).text);
		// The member id comes from the site the Play class serves, which answers with member 42.
		Assert.Equal("42", Play.Find<GameGlobals>().gMemberId);
		// With no member id and a request to a page that does not exist, the menu must not log an
		// exception.
		Play.Find<GameGlobals>().gMemberId = string.Empty;
		Play.Find<GameStartMenu>().www1 = new WWW("http://www.arcadesite.example/missing.jsp");
		Engine.Frame();
		Assert.DoesNotContain("Exception", Play.log.ToString());
	}

	[Fact]
	public void StartMenuButtonsOpenTheSiteAndPlayLoadsTheGame()
	{
		Play.Start("startScene");
		Play.Click("PLAY MORE GAMES");
		Play.Click("ARCADESITE.EXAMPLE");
		Play.Click("PLAY");
		// The three actions must appear in click order: two pages opened, then the game level
		// loaded.
		Assert.Contains("open http://www.arcadesite.example/3dinternetgames.jsp\nopen http://www.arcadesite.example\nload realstuntpilot009", Play.output.ToString());
		Assert.Equal("realstuntpilot009", Application.loadedLevelName);
	}

	[Fact]
	public void StartSceneMusicPlaysAndTheMuteButtonPausesIt()
	{
		Play.Start("startScene");
		Assert.Contains("play menuMusic", Play.output.ToString());
		Play.Press("muteButton");
		Assert.True(AudioListener.pause);
		// Muting also swaps the button texture to the sound-off image.
		Assert.Equal("soundOff", Play.On<GUITexture>("muteButton").texture.name);
		Play.Press("muteButton");
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void GlobalsAreKeptAcrossLevels()
	{
		Play.Start("startScene");
		GameGlobals globals = Play.Find<GameGlobals>();
		Play.Click("PLAY");
		Engine.Frame();
		Play.Click("MENU");
		Play.Frames(2);
		Assert.Equal("startScene", Application.loadedLevelName);
		// The same GameGlobals instance is found after going into the game and back to the menu.
		Assert.Same(globals, Play.Find<GameGlobals>());
		Assert.Equal("pilot", Play.At(170, 190).text);
	}

	[Fact]
	public void GameOverScreenSavesAndShowsTheScoreAndHasItsButtons()
	{
		Play.Start("startScene");
		GameGlobals globals = Play.Find<GameGlobals>();
		globals.gMyScore = 7;
		globals.gMyTime = 99;
		Application.LoadLevel("gameOverScene");
		Play.Frames(2);
		// Opening the game-over scene posts the stored score with member 42.
		Assert.Contains("score realpilottrainer md=42 ms=7", Play.Posts);
		Assert.Equal("7", Play.At(131, 186).text);
		Assert.Equal("99", Play.At(245, 186).text);
		Play.Click("SCORES");
		Assert.Contains("open http://www.arcadesite.example/games/realpilottrainer/realpilottrainer_game_detail_t.jsp", Play.output.ToString());
		Play.Click("PLAY AGAIN");
		Assert.Equal("startScene", Application.loadedLevelName);
	}
}
