using UnityEngine;

public class VictoryConditionInTime : VictoryCondition {

    public int iSeconds;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public override bool CheckIfWon()
    {
        return false;
    }
}
