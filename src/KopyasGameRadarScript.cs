/*
 * Positions and rotates an arrow texture on the immediate-mode GUI so it points from the plane
 * toward the center object. Each Update moves the target into the plane's local space and takes
 * its horizontal and vertical angles. It then pins the arrow to one edge of a frame centred at
 * (320,240). OnGUI draws the arrow rotated about its own middle. When the target is ahead and
 * within 30 degrees on both axes, the arrow is moved off screen.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class KopyasGameRadarScript : MonoBehaviour
{
	public	Texture2D radarImage;
	
	public	Rect possRadarImage;
	
	public	PlaneSim plane;
	
	public	GameObject center;
	
	public	int currentPosX;
	
	public	int currentPosY;
	
	public	float radarImageAngle;
	
	public virtual void  Start()
	{
		this.reset();
	}
	
	public virtual void  Update()
	{
		Vector3 planePos = plane.transform.position;
		Vector3 targetPos = center.transform.position;
		float dist = Vector3.Distance(planePos, targetPos);
		
		// In local space x is right, y is up and z is forward from the plane, so both angles are
		// measured from the nose.
		Vector3 relativePos = plane.transform.InverseTransformPoint(targetPos);
		
		float horzAngle = Mathf.Atan2(relativePos.x, relativePos.z) * Mathf.Rad2Deg;
		float vertAngle = Mathf.Atan2(relativePos.y, relativePos.z) * Mathf.Rad2Deg;
		if (relativePos.z > 0) // ara ve gemi ayni yonde
		{
			if (Mathf.Abs(horzAngle) > 30 || Mathf.Abs(vertAngle) > 30)
			{
				if (Mathf.Abs(vertAngle) > Mathf.Abs(horzAngle))
				{
					// The vertical angle dominates, so the arrow sits on the top or bottom edge.
					// For example, horzAngle 50 gives 3*50 = 150, which is inside ±220, so x = 470
					// and the rotation is 45*150/220, about 30.7 degrees.
					this.currentPosX = (int) (320 + Mathf.Clamp(3*horzAngle, -220, 220));
					if (vertAngle > 0)
					{
						this.currentPosY = 240 - 140;
						this.radarImageAngle = 45*(Mathf.Clamp(3*horzAngle, -220, 220)/220f);
					}
					else
					{
						this.currentPosY = 240 + 140;
						this.radarImageAngle = 45*-1*(Mathf.Clamp(3*horzAngle, -220, 220)/220f)-180;
					}
				}
				else
				{
					// The horizontal angle dominates, so x is fixed at 100 or 540 and y follows
					// the vertical angle, clamped to ±140 around 240.
					this.currentPosY = (int) (240 - Mathf.Clamp(3*vertAngle, -140, 140));
					if (horzAngle > 0)
					{
						this.currentPosX = 320 + 220;
						this.radarImageAngle = 45*(Mathf.Clamp(3*vertAngle, -140, 140)/140f)*-1 + 90;
					}
					else
					{
						this.currentPosX = 320 - 220;
						this.radarImageAngle = 45*(Mathf.Clamp(3*vertAngle, -140, 140)/140f) - 90;
					}
				}
			}
			else
			{
				// Far negative coordinates hide the arrow while the GUI still draws it.
				currentPosX =-1320;
				currentPosY =-1320;
			}
			
			Debug.Log("onde " + this.radarImageAngle);
		}
		else // ara gemiyi gecmis, gemi ara noktasina gidiyor
		{
			// The target is behind the plane, so the arrow is always placed on an edge; on the top
			// or bottom edge its angle is offset to point backward.
			if (Mathf.Abs(vertAngle) > Mathf.Abs(horzAngle))
			{
				this.currentPosX = (int) (320 + Mathf.Clamp(3*horzAngle, -220, 220));
				this.radarImageAngle = 45*(Mathf.Clamp(3*horzAngle, -220, 220)/220f) - 180;
				
				if (vertAngle > 0)
					this.currentPosY = 240 - 140;
				else
					this.currentPosY = 240 + 140;
			}
			else
			{
				this.currentPosY = (int) (240 - Mathf.Clamp(3*vertAngle, -140, 140));
				
				if (horzAngle > 0)
				{
					this.currentPosX = 320 + 220;
					this.radarImageAngle = 45*(Mathf.Clamp(3*vertAngle, -140, 140)/140f)*-1 + 90;
				}
				else
				{
					this.currentPosX = 320 - 220;
					this.radarImageAngle = 45*(Mathf.Clamp(3*vertAngle, -140, 140)/140f) - 90;
				}
			}
			
			Debug.Log("arkada " + this.radarImageAngle);
		}
		
		// Only the position changes here; the width and height come from reset.
		this.possRadarImage.x = this.currentPosX;
		this.possRadarImage.y = this.currentPosY;
	}

	public virtual void  reset()
	{
		// The size is taken from the texture, so radarImage must be assigned before Start runs.
		this.possRadarImage = new Rect(320, 320, radarImage.width, radarImage.height);
	}
	
	public virtual void  OnGUI()
	{
		this.DrawRadarImage();
	}
	
	public virtual void  DrawRadarImage()
	{
		// RotateAroundPivot changes GUI.matrix for the rest of this OnGUI call, so the label drawn
		// next turns about its centre.
		GUIUtility.RotateAroundPivot(this.radarImageAngle, new Vector2(this.possRadarImage.x + radarImage.width/2, this.possRadarImage.y + radarImage.height/2));
		GUI.Label(this.possRadarImage, radarImage);
	}
}
