/*
 * Loads the prefab "LevelPrefabs/scene_<level>_<quest>" from Resources, using the transit
 * singleton's values plus one. It falls back to defaultPrefab, instantiates whichever is found and
 * records success for GetSceneHasBeenInstanciated.
 */
using UnityEngine;

public class PrefabPlacer : BaseHelperObject {
	
	private GameObject sceneobjectPrefab;
	private bool sceneInstanciated = false;
	
	public GameObject defaultPrefab; 
	
	

	void Start () 
	{
		
	
		//load the prefab for the current mission and quest
		string prefabName;
		// Example: level 0 and quest 2 give "scene_1_3".
		int levelNr = SingletonBootstrap.GetSingletonTransit().GetLevel()+1;
		int questNr = SingletonBootstrap.GetSingletonTransit().GetQuest()+1;
		

		prefabName = "scene_" + levelNr +"_"+ questNr;
		sceneobjectPrefab = Resources.Load("LevelPrefabs/"+prefabName) as GameObject;
		
		if (sceneobjectPrefab == null) {
			
			sceneobjectPrefab = defaultPrefab;
			
		}
		
		
		//and place it if it exists
		if (sceneobjectPrefab != null) {
			
					
		Instantiate (sceneobjectPrefab);
		sceneInstanciated = true;
		
		} else {
			
		Debug.LogWarning (this.name + " has not found the requested levelassets!");
		}
		
	}
	
	
	
	public bool GetSceneHasBeenInstanciated () 
	{
		
		return sceneInstanciated;
	}
}
