/*
 * Sets power from built-up vertical mouse movement. The press and release come from Space or the
 * left mouse button.
 */
using UnityEngine;

public class PowerbyFreeMovement : PowerByBase
{
	private float fPower;
	
	protected override void AdditionalInitialization()
	{
		Screen.lockCursor = true;
	}

	protected override bool CheckUserStartedLaunch()
	{
		return Input.GetKeyUp(KeyCode.Space) || Input.GetMouseButtonUp(0);
	}

	protected override bool CheckUserChargesBall()
	{
		return Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0);
	}

	protected override void ResetAfterLaunch()
	{
	}
	
	protected override float GetPower()
	{
		// Builds up on every call, whether charging or not, and nothing resets it, so power
		// carries over between throws. Example: fPower 0.2 with 3 lanes gives 0.58, and the cutoff
		// is 0.8.
		this.fPower += Input.GetAxis("Mouse Y") / 10f;
		this.fPower = Mathf.Clamp(this.fPower, 0f, 1f);
		return this.fPower * (this.GetNumberOfLanes() - 0.1f);
	}

	protected override float GetCutOff()
	{
		return 1f - this.GetPower() / (this.GetNumberOfLanes() - 0.1f);
	}
}
