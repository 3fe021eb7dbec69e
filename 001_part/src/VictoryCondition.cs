using UnityEngine;

public abstract class VictoryCondition : MonoBehaviour {

    public int iStars;
    public bool bIsMainGoal;

    public abstract bool CheckIfWon();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
