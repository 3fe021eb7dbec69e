/*
 * Pushes a paper ball entering the trigger with the configured force and mode, first enabling its
 * gravity and marking it not placeable.
 */
using UnityEngine;

public class TriggerForce : MonoBehaviour 
{
	
	public Vector3 force;
	public ForceMode forceMode;
	
	public bool bMakeObjectStopBeforAddingForce;
	
	void OnTriggerEnter(Collider other) 
	{
		if(gameObject.name == "triggerForceWippe")
			print("entered trigger: " + other.gameObject.name);
		if (other.gameObject.tag == "paperball") 
		{
			// Zeroing velocity first makes the result independent of the ball's incoming speed.
			if(bMakeObjectStopBeforAddingForce)
				other.rigidbody.velocity = Vector3.zero;
			other.gameObject.GetComponent<PaperBall>().IsPlaceable = false;
			other.rigidbody.useGravity = true;
			other.rigidbody.AddForce(force, forceMode);
		}
	}
}
