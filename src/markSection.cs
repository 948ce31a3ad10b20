/*
 * Holds a position, normal, left and right points, an intensity, and an index that starts at -1.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class markSection : System.Object
{
	public Vector3 pos;
	
	public Vector3 normal;
	
	public Vector3 posl;
	
	public Vector3 posr;
	
	public float intensity = 0.0f;
	
	public int lastIndex = -1;
}
