/*
 * Throws a paper ball whose power comes from a vertical mouse drag. Pressing Space or the left
 * button records the start position and unlocks the cursor, and each held frame records the
 * current position and updates the power display. Releasing spawns the prefab with an impulse from
 * the lane's force table, then resets. Reset locks the cursor again and sets both positions to the
 * current mouse position, so power is zero while idle.
 */
using UnityEngine;

/*
 * used
 */
public class PaperBall_MouseDrag_Emitter_Linear : BaseGameplayObject
{
    //Rework
    Vector2 MousePosStart;
    Vector2 MousePosEnd;


    //Aim Attribute
	public float fTimeToWaitToCyclePower=0.1f;
    public bool bDoesOneHaveToClickToMoveTheAim=true;
    public bool bDisplayPowerByTexture = true;
	

	//Append
	public GameObject goPaperBallPrefab;

    //Exclusive Asset

	private bool bLaunching;
    
    private Vector3 vMouseEnd;
    private Vector3 vMouseStart;
	private LaneDataContainerLinear cLane;
	private Aim_MouseMovement cAimMouse;

	

	protected override void CreateMyAssets()
	{
		base.CreateMyAssets();
        // Component lookup runs first, so cAimMouse exists before AllowMouse calls into it.
        CheckIfAllComponentsAreGo();

        if (bDoesOneHaveToClickToMoveTheAim)
        {
            AllowMouse(false);
        }
	} 
	
	protected override void GoForUpdate()
	{
		if(bLaunching)
		{
			CheckIfLaunchHappens();
		}
		else
		{
            // Reset runs on every idle frame, so both positions follow the mouse and the displayed
            // power stays zero until a press.
            Reset();
			CheckIfLaunchBegins();           
		}
	}

	protected override void ResetUpdate()
	{
		AllowMouse(false);
	}

	public override void Reset()
	{
		bLaunching = false;

        Screen.lockCursor = true;

        UpdatefMouseEnd();
        UpdatefMouseStart();

        if (bDoesOneHaveToClickToMoveTheAim)
        {
            AllowMouse(false);
        }

		ApplyPowerChanges();
	}



    private int GetPowerAsInteger()
    {
        return (int)Mathf.Floor(GetPower());
    }

	private void ApplyPowerChanges()
	{
        if (bDisplayPowerByTexture)
        {
            // The cutoff is one minus the power fraction, so a longer drag lowers the cutoff.
            renderer.material.SetFloat("_Cutoff", 1f - (GetPower() / (cLane.GetLengthOfHitpointsArray() - 0.1f)));
        }
        else
        {
            renderer.material.color = cLane.GetInterpolatedColorOfPower(GetPower());
        }
	}

    private float GetPower()
    {
        // Only the vertical distance counts, in either direction. It is measured against half the
        // screen height using integer division, clamped to 0..1 and scaled to just under the table
        // length. Example: height 1080, drag of 270 pixels, 5 forces: 270/540 = 0.5, times 4.9
        // gives 2.45, which GetPowerAsInteger floors to index 2.
        float diff = Mathf.Abs(vMouseEnd.y-vMouseStart.y);

        diff /= ((Screen.height/2));
        diff = Mathf.Clamp(diff, 0.0f, 1.0f);

        return diff* (cLane.GetLengthOfHitpointsArray() - 0.1f);
    }


	private void CheckIfLaunchBegins()
	{
		if (CheckUserChargesBall())
		{
            UpdatefMouseStart();
            bLaunching = true;
            
            Screen.lockCursor = false;
		}
        
	}

	private void CheckIfLaunchHappens()
	{
        UpdatefMouseEnd();
            
		ApplyPowerChanges();
		
		if(CheckUserStartedLaunch())
		{
			LaunchBall();
            // Reset after the launch clears bLaunching and locks the cursor again.
            Reset();
		}
	}
	
	private void LaunchBall()
	{
		var tempGO = Instantiate(goPaperBallPrefab, transform.position, Quaternion.identity) as GameObject;
        tempGO.tag = "paperball";
        tempGO.rigidbody.velocity = Vector3.zero;                                               //Add velocity to null, to prevent the unwanted bounce in forcemode.impulse
		tempGO.transform.parent=null;
        tempGO.rigidbody.AddForce(transform.right * cLane.GetForceToThrowBall(GetPowerAsInteger()), ForceMode.Impulse);
	}

	private void CheckIfAllComponentsAreGo()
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

        if (gameObject.GetComponent("Aim_MouseMovement"))
		{
            cAimMouse = gameObject.GetComponent("Aim_MouseMovement") as Aim_MouseMovement;
		}
		else
		{
            Debug.Log(name + " HAS NO Aim_MouseMovement!!!");
            cAimMouse = gameObject.AddComponent("Aim_MouseMovement") as Aim_MouseMovement;
		}
	}

    private bool CheckUserStartedLaunch()
    {
		return (Input.GetKeyUp(KeyCode.Space) || Input.GetMouseButtonUp(0));
    }
    
    private bool CheckUserChargesBall()
    {
		return (Input.GetKeyDown(KeyCode.Space ) || Input.GetMouseButtonDown(0));
    }

    private void AllowMouse(bool bAllow)
    {
        cAimMouse.SetActive(bAllow);
        cAimMouse.Reset();
    }
    private void UpdatefMouseEnd()
    {
        vMouseEnd = Input.mousePosition;
    }

    private void UpdatefMouseStart()
    {
        vMouseStart = Input.mousePosition;
    }

    void OnDrawGizmos()
    {
    }
}
