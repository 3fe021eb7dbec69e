/*
 * On Start it enlarges and lowers the object the farther it lies beyond 10 units from the main
 * camera, up to 2.5 times its scale.
 */
using UnityEngine;

public class SameScaleOverDistance : MonoBehaviour
{
	private Vector3 oldScale;
	
	private float distance;
	private float minDistance = 10;
	private float maxDistance = 30;
	
	private float maxScale = 2.5f;
	

	
	void Start () 
	{
		oldScale = transform.localScale;
		
		distance = (Camera.main.transform.position - transform.position).magnitude - minDistance;
		
		if(distance > 0)
		{
			// Example: camera 25 away gives distance 15, scale ×1.75 and a drop of 1.5 in y.
			transform.localScale *= 1 + (maxScale - 1) * Mathf.Clamp01(distance/maxDistance);
			
			Vector3 t_Pos = transform.position;
			t_Pos.y -= distance/10;
			transform.position = t_Pos;
		}
	}

	void Update () 
	{
	
	}
}
