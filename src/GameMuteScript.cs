/*
 * Mute toggle button: a click while the game is not paused flips the shared mute flag, swaps the
 * button texture to match, and sends the configured message to messagee with this object. Start
 * picks the texture from the current flag.
 */
using System;
using UnityEngine;

[Serializable]
public class GameMuteScript : MonoBehaviour
{
	public Texture normalTexture;
	public Texture pressedTexture;
	public GameObject messagee;
	public string message = "ButtonPressed";
	private GUITexture myGUITexture;
	public GameGlobals gameGlobals;
	public void Start()
	{
		gameGlobals = ((GameGlobals)(UnityEngine.Object.FindObjectOfType(typeof(GameGlobals))));
		if (gameGlobals.gGameMuted)
		{
			myGUITexture.texture = pressedTexture;
		}
		else
		{
			myGUITexture.texture = normalTexture;
		}
	}
	
	public void OnMouseUp()
	{
		Debug.Log("dsdsdsds");
		if (!gameGlobals.gGamePaused)
		{
			gameGlobals.gGameMuted = !gameGlobals.gGameMuted;
			if (gameGlobals.gGameMuted)
			{
				myGUITexture.texture = pressedTexture;
			}
			else
			{
				myGUITexture.texture = normalTexture;
			}
			messagee.SendMessage(message, this.gameObject);
		}
	}
	
	public void Main()
	{
		myGUITexture = ((GUITexture)(GetComponent(typeof(GUITexture))));
	}
}
