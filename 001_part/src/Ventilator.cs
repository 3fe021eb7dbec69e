/*
 * Spins the fan every frame and, when asked or when b is released, puts it on a random side and
 * sets the static wind strength that TargetVolume reads for scoring.
 */
using UnityEngine;

public class Ventilator : MonoBehaviour {

	public float fRotationSpeed;
	
	public static float fWindStrength;
	
	public Vector3 v3TurningDirection;
	
	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
		// Turns by v3TurningDirection degrees each frame, not scaled by frame time.
		transform.Rotate(v3TurningDirection, Space.Self);
		
		if (Input.GetKeyUp("b")) {
			PositionVentilator();
		}
	}
	
	public void PositionVentilator() {
		float fTempMultiply = 0; 
		float fTempWindStrength = Random.value;
		
		Mathf.FloorToInt(fTempWindStrength);
		
		if (fTempWindStrength <= .5) {
			transform.position = new Vector3(transform.position.x,transform.position.y, -3);
			transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, 340,
			                                    transform.rotation.eulerAngles.z); 	
			fTempMultiply = 1f;
		}
		else if (fTempWindStrength > .5) {
			transform.position = new Vector3(transform.position.x,transform.position.y, 3);			
			transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, 20,
			                                    transform.rotation.eulerAngles.z); 	
			fTempMultiply = -1f;
		}
		// Random value 0.3 with fRotationSpeed 100 gives 30 at z -3; 0.8 gives -80 at z 3.
		fWindStrength = fTempWindStrength * fTempMultiply * fRotationSpeed;
	}
	
	void OnGUI() {
		AdjustWindStrength();
	}
	
	void AdjustWindStrength() {
		
		// Shows strength as a fraction of fRotationSpeed times ten, so 30 over 100 shows 3.
		GUI.TextField(new Rect (Screen.width - Screen.width + 140, 95, 140, 20), 
			    	    "fWindStrength: " + (fWindStrength/fRotationSpeed)*10);
	}
}
