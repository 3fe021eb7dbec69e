/*
 * Once the object falls to y 0.4 or below, it destroys itself and spawns prefab at initialPos,
 * turned 270° about x, with this script enabled on the copy.
 */
using UnityEngine;

public class RespawnAtInitialPos : MonoBehaviour {
	
		public GameObject prefab;
		public Vector3 initialPos;
		
		private GameObject _instance;


		void Update () 
		{

			if(transform.position.y <= 0.4f)
			{
				Destroy(gameObject);
				
				_instance = Instantiate(prefab, initialPos, Quaternion.Euler(new Vector3(270,0,0))) as GameObject;
				_instance.GetComponent<RespawnAtInitialPos>().enabled = true;
			}
		}
	

}
