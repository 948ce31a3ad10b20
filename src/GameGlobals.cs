/*
 * Holds state shared across scenes: member id, username, last score and time, and the pause and
 * mute flags. Awake keeps the object through scene loads, so later scenes find the same values.
 */
using System;
using UnityEngine;

[Serializable]
public class GameGlobals : MonoBehaviour
{
	public string gMemberId = string.Empty;
	public string gUsername = string.Empty;
	public int gMyScore = 0;
	public int gMyTime = 0;
	public bool gGamePaused = false;
	public bool gGameMuted = false;
	public void Awake()
	{
		DontDestroyOnLoad(this);
	}
	
	public void Start()
	{
		gGamePaused = false;
		gMyScore = 0;
		gMyTime = 0;
	}
	
	public void shuttVolume()
	{
		if (gGameMuted)
		{
			AudioListener.pause = true;
		}
		else
		{
			AudioListener.pause = false;
		}
	}
	
	public void Main()
	{
	}
}
