/*
 * Runs the level loop of the flying game. Each frame it checks whether every ring of the current
 * level is passed, then after a delay saves the score and either advances to the next level or
 * loads the game-over scene. A crash reported through planeCrashed takes one of the lives held in
 * can. Eight seconds later it either restarts the level or ends the game. The HUD reads strLevel
 * and strCan for display, and resetToStartposition activates only the current level's rings.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class GameController : MonoBehaviour
{
	/// <summary>
	/// Every ring in the scene; each carries the level it belongs to and whether it has been
	/// passed.
	/// </summary>
	public Ring[] ringlist;
	public int level;
	/// <summary>
	/// Remaining lives, set to 6 in Start; planeCrashed lowers it, and at zero or below the game
	/// ends after the crash delay.
	/// </summary>
	public int can;
	public int maxlevel;
	public string strLevel = string.Empty;
	public string strCan = string.Empty;
	/// <summary>
	/// Set once all rings of the current level are passed. glevelPassedTime holds Time.time in
	/// whole seconds at that moment, and the transition delay is measured from it.
	/// </summary>
	public bool glevelPassed = false;
	public long glevelPassedTime;
	public PlaneSim plane;
	public GameHud gameHud;
	/// <summary>
	/// Set by planeCrashed; while true, the level-passed transition is held back and the restart
	/// countdown runs instead.
	/// </summary>
	public bool gPlaneCrashed = false;
	public long gPlaneCrashTime;
	public AudioClip levelPassSes;
	public AudioClip backgroundSes;
	public AudioSource sourceBack;
	public GameGlobals gameGlobals;
	public void Start()
	{
		plane = ((PlaneSim)(UnityEngine.Object.FindObjectOfType(typeof(PlaneSim))));
		gameHud = ((GameHud)(UnityEngine.Object.FindObjectOfType(typeof(GameHud))));
		gameGlobals = ((GameGlobals)(UnityEngine.Object.FindObjectOfType(typeof(GameGlobals))));
		level = 1;
		maxlevel = 18;
		strLevel = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, level);
		glevelPassed = false;
		gPlaneCrashed = false;
		resetToStartposition();
		// Left null when muted, so that playBackGroundSound can later tell the looping source
		// still has to be created.
		sourceBack = null;
		if (!gameGlobals.gGameMuted)
		{
			sourceBack = PlayAudioClip(backgroundSes, transform.position, 1f);
		}
		// Lets the HUD apply the mute setting, which resumes audio and starts the background loop
		// if it is not playing yet.
		gameHud.shutVolume();
		can = 6;
		strCan = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, can);
	}
	
	public void playBackGroundSound()
	{
		if (!sourceBack)
		{
			sourceBack = PlayAudioClip(backgroundSes, transform.position, 1f);
		}
	}
	
	/// <summary>
	/// Creates a new object with its own looping AudioSource at the given position and returns the
	/// source; each call adds another object.
	/// </summary>
	public AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
	{
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = ((AudioSource)go.AddComponent(typeof(AudioSource)));
		source.clip = clip;
		source.volume = volume;
		source.loop = true;
		source.Play();
		return source;
	}
	
	public void Update()
	{
		controlLevelPassed();
	}
	
	public void controlLevelPassed()
	{
		if (!glevelPassed)
		{
			// Starts true, so a level with no rings in ringlist counts as passed at once.
			bool isPassed = true;
			for (int i = 0; i < ringlist.Length; i++)
			{
				if (level == ringlist[RuntimeServices.NormalizeArrayIndex(ringlist, i)].level)
				{
					if (!ringlist[RuntimeServices.NormalizeArrayIndex(ringlist, i)].isPassed)
					{
						isPassed = false;
					}
				}
			}
			if (isPassed)
			{
				glevelPassed = true;
				// Truncated to whole seconds: a pass at 10.7 is stored as 10, so the six-second
				// wait ends after Time.time 16, only 5.3 seconds later.
				glevelPassedTime = (long)Time.time;
				if (!gameGlobals.gGameMuted)
				{
					AudioSource.PlayClipAtPoint(levelPassSes, transform.position);
				}
				// The passed or finished image appears only with lives left and no crash pending;
				// reaching maxlevel shows the finished image instead.
				if (level < maxlevel)
				{
					if (can > 0)
					{
						if (!gPlaneCrashed)
						{
							gameHud.drawLevelPassed();
						}
					}
				}
				else
				{
					if (can > 0)
					{
						if (!gPlaneCrashed)
						{
							gameHud.drawGameFinished();
						}
					}
				}
			}
		}
		if (glevelPassed)
		{
			if (!gPlaneCrashed)
			{
				int second = 0;
				// The final level waits three seconds longer: for a pass stored at 20, level 18
				// moves on after Time.time 29 and other levels after 26.
				if (level == maxlevel)
				{
					second = 3;
				}
				if (Time.time - glevelPassedTime - second > 6)
				{
					gameGlobals.gMyScore = level;
					gameGlobals.gMyTime = (int)Time.time;
					Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("save", Time.time));
					// gMyScore and gMyTime are written first because saveScore reads them from the
					// globals.
					saveScore();
					if (level == maxlevel)
					{
						Application.LoadLevel("gameOverScene");
					}
					else
					{
						glevelPassed = false;
						glevelPassedTime = (long)Time.time;
						level = (level + 1);
						strLevel = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, level);
						// level is raised before this call so that the next level's rings are the
						// ones activated.
						resetToStartposition();
						plane.reset();
						gameHud.resetAllImages();
					}
				}
			}
		}
		if (gPlaneCrashed)
		{
			// Eight seconds after a crash, a remaining life restarts the same level; with none
			// left, the score is stored and the game-over scene loaded.
			if (Time.time - gPlaneCrashTime > 8)
			{
				if (can > 0)
				{
					gPlaneCrashed = false;
					gPlaneCrashTime = (long)Time.time;
					// Also drops a pass made before or during the crash, so the level is flown
					// again rather than advanced.
					glevelPassed = false;
					glevelPassedTime = (long)Time.time;
					resetToStartposition();
					gameHud.resetAllImages();
					plane.reset();
				}
				else
				{
					gameGlobals.gMyScore = level;
					gameGlobals.gMyTime = (int)Time.time;
					Application.LoadLevel("gameOverScene");
				}
			}
		}
	}
	
	/// <summary>
	/// Activates each ring whose level equals the current level and deactivates all the others.
	/// </summary>
	public void resetToStartposition()
	{
		for (int i = 0; i < ringlist.Length; i++)
		{
			if (level == ringlist[RuntimeServices.NormalizeArrayIndex(ringlist, i)].level)
			{
				ringlist[RuntimeServices.NormalizeArrayIndex(ringlist, i)].SetActive();
			}
			else
			{
				ringlist[RuntimeServices.NormalizeArrayIndex(ringlist, i)].SetInactive();
			}
		}
	}
	
	public void planeCrashed()
	{
		// Guarded so that repeated crash reports during one crash take only one life.
		if (!gPlaneCrashed)
		{
			gPlaneCrashed = true;
			gPlaneCrashTime = (long)Time.time;
			can = (can - 1);
			strCan = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, can);
			gameHud.resetAllImages();
			if (can <= 0)
			{
				gameHud.drawGameOver();
			}
		}
	}
	
	/// <summary>
	/// Posts member id, score and time as form fields md, ms and mt to the score-saving URL; the
	/// request object is not kept, so its reply is not read.
	/// </summary>
	public void saveScore()
	{
		string m_d = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, gameGlobals.gMemberId);
		string m_s = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, gameGlobals.gMyScore);
		string m_t = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, gameGlobals.gMyTime);
		WWWForm form = new WWWForm();
		form.AddField("ms", m_s);
		form.AddField("md", m_d);
		form.AddField("mt", m_t);
		string URLScoreSave = "http://www.arcadesite.example/games/realpilottrainer/realpilottrainer_score_saver.jsp";
		new WWW(URLScoreSave, form);
	}
	
	public void Main()
	{
	}
}
