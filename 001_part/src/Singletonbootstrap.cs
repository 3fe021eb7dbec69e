using System.Collections.Generic;
using UnityEngine;

public class SingletonBootstrap : MonoBehaviour {
	//Checks if singleton has been created, if not - create & dont destroy.
	
	public static SingletonTransit singletonTransit;
	public MenuSetType menuToStartSingletonWith;
	
	public int level;
	public int quest;
	
	void Awake() {
		if (singletonTransit == null) {
			InitSingleton();

			transform.parent = null;
			DontDestroyOnLoad(this);
		} else {
			Destroy(gameObject);
		}
	}
	public static SingletonTransit GetSingletonTransit(){
		return singletonTransit;
	}
	
	/*
	 * InitSingleton
	 * Singleton sets the game state after the scene has loaded.
	 * If Scene starts with LEVEL its a Quest.
	 * Calculates the current level/quest number by splitting the string.
	 * 
	 */
	void InitSingleton(){
		//Creates the singleton		
		singletonTransit = gameObject.AddComponent<SingletonTransit>();
		singletonTransit.SetTransitLevel(menuToStartSingletonWith);
		
		if (quest >= 0 && level >= 0) {
			singletonTransit.SetLevel (level);
			singletonTransit.SetQuest (quest);
			
		}else if(Application.loadedLevelName.Contains("Level") && Application.loadedLevelName.Contains("Quest")) {
			
			string lvlNbr = Application.loadedLevelName.Remove(0,5)[0].ToString ();
			string questNbr = Application.loadedLevelName.Remove(0, 12);
			
			singletonTransit.SetLevel(int.Parse(lvlNbr)-1);
			singletonTransit.SetQuest(int.Parse(questNbr)-1);
		
		}else {
			singletonTransit.SetLevel(0);
			singletonTransit.SetQuest(0);
		}
	}

	void Update () {
	}
}
