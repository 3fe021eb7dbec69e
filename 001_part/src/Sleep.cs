/*
 * Sleeps the rigidbody at start, turns gravity on once it wakes, and logs the names of trigger
 * colliders it enters.
 */
using UnityEngine;

public class Sleep : MonoBehaviour
{
	
	
	
	void Start()
	{
		rigidbody.Sleep();
		
	}
	
	
	
	void Update()
	{
		if(rigidbody.IsSleeping() == false)
		{
			rigidbody.useGravity = true;
		}
	}
	
	
	
	void OnTriggerEnter (Collider other)
	{
		Debug.Log(other.name);
	}
}
