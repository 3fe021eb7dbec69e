using UnityEngine;

public class ForceLocalize : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Language.SwitchLanguage(Language.CurrentLanguage());
	}
	
	// Update is called once per frame
	void Update () {
	}
}
