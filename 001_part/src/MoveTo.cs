using UnityEngine;
using System.Collections;	//Aktiviert die C#-Collections
///Movescript für einzelne Objekte
/// <summary>
/// Move to.
/// </summary>
public class MoveTo : MonoBehaviour 
{
	public Vector3 v3Goal;											//Für die Eingabe des Ziels, visualisiert mir eine Zeile von Startpunkt zu Ziel, Gizmo	
	private Vector3 v3OldPos;                                       //Speichert die Startposition
	private bool bActive;                                           //Soll sich nur bewegen, wenn per Skript aus einem wegbewegen aktiviert wurde
	public bool bReturnAfterCompletion = true;                      //CheckBox dient als bool ob ein Schalter wieder zurücksetzen soll
	public float fSpeed = 1f;										//Ein Koeffizient, der die Geschwindigkeit des Bewegungsvorgangs beeinflusst
	// Use this for initialization
	private void Start () 
	{
		v3OldPos = transform.position;								//Speichert die Ausgangslage 
	}

	/// <summary>
	/// Raises the draw gizmos event.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.DrawLine(transform.position, v3Goal);				//Visualisiert die Bewegung von dem Ist Zustand zu den angegebenen Zielvector 
	}
	/// <summary>
	/// Sets the instant pos.
	/// </summary>
	/// <param name='t_V3'>
	/// T_ v3.
	/// </param>
	private void SetInstantPos(Vector3 t_V3)                       //Bringt das Objekt instant an die gewuenschte Position 
	{
		transform.position = t_V3;
		v3Goal = t_V3;
	}
	// Update is called once per frame
	private void Update () 											//jeden Frame ausgeführt 
	{
		if (bActive) 												//Wenns Active ist soll das Movement beginnen 
		{
			if (v3Goal == transform.position) 						//Wenns der Ziel Vector und die Position die selben sind, mach das unten, fertig, mission completed
			{
				CompleteEpicJourney();								//Beendet die Bewegung 			
			}
			transform.position = Vector3.MoveTowards(transform.position, v3Goal, fSpeed * Time.deltaTime);		//Kern des Skripts, bewegt das Objekt (transform.position) richtung (Move towards) v3Goal mit der Geschwindigkeit (Speed) fSpeed
            print("I'm moving now! from " + transform.position + " to " + v3Goal);
		}
	}
	/// <summary>
	/// Completes the epic journey.
	/// </summary>
	private void CompleteEpicJourney()									//Stopped das activ sein des Scripts und setzt es wenn gewollt wieder zurück
	{
		
		if (bReturnAfterCompletion)										//wenn der Bool von Return etwas größer als 0 (true) ist soll das Objekt wieder an die Ausgangsposition geschickt werden
		{
            SetInstantPos(v3OldPos);                                    //Sets back to oldPos
		    SetActiv(false);											//deaktiviert das Script, um ein durchlaufen im Update unnötig zu machen
		    print("I'm finished moving!");
		}
	}
	/// <summary>
	/// Sets the new goal.
	/// </summary>
	/// <param name='t_v3Goal'>
	/// T_v3 goal.
	/// </param>
	/// <param name='t_fSpeed'>
	/// T_f speed.
	/// </param>
	public void SetNewGoal(Vector3 t_v3Goal, float t_fSpeed)			//Sets a new Goal to the scripts Bewegung. Can be full controlled by other scripts
	{
		v3Goal = t_v3Goal;
		fSpeed = t_fSpeed;
        
	}

	public void SetActiv(bool t_bActive)								//Sets the script activ to start or stop movement. Can be full controlled by other scripts
	{
		
		bActive = t_bActive;
		print("I'm gonne move now!");
	}
}
