/*
 * Creates foam where rigidbodies overlap a trigger volume and draws it as one rebuilt mesh.
 * OnTriggerStay finds the nearest Rigidbody on the other collider or its parents. It passes that
 * collider's position, bounds and speed to AddFoamParticles, which writes into a fixed ring
 * buffer. Update fades and grows each live particle, then rebuilds the mesh with one flat quad per
 * particle. Start must allocate the buffer first.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FoamParticle : System.Object
{
	public Vector3 pos;
	
	public Vector3 velo;
	
	/// <summary>
	/// Half-diagonal of the quad in the XZ plane; its perpendicular gives the other two corners.
	/// </summary>
	public Vector3 ext;
	
	public float intensity = 0.0f;
	
	public float startIntensity = 0.0f;
}

[Serializable]
public class WaterSpume : MonoBehaviour
{
	public int maxParticles = 1024;
	
	public float maxLife = 16.0f;
	
	/// <summary>
	/// Next slot to overwrite; once the buffer is full, the oldest particles are replaced.
	/// </summary>
	private int index = 0;
	
	public FoamParticle[] foam;
	
	public virtual void  Start()
	{
		this.collider.isTrigger = true;
		foam = new FoamParticle[maxParticles];
		for(var i = 0;i < maxParticles;i ++)
		{
			foam[i] = new FoamParticle();
		}
		if(((MeshFilter) this.GetComponent(typeof(MeshFilter))).mesh == null)
		{
			((MeshFilter) this.GetComponent(typeof(MeshFilter))).mesh = new Mesh();
		}
	}
	
	public virtual void  AddFoamParticles(Vector3 pos, Vector3 ext, float intensity)
	{
		// Positions are kept relative to this object with zero height, so foam lies flat.
		pos -= transform.position;
		pos.y = 0;
		ext.y = 0;
		intensity = Mathf.Clamp01(intensity);
		// For example, ext (4,0,0) gives elen 2; at intensity 0.5 and 0.02 s per frame, cnt =
		// 0.5*2*0.02*50 = 1 particle.
		float elen = Mathf.Sqrt(ext.magnitude);
		if(elen < 1.0)
		{
			intensity *= elen;
		}
		float cnt = intensity * elen * Time.deltaTime * 50.0f;
		var flr = (int) Mathf.Floor(cnt);
		// The fractional part becomes a chance of one extra particle, so low rates still produce
		// foam over time.
		flr += ((cnt - flr) > UnityEngine.Random.value) ? 1 : 0;
		while(flr > 0)
		{
			flr --;
			var np = UnityEngine.Random.insideUnitSphere;
			np.y = 0;
			foam[index].pos = pos + Vector3.Scale(np, ext);
			foam[index].velo = np * intensity;
			foam[index].intensity = UnityEngine.Random.value * intensity;
			foam[index].startIntensity = foam[index].intensity;
			foam[index].ext = UnityEngine.Random.onUnitSphere * (1.0f + 1.5f * UnityEngine.Random.value) * elen;
			foam[index].ext.y = 0;
			index = ++index % maxParticles;
		}
	}
	
	public virtual void Update()
	{
		var vcnt = 0;
		for(var i = 0;i < maxParticles;i ++)
		{
			// Fades linearly, so a particle starting at intensity 1 lives maxLife seconds.
			foam[i].intensity -= Time.deltaTime / maxLife;
			if(foam[i].intensity > 0)
			{
				foam[i].pos += foam[i].velo * Time.deltaTime;
				var alen = foam[i].ext.magnitude;
				// Growth is inversely proportional to current size, so small particles spread
				// faster than large ones.
				foam[i].ext *= 1.0f + Time.deltaTime * 0.5f / alen;
				vcnt ++;
			}
		}
		// The first pass counts live particles so these arrays can be sized exactly.
		var verts = new Vector3[vcnt * 4];
		var colors = new Color[vcnt * 4];
		var uvs = new Vector2[vcnt * 4];
		var triangles = new int[vcnt * 6];
		vcnt = 0;
		for(var i = 0;i < maxParticles;i ++)
		{
			if(foam[i].intensity > 0)
			{
				var ext = foam[i].ext;
				var cross = new Vector3(ext.z, 0, ext.x * -1);
				(verts[vcnt * 4 + 0]) = foam[i].pos + ext;
				(verts[vcnt * 4 + 1]) = foam[i].pos + cross;
				(verts[vcnt * 4 + 2]) = foam[i].pos - ext;
				(verts[vcnt * 4 + 3]) = foam[i].pos - cross;
				var col = foam[i].intensity;
				// During the first 0.03 of intensity loss, brightness ramps up from zero, so new
				// particles fade in.
				if((foam[i].startIntensity - col) < 0.03f)
				{
					col *= ((foam[i].startIntensity - col) / 0.03f);
				}
				(colors[vcnt * 4 + 0]) = 0.5f * new Color(col, col, col, 1);
				(colors[vcnt * 4 + 1]) = 0.5f * new Color(col, col, col, 1);
				(colors[vcnt * 4 + 2]) = 0.5f * new Color(col, col, col, 1);
				(colors[vcnt * 4 + 3]) = 0.5f * new Color(col, col, col, 1);
				(uvs[vcnt * 4 + 0]) = new Vector2(0, 0);
				(uvs[vcnt * 4 + 1]) = new Vector2(1, 0);
				(uvs[vcnt * 4 + 2]) = new Vector2(1, 1);
				(uvs[vcnt * 4 + 3]) = new Vector2(0, 1);
				(triangles[vcnt * 6 + 0]) = vcnt * 4 + 0;
				(triangles[vcnt * 6 + 1]) = vcnt * 4 + 1;
				(triangles[vcnt * 6 + 2]) = vcnt * 4 + 2;
				(triangles[vcnt * 6 + 3]) = vcnt * 4 + 2;
				(triangles[vcnt * 6 + 4]) = vcnt * 4 + 0;
				(triangles[vcnt * 6 + 5]) = vcnt * 4 + 3;
				// The quad is built from two triangles, 0-1-2 and 2-0-3.
				vcnt ++;
			}
		}
		var msh = ((MeshFilter) this.GetComponent(typeof(MeshFilter))).mesh;
		// Clearing first avoids assigning fewer vertices while the old triangles still point past
		// them.
		msh.Clear();
		msh.vertices = verts;
		msh.triangles = triangles;
		msh.colors = colors;
		msh.uv = uvs;
	}
	
	/// <summary>
	/// Walks up the parent chain and returns null when no ancestor has a Rigidbody; cmp must be a
	/// Component.
	/// </summary>
	public virtual Rigidbody GetComponentRigidBody(System.Object cmp)
	{
		Component component = (Component) cmp;
		if( component.rigidbody != null )
		{
			return component.rigidbody;
		}
		else if( component.transform.parent != null )
		{
			return GetComponentRigidBody(component.transform.parent);
		}
		else
		{
			return null;
		}
	}

	public virtual void  OnTriggerStay(System.Object other)
	{
		Rigidbody otherRigidbody = GetComponentRigidBody(other);
		
		if(otherRigidbody != null)
		{
			Collider otherCollider = (Collider) other;
			// A speed of 20 gives intensity 1 after scaling by 0.05; AddFoamParticles clamps any
			// higher value.
			this.AddFoamParticles(otherCollider.transform.position, otherCollider.bounds.extents, otherRigidbody.velocity.magnitude * 0.05f);
		}
	}

	public virtual void  Main()
	{
		new RequireComponent(typeof(BoxCollider));
		new RequireComponent(typeof(MeshFilter));
		new RequireComponent(typeof(MeshRenderer));
	}
}
