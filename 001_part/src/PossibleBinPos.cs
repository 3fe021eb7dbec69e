/*
 * A spot a bin can move to, with bOccupied kept by RandomBinPosManager.
 */
using UnityEngine;

public class PossibleBinPos : MonoBehaviour 
{	
	
	public bool bOccupied;
	
	
	void Start () 
	{
		
	}

	
	void Update () 
	{
		
	}
	
	void OnDrawGizmos()
	{
		Gizmos.DrawIcon (transform.position, "BinTransform.png");
	}
}
