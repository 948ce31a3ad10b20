/*
 * Pause toggle button: each press flips the shared pause flag in GameGlobals, shows the pressed or
 * normal texture, and sends the configured message to messagee.
 */
using System;
using UnityEngine;

[Serializable]
public class GamePauseScript : MonoBehaviour
{
	public Texture normalTexture;
	public Texture pressedTexture;
	public GameObject messagee;
	public string message = "ButtonPressed";
	private bool state = false;
	private GUITexture myGUITexture;
	public GameGlobals gameGlobals;
	public void Start()
	{
		gameGlobals = ((GameGlobals)(UnityEngine.Object.FindObjectOfType(typeof(GameGlobals))));
	}
	
	public void OnMouseDown()
	{
		gameGlobals.gGamePaused = !gameGlobals.gGamePaused;
		if (gameGlobals.gGamePaused)
		{
			myGUITexture.texture = pressedTexture;
		}
		else
		{
			myGUITexture.texture = normalTexture;
		}
		// The flag is changed before the message is sent, so a receiver reads the new state.
		messagee.SendMessage(message, this.gameObject);
	}
	
	public void Main()
	{
		myGUITexture = ((GUITexture)(GetComponent(typeof(GUITexture))));
	}
}
