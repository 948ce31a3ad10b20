// Stand-in of the engine's standard-asset camera script: keeps its object behind and above the target.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10;
	public float height = 5;

	public void LateUpdate()
	{
		if (!target)
			return;
		transform.position = target.position - target.forward * distance + Vector3.up * height;
	}
}
