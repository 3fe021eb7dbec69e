using UnityEngine;

public class VictoryConditionAccuracy : VictoryCondition {

    public float fRequiredAccuracy = 0.5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        print("Accuracy won: " + CheckIfWon().ToString());
	}

    public override bool CheckIfWon()
    {
        ConditionChecker cc = GetComponent<ConditionChecker>();
        return cc.GetAccuracy() > fRequiredAccuracy;
    }
}
