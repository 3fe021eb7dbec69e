/*
 * When a paper ball enters, marks it placeable and tells every spawner tagged placeablespawn not
 * to keep its ball. When an object named Floor03 enters, it unparents this object's parent.
 * Spawners are found once in Start.
 */
using UnityEngine;

public class TriggerRemoveActiveState : MonoBehaviour {
	
	private GameObject[] _ballSpawner;
	private PlaceableBallSpawner[] _spawnScript;

	// Use this for initialization
	void Start () 
	{
		_ballSpawner = GameObject.FindGameObjectsWithTag("placeablespawn");
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.tag == "paperball")
		{
            print("entered trigger: " + other.gameObject.name);
            other.gameObject.GetComponent<PaperBall>().IsPlaceable = true;
			foreach(GameObject go in _ballSpawner)
			{
				PlaceableBallSpawner pbs = go.GetComponent<PlaceableBallSpawner>();
				pbs.KeepTheBall(false);
			}
		}
		else if(other.gameObject.name == "Floor03")
		{
			print("entered trigger: " + other.gameObject.name);
			// Detaches the parent from its own parent, not this object itself.
			transform.parent.transform.parent = null;
		}

	}
}
