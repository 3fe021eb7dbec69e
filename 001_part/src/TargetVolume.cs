/*
 * Counts a hit whenever any collider enters this trigger: it shows a win message, adds points
 * based on the shared wind strength the throw faced and moves the ventilator to a new random side.
 */
using UnityEngine;

public class TargetVolume : MonoBehaviour {
	
	public bool bHitPaperbin;
	public GameObject ventilator;
	public float fScore;
	
	// Use this for initialization
	void Start () {
		bHitPaperbin = false;
	}
	
	void OnGUI() {
		DisplayWinMessage();
		DisplayScore();
	}
	
	void OnTriggerEnter(Collider other) {
		print ("you win!");
		bHitPaperbin = true;
		// Scores by the wind the throw faced, then rerolls Ventilator.fWindStrength.
		AddPointsToScore();
		ventilator.GetComponent<Ventilator>().PositionVentilator();
	}
	
	void DisplayWinMessage() {
		if (bHitPaperbin) {
			GUI.TextField(new Rect (Screen.width - Screen.width + 400, 10, 120, 50),
		               		"You Win!", GUIStyle.none);
		}
		else {
			GUI.TextField(new Rect (Screen.width - Screen.width + 140, 10, 120, 50),
		               		string.Empty, GUIStyle.none);
		}
	}
	
	void DisplayScore () {
		GUI.TextField(new Rect (Screen.width - Screen.width + 600, 10, 120, 50),
		               		"Score: " + fScore, GUIStyle.none);
	}
	
	void AddPointsToScore() {
		print (Ventilator.fWindStrength);
		// Negative strengths fall in the lowest band; a strength of 30 adds 25.
		if (Ventilator.fWindStrength < 25f) {
			fScore += 10;
		} else if (Ventilator.fWindStrength >= 25f && Ventilator.fWindStrength < 40f) {
			fScore += 25;
		} else if (Ventilator.fWindStrength >= 40f) {
			fScore += 50;
		}
		
	}
	
	void ResetWinMessage() {
		bHitPaperbin = false;
	}
}
