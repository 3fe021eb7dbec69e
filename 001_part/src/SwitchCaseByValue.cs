/*
 * Each frame, spawns the model from objectsForCases whose point limit matches the player's total
 * points from all levels, replacing the previous one only when the chosen index changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwitchCaseByValue : BaseHelperObject {

	public List<GameObject> objectsForCases;
	public List<int> limitForCases;
	private int oldIndex = -1;
	private GameObject instanciatedObject;

	// Update is called once per frame
	void Update () 
	{
		CheckModel();
	}
	
	void OnDrawGizmos()
	{
		Gizmos.DrawRay(transform.position,transform.forward);
		Gizmos.DrawRay(transform.position,transform.up);
	}
	
	private void CheckModel()
	{
		int points = GetPointsFromAllLevels();
		int index = 0;
		// Takes the last index whose limit the points reach. With limits 0, 100, 250 and 120
		// points, that is index 1. Index 0 is used when no limit is reached.
		for(int i = 0; i< limitForCases.Count; i++)
		{
			
			if(points >= limitForCases[i])
				index = i;
				
		}
		if(index != oldIndex)
		{
			ChangeModelByIndex(index);
		}
	}
	
	protected void ChangeModelByIndex(int index)
	{
		if(instanciatedObject != null)
			Destroy(instanciatedObject.gameObject);

		this.oldIndex = index;
		// A null entry leaves no model, but oldIndex is still updated so the check does not repeat
		// every frame.
		if(this.objectsForCases[index] != null)
			instanciatedObject = Instantiate(this.objectsForCases[index], this.transform.position, this.transform.rotation)as GameObject;
	}
}
