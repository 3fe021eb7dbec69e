/*
 * Charges and throws a paper ball. Pressing Space or the left mouse button starts a charge, and
 * each interval while held moves a fractional power value. Releasing spawns the prefab with an
 * impulse taken from the lane's force table at the floored power. Power is shown either as an
 * alpha cutoff on this object's material or as a colour from the lane container. The base class
 * drives the work through CreateMyAssets, GoForUpdate and ResetUpdate.
 */
using UnityEngine;

public class PaperBall_Aim_Emitter_Linear : BaseGameplayObject
{
	//Aim Attribute
	public float fTimeToWaitToCyclePower=0.1f;
    public bool bPowerIsChangingBySinus = true;
    private float fPowerStepSize = 0.1f;
    public bool bDisplayPowerByTexture = true;
	

	//Append
	public GameObject goPaperBallPrefab;


	private float fTimeOfLastPowerChange;
	private float fPower;
    private float cfPowerSinus;

	private bool bLaunching;
	private LaneDataContainerLinear cLane;
	private Aim_MouseMovement cAimMouse;

	

	protected override void CreateMyAssets()
	{
		base.CreateMyAssets();
		//Check if I have a data vault
		CheckIfIHaveADataVault();
        //Check AimMouseControl
        cAimMouse = GetComponent<Aim_MouseMovement>();
	}
	
	protected override void GoForUpdate()
	{
		if(bLaunching)
		{
			CheckIfLaunchHappens();
		}
		else
		{
			CheckIfLaunchBegins();           
			// ResetObject runs on every idle frame, so power and phase stay zero and the timer
			// keeps moving; the first step after a press therefore waits a full interval.
			ResetObject();
		}
	}

	protected override void ResetUpdate()
	{
		AllowMouse(false);
	}

	private void ResetObject()
	{
		RefreshPowerChangeTimer();
        fPower = 0;
        cfPowerSinus = 0;
        ApplyPowerChanges();
	}

	private void CyclePower()
	{
		if(Time.time-fTimeOfLastPowerChange>fTimeToWaitToCyclePower)
		{
			ProcessPower();
            RefreshPowerChangeTimer();
		}
	}

    private int GetPowerAsInteger()
    {
        return (int)Mathf.Floor(fPower);
    }

	private void ProcessPower()
	{
        if (bPowerIsChangingBySinus)
        {
            cfPowerSinus += fPowerStepSize;
            // The phase grows by 0.1 per step, and the absolute sine is scaled to just under the
            // table length. With 5 forces, a phase of 0.1 gives about 0.49 and the peak is 4.9, so
            // flooring yields indices 0 to 4.
            fPower = Mathf.Abs(Mathf.Sin(cfPowerSinus) * (cLane.GetLengthOfHitpointsArray() - 0.1f));

            print(fPower);
        }
        else
        {
            fPower+=fPowerStepSize;

            if(fPower > cLane.GetLengthOfHitpointsArray()-0.1f)                        //-0.1 so its 4.9 instead of 5, else the launch happens before the Sinus hits 0
                fPower = 0;
        }
	}
    private void AllowMouse(bool bAllow)
    {
        if (cAimMouse)
        {
            cAimMouse.SetActive(bAllow);
            cAimMouse.Reset();
        }
    }

    /// <summary>
    /// Maps power to 0..1 against the same scaled maximum; the cutoff is set to one minus this
    /// value, so full power gives a cutoff of 0.
    /// </summary>
    private float GetCutoffPower()
    {
        return fPower / (cLane.GetLengthOfHitpointsArray() - 0.1f);
    }

    private void RefreshPowerChangeTimer()
    {
        fTimeOfLastPowerChange = Time.time;
    }

	private void ApplyPowerChanges()
	{
        if (bDisplayPowerByTexture)
        {
            renderer.material.SetFloat("_Cutoff", 1f - GetCutoffPower());
        }
        else
        {
            renderer.material.color = cLane.GetInterpolatedColorOfPower(fPower);
        }
	}

	private void CheckIfLaunchBegins()
	{
		if (CheckUserChargesBall())
			bLaunching=true;
        
	}

	private bool CheckUserStartedLaunch()
	{
		return (Input.GetKeyUp(KeyCode.Space) || Input.GetMouseButtonUp(0));
	}
	
	private bool CheckUserChargesBall()
	{
		return (Input.GetKeyDown(KeyCode.Space ) || Input.GetMouseButtonDown(0));
	}
	
	private void CheckIfLaunchHappens()
	{
		// The display updates before the power steps, so the shown value lags one frame behind.
		ApplyPowerChanges();
		CyclePower();
		
		if(CheckUserStartedLaunch())
		{
			LaunchBall();
			bLaunching = false;		
		}
	}
	
	private void LaunchBall()
	{
		var tempGO = Instantiate(goPaperBallPrefab, transform.position, Quaternion.identity) as GameObject;
        tempGO.tag = "paperball";
        tempGO.rigidbody.velocity = Vector3.zero;                                               //Add velocity to null, to prevent the unwanted bounce in forcemode.impulse
		tempGO.transform.parent=null;
        // With power 3.7 the force at index 3 is used, applied once as an impulse.
        tempGO.rigidbody.AddForce(transform.right * cLane.GetForceToThrowBall(GetPowerAsInteger()),ForceMode.Impulse);
	}

	private void CheckIfIHaveADataVault()
	{
		if(gameObject.GetComponent("LaneDataContainerLinear"))
		{
			cLane = gameObject.GetComponent("LaneDataContainerLinear") as LaneDataContainerLinear;
		}
		else
		{
			Debug.Log(name + " HAS NO LaneDataContainerLinear!!!");
			cLane = gameObject.AddComponent("LaneDataContainerLinear") as LaneDataContainerLinear;
		}
	}
}
