/*
 * Controls one checkpoint ring that can be active, inactive or passed by switching its child
 * renderers and its collider. Start finds GameGlobals, the single PlaneSim and the named children,
 * so SetActive and SetInactive depend on Start having run. While the ring is active, Update checks
 * whether the plane is near both markers and almost equally far from each. If so, it marks the
 * ring passed and plays a sound on the first pass.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Ring : MonoBehaviour
{
    public int level;
    public AudioClip acildiSes;

    /// <summary>
    /// These are found by child name in Start; a missing child makes Find return null and the
    /// following GetComponent call throws.
    /// </summary>
    MeshRenderer ring;
    MeshRenderer ringstar;
    MeshRenderer takoz1, takoz2;
    MeshCollider ringCollider;
    
    Transform takoz1Transform;
    Transform takoz2Transform;

    public bool isPassed = false;
    PlaneSim plane;
    public bool isActive = false;
    
    public GameGlobals gameGlobals;

    public virtual void Start()
    {
    	this.gameGlobals = (GameGlobals) UnityEngine.Object.FindObjectOfType(typeof(GameGlobals));
    
        plane = (PlaneSim) UnityEngine.Object.FindObjectOfType(typeof(PlaneSim));

        // mesh renderers
        this.ring = (MeshRenderer) this.transform.Find("ring").GetComponent(typeof(MeshRenderer));
        this.ringstar = (MeshRenderer) this.transform.Find("ringstar").GetComponent(typeof(MeshRenderer));
        this.takoz1 = (MeshRenderer) this.transform.Find("takoz1").GetComponent(typeof(MeshRenderer));
        this.takoz2 = (MeshRenderer) this.transform.Find("takoz2").GetComponent(typeof(MeshRenderer));

        // colliders
        this.ringCollider = (MeshCollider) this.transform.Find("ring").GetComponent(typeof(MeshCollider));

        // transforms
        this.takoz1Transform = this.transform.Find("takoz1");
        this.takoz2Transform = this.transform.Find("takoz2");
    }

    public virtual void SetActive()
    {
        this.isPassed = false;
        this.isActive = true;

        this.ring.enabled = true;
        this.ringstar.enabled = false;
        this.takoz1.enabled = false;
        this.takoz2.enabled = false;
        // A solid collider while the ring is active; SetInactive turns it into a trigger so the
        // plane flies through.
        this.ringCollider.isTrigger = false;
    }

    public virtual void SetInactive()
    {
        this.isPassed = false;
        this.isActive = false;

        this.ring.enabled = false;
        this.ringstar.enabled = false;
        this.takoz1.enabled = false;
        this.takoz2.enabled = false;
        this.ringCollider.isTrigger = true;     
    }

    public virtual void SetPassed()
    {
	    // Only the sound depends on the mute flag and the first pass; isPassed and ringstar are
	    // updated on every call.
	    if (!this.gameGlobals.gGameMuted)
        if (!this.isPassed)
            AudioSource.PlayClipAtPoint(acildiSes, plane.transform.position);
        this.isPassed = true;
        this.ringstar.enabled = true;
    }


    public virtual void Update()
    {
        if (this.isActive)
        {
            float takoz1PlaneDist = (plane.transform.position - this.takoz1Transform.position).magnitude;
            float takoz2PlaneDist = (plane.transform.position - this.takoz2Transform.position).magnitude;

            // Nearly equal distances mean the plane lies near the midplane between the two
            // markers. For example, distances 60 and 63 count as a pass, while 60 and 66 do not.
            // This runs every frame inside the zone, and isPassed keeps the sound to one play.
            if (takoz1PlaneDist < 70 && takoz2PlaneDist < 70 && Mathf.Abs(takoz1PlaneDist - takoz2PlaneDist) < 5)
                this.SetPassed();
        }
    }
}
