/*
 * Freezes a rigidbody on hitting anything not tagged tagToIgnore by storing velocity and disabling
 * the collider; each physics step then zeroes velocity and pins position, and unfreezing restores
 * both.
 */
using UnityEngine;

public class StopAllMovement : MonoBehaviour {
	
	private bool freezeMe = false;
	private Vector3 oldPos = Vector3.zero;
	private Vector3 oldVel = Vector3.zero;
	public string tagToIgnore = string.Empty;
	
	void OnCollisionEnter(Collision c)
	{ 
		
		if (c.collider.tag != tagToIgnore)
		{//not ignored tag so make freezeme true
			// Freezing runs before oldPos is taken; FixedUpdate then holds the body at this impact
			// position.
			SetFreeze(true);
			oldPos = transform.position; 
			Debug.Log("!!!");
		}
	}
	
	// destroy object
	void DestroyNow()
	{
		DestroyObject(gameObject);
	}
	
	void FixedUpdate()
	{ 
		if (GetFreeze())
		{ 
			//stop all movement
			rigidbody.velocity = Vector3.zero;
			transform.position = oldPos;
		}
		
		// testing
		if (Input.GetKeyDown(KeyCode.D))
		{
			SetFreeze (!GetFreeze());
		}
	} 
	
	public void SetFreeze(bool bIsFreezed) { 
		
		// if freeze removed restore velocity
		if (GetFreeze() && !bIsFreezed)
		{//restore velocity
			rigidbody.velocity = oldVel;
			gameObject.collider.enabled = true;
		}
		
		// if going to be frozen store velocity
		
		if (!GetFreeze() && bIsFreezed)
		{//store velocity
			oldVel = rigidbody.velocity;
			gameObject.collider.enabled = false;
		}
		
		freezeMe = bIsFreezed;
	} 
	
	public bool GetFreeze() { return freezeMe;}//retrieve freeze boolean
	
}
