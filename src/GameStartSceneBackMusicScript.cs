/*
 * Plays a looping background clip on a newly spawned audio object unless the shared mute flag is
 * set, and pauses or resumes all audio when that flag changes. Start finds GameGlobals and may
 * start the loop. shutVolume reacts to the flag and calls playBackGroundSound, so music that was
 * muted at start still begins once sound is turned on.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GameStartSceneBackMusicScript : MonoBehaviour
{

	public AudioClip backgroundSes;

	public AudioSource sourceBack;

	public GameGlobals gameGlobals;

	public virtual void  Start()
	{
		this.gameGlobals = (GameGlobals) UnityEngine.Object.FindObjectOfType(typeof(GameGlobals));

		// Staying null while muted is what lets playBackGroundSound see that the loop was never
		// started.
		this.sourceBack = null;
		
		if (!this.gameGlobals.gGameMuted)
			this.sourceBack = PlayAudioClip(this.backgroundSes, base.transform.position, 1.0F);
	}

	public void  playBackGroundSound()
	{
		if (this.sourceBack == null)
		{
		    sourceBack = PlayAudioClip(this.backgroundSes, base.transform.position, 1.0F);
		}
	}

	/// <summary>
	/// The loop repeats indefinitely, and the returned source is the only handle this script keeps
	/// to it.
	/// </summary>
	public AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
	{
	    // Create a new game object.
	    GameObject obj = new GameObject("One shot audio");
	
	    // Set the new object's position to the position we passed through.
	    obj.transform.position = position;
	
	    // Create an audio source component on the new game object.
	    AudioSource source = (AudioSource)obj.AddComponent(typeof(AudioSource));
	
	    // Set the audio source's clip to the audio clip we passed through.
	    source.clip = clip;
	
	    // Set the audio source's volume to the value we passed through.
	    source.volume = volume;
	
	    // and loop
	    source.loop = true;

	    // Play
	    source.Play();

	    return source;
	}

	public void  shutVolume()
	{
		if (this.gameGlobals.gGameMuted)
			UnityEngine.AudioListener.pause = true;
		else
		{
			// Makes sure the loop exists before unpausing, because the listener pause affects
			// every sound, not only this clip.
			playBackGroundSound();
			UnityEngine.AudioListener.pause = false;
		}
	}
}
