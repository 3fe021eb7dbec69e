using System.Collections.Generic;
using UnityEngine;

/*
 * TutorialManager
 * Steps through the tutorial: each state is an object that is shown while its state is the current
 * one. A new step is only taken once the last one has been shown for fDelayBetweenInputs seconds.
 * State -1 hides every step.
 */
public class TutorialManager : MonoBehaviour
{
	public List<GameObject> tutorialState = new List<GameObject>();
	public float fDelayBetweenInputs = 0.5f;
	
	private int currentState;
	private float fTimeOfLastState;
	
	void Start() {
		SetState(0);
	}
	
	public void SetState(int state) {
		currentState = state;
		fTimeOfLastState = Time.realtimeSinceStartup;
		for (int i = 0; i < tutorialState.Count; i++) {
			tutorialState[i].SetActiveRecursively(i == currentState);
		}
	}
	
	public bool CheckIfReadyForNextInput() {
		return Time.realtimeSinceStartup - fTimeOfLastState >= fDelayBetweenInputs;
	}
}
