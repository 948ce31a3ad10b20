/*
 * Places a rotated radar image at the screen edge to point toward an unpassed ring of the current
 * level when none is in view. Each frame, controlIsRadarToDraw picks the target ring and decides
 * whether the image is needed. updateRadar turns the ring's position in the plane's local space
 * into an edge position and an angle, and OnGUI draws the image rotated about its centre. Awake
 * also turns on scene fog.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class GameRadarScript : MonoBehaviour
{
	public Texture2D radarImage;
	public Rect possRadarImage;
	public PlaneSim plane;
	public GameObject center;
	public GameObject[] currentTargets;
	public int currentPosX = 0;
	public int currentPosY = 0;
	public float radarImageAngle;
	public GameController gameController;
	public void Awake()
	{
		RenderSettings.fogColor = new Color(0.11f, 0.23f, 0.39f, 0.1f);
		RenderSettings.fog = true;
		RenderSettings.fogDensity = 0.00002f;
	}
	
	public void Start()
	{
		reset();
	}
	
	public void Update()
	{
		if (controlIsRadarToDraw())
		{
			updateRadar();
		}
		else
		{
			// Hidden by moving it off screen rather than skipping the draw.
			possRadarImage.x = -1300;
			possRadarImage.y = -1300;
		}
	}
	
	public void reset()
	{
		possRadarImage = new Rect(320, 320, radarImage.width, radarImage.height);
	}
	
	public void OnGUI()
	{
		DrawRadarImage();
	}
	
	public void DrawRadarImage()
	{
		GUIUtility.RotateAroundPivot(radarImageAngle, new Vector2(possRadarImage.x + radarImage.width / 2, possRadarImage.y + radarImage.height / 2));
		GUI.Label(possRadarImage, radarImage);
	}
	
	public bool controlIsRadarToDraw()
	{
		bool isRadarToDraw = false;
		if (!gameController.glevelPassed && !gameController.gPlaneCrashed)
		{
			for (int i = 0; i < gameController.ringlist.Length; i++)
			{
				// Each unpassed ring of the current level becomes center in turn, so the last one
				// in ringlist is the target unless one of them is in view.
				if (gameController.level == gameController.ringlist[RuntimeServices.NormalizeArrayIndex(gameController.ringlist, i)].level)
				{
					if (!gameController.ringlist[RuntimeServices.NormalizeArrayIndex(gameController.ringlist, i)].isPassed)
					{
						isRadarToDraw = true;
						center = gameController.ringlist[RuntimeServices.NormalizeArrayIndex(gameController.ringlist, i)].gameObject;
					}
					Vector3 ringPos = gameController.ringlist[RuntimeServices.NormalizeArrayIndex(gameController.ringlist, i)].transform.position;
					Vector3 relativePos = plane.transform.InverseTransformPoint(ringPos);
					float angleY = Mathf.Atan2(relativePos.x, relativePos.z) * Mathf.Rad2Deg;
					float angleX = Mathf.Atan2(relativePos.y, relativePos.z) * Mathf.Rad2Deg;
					// An unpassed ring ahead of the plane and within 30 degrees both sideways and
					// vertically counts as visible, which hides the radar altogether.
					if (!gameController.ringlist[RuntimeServices.NormalizeArrayIndex(gameController.ringlist, i)].isPassed && relativePos.z > 0 && Mathf.Abs(angleY) < 30 && Mathf.Abs(angleX) < 30)
					{
						isRadarToDraw = false;
						break;
					}
				}
			}
		}
		else
		{
			isRadarToDraw = false;
		}
		return isRadarToDraw;
	}
	
	public void updateRadar()
	{
		// center is set only by controlIsRadarToDraw, so this relies on that call having returned
		// true first.
		Vector3 targetPos = center.transform.position;
		Vector3 relativePoint = plane.transform.InverseTransformPoint(targetPos);
		float angleY = Mathf.Atan2(relativePoint.x, relativePoint.z) * Mathf.Rad2Deg;
		float angleX = Mathf.Atan2(relativePoint.y, relativePoint.z) * Mathf.Rad2Deg;
		// For a ring ahead, the image shows only outside the 30 degree cone; for a ring behind, it
		// always shows, using the same edge placement.
		if (relativePoint.z > 0)
		{
			if (Mathf.Abs(angleY) > 30 || Mathf.Abs(angleX) > 30)
			{
				// The larger angle picks the edge. For angleY 40 and angleX 60, the image goes to
				// the top row (y 100), x becomes 320 plus 120, which is 440, and the angle is 45
				// times 120/220, about 24.5 degrees.
				if (Mathf.Abs(angleX) > Mathf.Abs(angleY))
				{
					currentPosX = (int)(320 + Mathf.Clamp(3 * angleY, -220, 220));
					if (angleX > 0)
					{
						currentPosY = 240 - 140;
						radarImageAngle = 45 * (Mathf.Clamp(3 * angleY, -220, 220) / 220);
					}
					else
					{
						currentPosY = 240 + 140;
						radarImageAngle = 45 * -1 * (Mathf.Clamp(3 * angleY, -220, 220) / 220) - 180;
					}
				}
				else
				{
					// A mostly sideways offset pins the image to the right or left column (x 540
					// or 100) and slides y by three times the vertical angle, clamped to ±140
					// around 240, with the rotation turned 90 degrees toward that side.
					currentPosY = (int)(240 - Mathf.Clamp(3 * angleX, -140, 140));
					if (angleY > 0)
					{
						currentPosX = 320 + 220;
						radarImageAngle = 45 * (Mathf.Clamp(3 * angleX, -140, 140) / 140) * -1 + 90;
					}
					else
					{
						currentPosX = 320 - 220;
						radarImageAngle = 45 * (Mathf.Clamp(3 * angleX, -140, 140) / 140) - 90;
					}
				}
			}
			else
			{
				currentPosX = -1320;
				currentPosY = -1320;
			}
		}
		else
		{
			if (Mathf.Abs(angleX) > Mathf.Abs(angleY))
			{
				currentPosX = (int)(320 + Mathf.Clamp(3 * angleY, -220, 220));
				if (angleX > 0)
				{
					currentPosY = 240 - 140;
					radarImageAngle = 45 * (Mathf.Clamp(3 * angleY, -220, 220) / 220);
				}
				else
				{
					currentPosY = 240 + 140;
					radarImageAngle = 45 * -1 * (Mathf.Clamp(3 * angleY, -220, 220) / 220) - 180;
				}
			}
			else
			{
				currentPosY = (int)(240 - Mathf.Clamp(3 * angleX, -140, 140));
				if (angleY > 0)
				{
					currentPosX = 320 + 220;
					radarImageAngle = 45 * (Mathf.Clamp(3 * angleX, -140, 140) / 140) * -1 + 90;
				}
				else
				{
					currentPosX = 320 - 220;
					radarImageAngle = 45 * (Mathf.Clamp(3 * angleX, -140, 140) / 140) - 90;
				}
			}
		}
		possRadarImage.x = currentPosX;
		possRadarImage.y = currentPosY;
	}
	
	public void Main()
	{
	}
}
