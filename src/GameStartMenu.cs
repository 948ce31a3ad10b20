/*
 * Start menu: draws the backdrop, the player's username, and buttons to start the game scene or
 * open web pages. When GameGlobals has no member id yet, Start requests user data and Update polls
 * that request until it is done. It then fills the member id and username from the reply.
 */
using System;
using UnityEngine;

[Serializable]
public class GameStartMenu : MonoBehaviour
{
	public GUISkin guiSkin;
	public Texture2D backdrop;
	public GameGlobals gameGlobals;
	public WWW www1;
	public Font counterFont;
	public GUIStyle style;
	public GUIStyleState styleState;
	public string labelUsername = string.Empty;
	private string userNameUrl = "http://www.arcadesite.example/games/realpilottrainer/media/petank_userData.jsp";
	public void Start()
	{
		style = new GUIStyle();
		style.fixedWidth = 400;
		style.fixedHeight = 200;
		style.font = counterFont;
		styleState = new GUIStyleState();
		styleState.textColor = new Color(255, 255, 255);
		style.normal = styleState;
		gameGlobals = ((GameGlobals)(UnityEngine.Object.FindObjectOfType(typeof(GameGlobals))));
		if (gameGlobals.gMemberId == null || gameGlobals.gMemberId == string.Empty)
		{
			// Created only when the id is empty, and Update polls it under that same condition.
			www1 = new WWW(userNameUrl);
		}
		else
		{
			labelUsername = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, gameGlobals.gUsername);
		}
	}
	
	public void OnGUI()
	{
		if (guiSkin)
		{
			GUI.skin = guiSkin;
		}
		else
		{
			Debug.Log("StartMenuGUI: GUI Skin object missing!");
		}
		GUIStyle style = new GUIStyle();
		style.normal.background = backdrop;
		GUI.Label(new Rect(0, 0, 640, 480), string.Empty, style);
		// Uses the field style set up in Start, not the local backdrop style of the same name
		// declared above.
		GUI.Label(new Rect(Screen.width / 2 - 150, Screen.height - 290, 230, 50), labelUsername, this.style);
		if (GUI.Button(new Rect(Screen.width / 2 - 300, Screen.height - 240, 260, 60), "PLAY"))
		{
			Application.LoadLevel("realstuntpilot009");
		}
		if (GUI.Button(new Rect(Screen.width / 2 - 300, Screen.height - 160, 260, 60), "PLAY MORE GAMES"))
		{
			Application.OpenURL("http://www.arcadesite.example/3dinternetgames.jsp");
		}
		if (GUI.Button(new Rect(Screen.width / 2 - 300, Screen.height - 80, 260, 60), "ARCADESITE.EXAMPLE"))
		{
			Application.OpenURL("http://www.arcadesite.example");
		}
	}
	
	public void Update()
	{
		if (gameGlobals.gMemberId == null || gameGlobals.gMemberId == string.Empty)
		{
			if (www1.isDone)
			{
				// The reply is split on '|': field 1 becomes the member id and field 2 the
				// username, so a reply a|b|c gives id b and name c.
				string[] parts = www1.data.Split('|');
				// With fewer than three fields nothing is stored, and since the id stays empty,
				// the same finished reply is parsed again next frame.
				if (parts.Length < 3)
				{
					return;
				}
				gameGlobals.gMemberId = parts[1];
				gameGlobals.gUsername = parts[2];
				labelUsername = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, gameGlobals.gUsername);
			}
		}
	}
	
	public void Main()
	{
	}
}
