/*
 * Draws the in-game HUD: a console image with level, lives and elapsed time, three overlay images,
 * and a MENU button. An overlay is shown or hidden by moving its rectangle between a centred
 * position and an off-screen one, while OnGUI draws all three each frame. Start looks up
 * GameController and GameGlobals, which OnGUI and shutVolume need, then hides the overlays. Update
 * refreshes the clock string about once a second.
 */
using System;
using UnityEngine;

[Serializable]
public class GameHud : MonoBehaviour
{
	public GUISkin guiSkin;
	public string rankText = string.Empty;
	public string startCounterText = string.Empty;
	public string myJeepScore = string.Empty;
	public string gameTime = string.Empty;
	public float startTime;
	public float lastUpdateTime;
	public Font counterFont;
	public GUIStyle styleWhite;
	public GUIStyleState styleStateWhite;
	public GUIStyle styleBlack;
	public GUIStyleState styleStateBlack;
	public Texture2D gameConsoleImage;
	public Texture2D gameOverImage;
	public Texture2D levelPassedImage;
	public Texture2D gameFinishedImage;
	private GameController gameController;
	public Rect possGameOverImage;
	public Rect possLevelPassedImage;
	public Rect possGameFinishedImage;
	public GameGlobals gameGlobals;
	public void Update()
	{
		// Formats the clock at most about once a second, measured from lastUpdateTime.
		if (Time.time - lastUpdateTime > 1)
		{
			lastUpdateTime = Time.time;
			// Rounded seconds since Start: 125 gives minutes 2 and seconds 5, shown as 2:05 by the
			// padded branch.
			float t = Mathf.Round(Time.time - startTime);
			float minutes = Mathf.Floor(t / 60);
			float seconds = t % 60;
			if (seconds < 10)
			{
				gameTime = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, minutes), ":0"), seconds);
			}
			else
			{
				gameTime = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, minutes), ":"), seconds);
			}
		}
	}
	
	public void Start()
	{
		gameGlobals = ((GameGlobals)(UnityEngine.Object.FindObjectOfType(typeof(GameGlobals))));
		gameController = ((GameController)(UnityEngine.Object.FindObjectOfType(typeof(GameController))));
		startTime = Time.time;
		styleWhite = new GUIStyle();
		styleWhite.fixedWidth = 200;
		styleWhite.fixedHeight = 200;
		styleWhite.font = counterFont;
		styleStateWhite = new GUIStyleState();
		styleStateWhite.textColor = new Color(255, 255, 255);
		styleWhite.normal = styleStateWhite;
		styleBlack = new GUIStyle();
		styleBlack.fixedWidth = 200;
		styleBlack.fixedHeight = 200;
		styleBlack.font = counterFont;
		styleStateBlack = new GUIStyleState();
		styleStateBlack.textColor = new Color(0, 0, 0);
		styleBlack.normal = styleStateBlack;
		// Centred on the point (350, 220): a 200 by 100 image gets x 250 and y 170.
		possGameOverImage = new Rect(350 - gameOverImage.width / 2, 220 - gameOverImage.height / 2, gameOverImage.width, gameOverImage.height);
		possLevelPassedImage = new Rect(350 - levelPassedImage.width / 2, 220 - levelPassedImage.height / 2, levelPassedImage.width, levelPassedImage.height);
		possGameFinishedImage = new Rect(350 - gameFinishedImage.width / 2, 220 - gameFinishedImage.height / 2, gameFinishedImage.width, gameFinishedImage.height);
		// All three are then moved off screen, so none of the centred rectangles just computed
		// shows at start.
		resetAllImages();
	}
	
	public void OnGUI()
	{
		GUI.skin = guiSkin;
		DrawImageTopLeftAligned(gameConsoleImage);
		// Each value is drawn twice, black one pixel right and down, then white on top, which
		// gives a shadowed label.
		GUI.Label(new Rect(335, 24, 100, 100), gameController.strLevel, styleBlack);
		GUI.Label(new Rect(334, 23, 100, 100), gameController.strLevel, styleWhite);
		GUI.Label(new Rect(457, 24, 100, 100), gameController.strCan, styleBlack);
		GUI.Label(new Rect(456, 23, 100, 100), gameController.strCan, styleWhite);
		GUI.Label(new Rect(566, 24, 100, 100), gameTime, styleBlack);
		GUI.Label(new Rect(565, 23, 100, 100), gameTime, styleWhite);
		// Overlays parked at -1111 fall outside the screen, so only those moved to the centre are
		// visible.
		GUI.Label(possGameOverImage, gameOverImage);
		GUI.Label(possLevelPassedImage, levelPassedImage);
		GUI.Label(possGameFinishedImage, gameFinishedImage);
		if (GUI.Button(new Rect(20, 420, 160, 50), "MENU"))
		{
			Application.LoadLevel("startScene");
			// Restores normal time in case the game was left while paused at timeScale 0.
			Time.timeScale = 1;
		}
	}
	
	/// <summary>
	/// Reads the pause flag already toggled in GameGlobals: paused stops game time and audio,
	/// unpaused restores time and lets shutVolume reapply the mute setting.
	/// </summary>
	public void pauseGame()
	{
		if (gameGlobals.gGamePaused)
		{
			Time.timeScale = 0;
			AudioListener.pause = true;
		}
		else
		{
			Time.timeScale = 1;
			shutVolume();
		}
	}
	
	public void shutVolume()
	{
		// Looked up here as well, so the call works even when it comes from GameController.Start
		// before these fields are set.
		gameGlobals = ((GameGlobals)(UnityEngine.Object.FindObjectOfType(typeof(GameGlobals))));
		gameController = ((GameController)(UnityEngine.Object.FindObjectOfType(typeof(GameController))));
		if (gameGlobals.gGameMuted)
		{
			AudioListener.pause = true;
		}
		else
		{
			// Unmuting first starts the background loop if none exists, then resumes audio.
			gameController.playBackGroundSound();
			AudioListener.pause = false;
		}
	}
	
	public void DrawImageTopLeftAligned(Texture2D image)
	{
		// Drawn at its own size, shifted slightly past the top-left corner to -5, -3.
		GUI.Label(new Rect(-5, -3, image.width, image.height), image);
	}
	
	public void drawLevelPassed()
	{
		possLevelPassedImage = new Rect(350 - levelPassedImage.width / 2, 220 - levelPassedImage.height / 2, levelPassedImage.width, levelPassedImage.height);
	}
	
	public void drawGameOver()
	{
		possGameOverImage = new Rect(350 - gameOverImage.width / 2, 220 - gameOverImage.height / 2, gameOverImage.width, gameOverImage.height);
	}
	
	public void drawGameFinished()
	{
		possGameFinishedImage = new Rect(350 - gameFinishedImage.width / 2, 220 - gameFinishedImage.height / 2, gameFinishedImage.width, gameFinishedImage.height);
	}
	
	/// <summary>
	/// Keeps each overlay's size but moves it to -1111, -1111; the draw methods move one back to
	/// the centre.
	/// </summary>
	public void resetAllImages()
	{
		possGameOverImage = new Rect(-1111, -1111, gameOverImage.width, gameOverImage.height);
		possLevelPassedImage = new Rect(-1111, -1111, levelPassedImage.width, levelPassedImage.height);
		possGameFinishedImage = new Rect(-1111, -1111, gameFinishedImage.width, gameFinishedImage.height);
	}
	
	public void Main()
	{
	}
}
