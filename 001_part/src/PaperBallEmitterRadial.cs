/*
 * Turns a press and release of Space or the left mouse button into a thrown ball. Pressing starts
 * a charge. Holding steps a power index through the lane's force table on a timer. Releasing
 * spawns the prefab and pushes it along this object's right axis with the force at that index.
 * While idle, every frame resets the colour to green and the power to zero.
 */
using UnityEngine;

public class PaperBallEmitterRadial : MonoBehaviour {
    
	private const float gravity=9.81f;
	public GameObject paperBallPrefab;


	public float timeToWaitToCyclePower=0.5f;
	private float timeOfLastPowerChange;
	private int power;

	private bool launching;

	private LaneDataContainerRadial cLane;
	
	void Start () {
        if(gameObject.GetComponent("LaneDataContainerRadial"))
        {
            cLane = gameObject.GetComponent("LaneDataContainerRadial") as LaneDataContainerRadial;
        }
        else
        {
            Debug.Log(name + " HAS NO LaneDataContainerRadial!!!");
            cLane = gameObject.AddComponent("LaneDataContainerRadial") as LaneDataContainerRadial;
        }
	}
	
	void Update () {
		if(launching)
		{
			CheckIfLaunchHappens();
		}
		else
		{
			CheckIfLaunchBegins();           
			ResetObject();
		}
	}

	private void ResetObject()
	{
		renderer.material.color=Color.green;
		power=0;
	}

	private void CyclePower()
	{
		// The timer is not reset when a charge starts, so the first step can come on the first
		// held frame if the interval has already passed.
		if(Time.time-timeOfLastPowerChange>timeToWaitToCyclePower)
		{
			NextPowerCycle();
			timeOfLastPowerChange = Time.time;
		}
	}

	private void CheckIfLaunchBegins()
	{
		if (CheckUserLaunchedBall())
			launching=true;
	}

	private bool CheckUserStartedLaunch()
	{
		return (Input.GetKeyUp(KeyCode.Space) || Input.GetMouseButtonUp(0));
	}

	private bool CheckUserLaunchedBall()
	{
		return (Input.GetKeyDown(KeyCode.Space ) || Input.GetMouseButtonDown(0));
	}


	private void CheckIfLaunchHappens()
	{
		CyclePower();
		
		if(CheckUserStartedLaunch())
		{
			LaunchBall();
			launching = false;			
		}
	}
    
    private int GetPower()
    {
        return power;
    }

	/// <summary>
	/// Increments the index and wraps it to zero at the table length: with 3 forces the sequence is
	/// 0, 1, 2, 0; with one force it stays at 0.
	/// </summary>
	private void NextPowerCycle()
	{
		power++;
		
		if (power < cLane.GetLengthOfHitpointsArray())
		{
				
		}
		else
		{
			power = 0;
			
		}

	}
	private void LaunchBall()
	{
		var tempGO = Instantiate(paperBallPrefab, transform.position, Quaternion.identity) as GameObject;
		tempGO.transform.parent=null;
        tempGO.rigidbody.AddForce(transform.right * cLane.GetForceToThrowBall(power));
	}
}
