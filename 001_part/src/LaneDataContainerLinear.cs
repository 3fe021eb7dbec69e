/*
 * Gathers every object tagged LaneNode at start and orders them by the two-digit number at the end
 * of each name. GetForceToThrowBall reads the launch elevation and heading from transform.right
 * and turns the forward distance to a chosen node into a path length. It then solves the
 * projectile range formula for launch speed and caches the flight time for GetAirtime. The same
 * ordered list also drives the color interpolation and the editor gizmos.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaneDataContainerLinear : MonoBehaviour {

		
		private const float gravity = 19.81f;
		public List<Transform> arrHitPoint;
		public Color colMaxColor = Color.red;
		public Color colMinColor = Color.green;
		private float airtime;
	
	
	
		public float GetAirtime()
		{
				return airtime;
		}
	
	
	
		void Start ()
		{
				GetLaneNodes();
		}
	
		
	void Update ()
	{
	}
	
	
		
	/// <summary>
	/// Needs at least one tagged node whose name ends in two digits. It also needs a
	/// PlaceArrowScaleLines component on this object, which spawns the scale lines once the list is
	/// ready.
	/// </summary>
	void GetLaneNodes ()
	{
	    GameObject[] GameObjects = new GameObject[0];
		GameObjects = GameObject.FindGameObjectsWithTag("LaneNode");
		arrHitPoint.Clear();
			
		for(int i=0; i<GameObjects.Length; i++)
			arrHitPoint.Add( GameObjects[i].transform );
		
		SortArrayList();
			
		if(arrHitPoint[0].name.Substring(arrHitPoint[0].gameObject.transform.name.Length-2, 2) != "00") /* Normalisierung der Reihenfolge der Empfänger */
			arrHitPoint.Reverse();

	    gameObject.GetComponent<PlaceArrowScaleLines>().SpawnScaleLines();
	}	
	
	
		
	/// <summary>
	/// For each index i it scans from the front and moves element i in front of the first element
	/// with a larger suffix number. int.Parse throws if the last two characters are not digits.
	/// </summary>
	void SortArrayList()
	{
			for(int i=0; i<arrHitPoint.Count; i++)
			{			
					for(int j=0; j<arrHitPoint.Count; j++)
					{																
							Transform s = arrHitPoint[i];
							Transform d = arrHitPoint[j];
							
							int a = int.Parse( s.gameObject.name.Substring(s.gameObject.name.Length-2, 2) );
							int b = int.Parse( d.gameObject.name.Substring(d.gameObject.name.Length-2, 2) );
							
							/* Erst suchen dann einfügen wegen Indexverschiebung */					
							if(a < b && a != b)
							{
									arrHitPoint.Remove(s);
									arrHitPoint.Insert(j, s);
									break;
							}					
					}
			}
	}
	
	
	
		public int GetLengthOfHitpointsArray()
		{
				return arrHitPoint.Count;
		}
	
	
	
		public int GetIndexMaxOfHitpointsArray()
		{
				return arrHitPoint.Count-1;
		}
	
	
	
		public float GetForceToThrowBall(int i)
		{
				// The +25° tilt about x is present only while the elevation is measured and is
				// undone by the opposite offset below, so the speed uses the tilted elevation.
				transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles + new Vector3(25,0,0));
	
				float tVerticalAngle = GetVerticalAngle();								
				float tHeightDifference = arrHitPoint[i].position.y - transform.position.y;
	
				transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles + new Vector3(-25,0,0));
			
				float tHorizontalAngle = GetHorizontalAngle();
			
				// A zero elevation would make the range formula divide by sin(0), so it becomes
				// one degree.
				if(tVerticalAngle == 0)
				{
						tVerticalAngle = 1;
						Debug.Log("Warnung: GetForceToThrowBall(), tVerticalAngle == 1");
				}		
						
				float tAbsoluteDistanceDifferenceDeltaZ = arrHitPoint[i].position.z - transform.position.z;			
				// The forward distance is stretched along the heading, and the height difference
				// is added as extra path length.
				float tDistance = GetDistanceForAngle(tAbsoluteDistanceDifferenceDeltaZ, tHorizontalAngle);
						tDistance = tDistance + tHeightDifference;				
			
				// Example: path 10, elevation 45° and gravity 9.81 give speed sqrt(10·9.81) ≈ 9.90
				// and airtime 2·9.90·0.707/9.81 ≈ 1.43 s.
				float velocity = GetForceToReachDistance(tDistance, tVerticalAngle, tHorizontalAngle);												
				GetTimeToReachDistance(velocity, tVerticalAngle);
			
				return velocity;
		}
	
	
	
		public Color GetInterpolatedColorOfPower(float fPower)
		{				
				// fPower is scaled by the last index, so with five nodes a power of 2 gives the
				// midway color. Color.Lerp clamps the factor to 0..1.
				Color inte = Color.Lerp(colMinColor, colMaxColor, fPower/GetIndexMaxOfHitpointsArray() );
			
				return inte;
		}
	
	
	
	    /// <summary>
	    /// The yellow and blue triangles show transform.right split into its horizontal and z
	    /// parts. Each node gets a 10-unit marker along x and a ray along right, sized from the
	    /// node's local z.
	    /// </summary>
	    void OnDrawGizmos()
	    {
			if(arrHitPoint.Count < 1) return;
			
			Gizmos.color = Color.yellow;
			Gizmos.DrawLine( transform.position, transform.position + new Vector3(transform.right.normalized.x,0,transform.right.normalized.z));
			Gizmos.DrawLine( transform.position, transform.position + (transform.right).normalized);
			Gizmos.DrawLine( transform.position + new Vector3(transform.right.normalized.x,0,transform.right.normalized.z), transform.position + (transform.right).normalized);
			
			Gizmos.color = Color.blue;
			Gizmos.DrawLine( transform.position, transform.position + new Vector3(0,0,transform.right.normalized.z));
			Gizmos.DrawLine( transform.position, transform.position + new Vector3(transform.right.normalized.x,0,transform.right.normalized.z));
			Gizmos.DrawLine( transform.position + new Vector3(0,0,transform.right.normalized.z), transform.position + new Vector3(transform.right.normalized.x,0,transform.right.normalized.z));
			
			float horAngle = GetHorizontalAngle();
			
			for(int i=0; i<GetLengthOfHitpointsArray(); i++)
			{
					float dist = GetDistanceForAngle( arrHitPoint[i].localPosition.z, horAngle );
					
					float a = arrHitPoint[i].position.x;
					float b = arrHitPoint[i].position.y;
					float c = arrHitPoint[i].position.z;
			
					Gizmos.DrawLine( Vector3.zero + (new Vector3(a, b, c)), Vector3.zero + (new Vector3(a+10, b, c)) );
					Gizmos.DrawLine( transform.position, transform.position + transform.right.normalized * dist );
			}			
	    }
	
	
	
		/// <summary>
		/// Angle in degrees between the z part of transform.right and its horizontal projection.
		/// </summary>
		private float GetHorizontalAngle()
		{
				float tHorizontalAngle = Vector3.Angle( new Vector3(0,0,transform.right.normalized.z), new Vector3(transform.right.normalized.x, 0, transform.right.normalized.z));
				return tHorizontalAngle;
		}	
	
	
	
		/// <summary>
		/// Elevation in degrees of transform.right above the horizontal.
		/// </summary>
		private float GetVerticalAngle()
		{
				float tVerticalAngle = Vector3.Angle( new Vector3(transform.right.normalized.x,0,transform.right.normalized.z), (transform.right).normalized );
				return tVerticalAngle;
		}	
	
	
	
		/// <summary>
		/// Divides by the cosine of the angle, so 10 at 60° gives 20.
		/// </summary>
		private float GetDistanceForAngle(float tDistance, float tAngle)
		{
				tAngle = tAngle * Mathf.Deg2Rad;
				tAngle = Mathf.Cos(tAngle);
				tDistance = tDistance / tAngle;	
				return tDistance;
		}	
	
	
	
		/// <summary>
		/// Solves range = v²·sin(2θ)/g for v, using Unity's Physics.gravity.
		/// </summary>
		private float GetForceToReachDistance(float tDistance, float tVerticalAngle, float tHorizontalAngle)
		{
				tVerticalAngle = tVerticalAngle * Mathf.Deg2Rad;
				tHorizontalAngle = tHorizontalAngle * Mathf.Deg2Rad;
				float velocity = Mathf.Sqrt( tDistance / Mathf.Sin(2*tVerticalAngle) * (-Physics.gravity.y) );
				return velocity;	
		}
	
	
	
		private float GetTimeToReachDistance(float velocity, float verticalangle)
		{
				verticalangle = verticalangle * Mathf.Deg2Rad;
				// Time to return to launch height, 2·v·sinθ/g.
				airtime = (2*velocity*Mathf.Sin(verticalangle)) / (-Physics.gravity.y);
				return airtime;
		}	
}
