using System;
using UnityEngine;

[Serializable]
public class PlaneSim : NewBehaviourScript
{
	public Vector3 startPosition;
	public Quaternion startRotation;
	public GameController gameController;
	public void Start()
	{
		gameController = ((GameController)(UnityEngine.Object.FindObjectOfType(typeof(GameController))));
		startPosition = transform.position;
		startRotation = transform.rotation;
	}
	
	public void reset()
	{
		transform.position = startPosition;
		transform.rotation = startRotation;
		rigidbody.velocity = Vector3.zero;
	}
	
	public void OnCollisionEnter(Collision collision)
	{
		gameController.planeCrashed();
	}
}
