/*
 * Tags itself LaneNode on Awake so lane lookups find it, and draws an icon plus a flat wire box.
 */
using UnityEngine;



public class LaneNode : MonoBehaviour {

	
		void Awake () 
		{
		      tag = "LaneNode";
		}

	
	
		void Update () 
		{
	
		}	
	
	
	
		void OnDrawGizmos()
		{
			Gizmos.DrawIcon (transform.position, "LaneTransform.png");
		
        	Gizmos.DrawWireCube(transform.position, new Vector3(25,0,1));
    	}	
}
