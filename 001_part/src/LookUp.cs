/*
 * Resets the object's up axis to world up each frame, keeping it upright.
 */
using UnityEngine;

public class LookUp : MonoBehaviour 
{

	
	
		void Start () 
		{
		}
		


		void Update ()
		{
				transform.up = Vector3.up;
		}
	
		
	
}
