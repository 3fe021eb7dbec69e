/*
 * Swings the launcher back and forth about its local x axis every frame, reversing at the clamp
 * angles; in manual mode it also draws a rotation slider and its value.
 */
using UnityEngine;

public class PaperCannon : MonoBehaviour {
	public float fRotationSpeed;
	public float fRotationSlider;
	public float fMinClamp;
	public float fMaxClamp;
	public bool bManualMode;
	
	/// <summary>
	/// Sign of the swing, -1 or 1, so the launcher first turns the negative way until a clamp is
	/// reached.
	/// </summary>
	private float _fDir = -1;

	// Use this for initialization
	void Start () {
		bManualMode = false;
	}
	
	// Update is called once per frame
	void Update () {
		RotateEmitter();
	}
	
	
	void RotateEmitter() {
		if (transform.eulerAngles.y <= fMinClamp) {
			_fDir = 1;
		}
		else if (transform.eulerAngles.y >= fMaxClamp) {
			_fDir = -1;
		}
		
		// Degrees per second times frame time: with fRotationSpeed 30 and a 0.02 s frame, the
		// launcher turns 0.6 degrees.
		transform.Rotate(Vector3.left*_fDir*Time.deltaTime*fRotationSpeed);
	}
	
	void OnGUI() {
		DisplayRotationSlider();
	}
	
	void DisplayRotationSlider() {
		
		
		if (bManualMode) {
			fRotationSlider = GUI.HorizontalSlider(new Rect(Screen.width - Screen.width + 140, 80, 120,20),
			                                        fRotationSlider,
			                                        fMinClamp,
			                                        fMaxClamp);
			
			GUI.TextField (new Rect(Screen.width - Screen.width + 140, 55, 140, 20), 
					       "Rotation: " + fRotationSlider);
		}
		
		
	}
	
	void DisplayManualModeCheckbox() {
		if (GUI.Toggle (new Rect(Screen.width - Screen.width + 280, 75, 140, 20), 
			    	    bManualMode, 
			    	    "Manual Mode") == true) {
			bManualMode = false;
		}
	}
}
