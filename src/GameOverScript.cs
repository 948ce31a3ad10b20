/*
 * Game-over screen. On Start it posts the member id and final score to the score-saving URL. OnGUI
 * then draws the backdrop, the score and time from GameGlobals, and buttons to play again or open
 * web pages.
 */
using System;
using UnityEngine;

[Serializable]
public class GameOverScript : MonoBehaviour
{
	public GUISkin guiSkin;
	public Texture2D backdrop;
	public GameGlobals gameGlobals;
	private bool isLoading = false;
	public void Start()
	{
		gameGlobals = ((GameGlobals)(UnityEngine.Object.FindObjectOfType(typeof(GameGlobals))));
		// Sends only ms and md, without the mt time field that GameController.saveScore also
		// sends.
		string m_d = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, gameGlobals.gMemberId);
		string m_s = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, gameGlobals.gMyScore);
		WWWForm form = new WWWForm();
		form.AddField("ms", m_s);
		form.AddField("md", m_d);
		string URLScoreSave = "http://www.arcadesite.example/games/realpilottrainer/realpilottrainer_score_saver.jsp";
		new WWW(URLScoreSave, form);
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
		// Backdrop fills 640 by 480; the score labels use fixed coordinates on it, while the
		// buttons are placed relative to Screen size.
		GUI.Label(new Rect(0, 0, 640, 480), string.Empty, style);
		GUI.Label(new Rect(131, 186, 100, 100), Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, gameGlobals.gMyScore));
		GUI.Label(new Rect(245, 186, 100, 100), Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, gameGlobals.gMyTime));
		// Buttons sit 280 pixels left of centre, at 240, 170 and 100 pixels above the bottom edge.
		if (GUI.Button(new Rect(Screen.width / 2 - 280, Screen.height - 240, 240, 50), "PLAY AGAIN"))
		{
			Application.LoadLevel("startScene");
		}
		if (GUI.Button(new Rect(Screen.width / 2 - 280, Screen.height - 170, 240, 50), "SCORES"))
		{
			Application.OpenURL("http://www.arcadesite.example/games/realpilottrainer/realpilottrainer_game_detail_t.jsp");
		}
		if (GUI.Button(new Rect(Screen.width / 2 - 280, Screen.height - 100, 240, 50), "ARCADESITE.EXAMPLE"))
		{
			Application.OpenURL("http://www.arcadesite.example");
		}
	}
	
	public void Main()
	{
	}
}
