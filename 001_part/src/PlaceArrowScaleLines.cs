using UnityEngine;

/// <summary>
///  
/// \ingroup script_components
/// Spawns scale lines for the arrow
/// </summary>

public class PlaceArrowScaleLines : MonoBehaviour {
	
		public Transform top;
		public Transform bottom;
		public GameObject scaleLinePrefab;

		void Start () {
	
		}
		
		
		
		private int GetNumberOfLanes()
		{
			return GameObject.FindGameObjectsWithTag("LaneNode").Length;
		}
		
		
		
		/// <summary>
		/// Spawns the scale lines.
		/// </summary>
		public void SpawnScaleLines()
		{
			float scaleLineDistance = Vector3.Distance(top.position, bottom.position)/GetNumberOfLanes();
			
			for(int i=1; i<GetNumberOfLanes(); i++) // don't spawn lines on first and last line
			{
				GameObject newScaleLine = Instantiate(scaleLinePrefab, 
						                              bottom.position + new Vector3(0,0,scaleLineDistance*i), 
						                              Quaternion.Euler(new Vector3(-90,180,0))) as GameObject;
						
				newScaleLine.transform.parent = bottom.transform;
			}
			
		}		
		
		
		
		void OnDrawGizmos()
		{
			Gizmos.color = Color.red;
			Gizmos.DrawLine(top.position, bottom.position);
		}
		
}
