/*
 * Charges power by dragging the mouse up while Space or the left button is held, and fires on
 * release. The raw value is smoothed before use and reset after each launch. Horizontal aim is
 * unlocked after a launch.
 */
using UnityEngine;

public class PowerbyDragAndFreeMovement : PowerByBase
{
	private float fPower;
	
	private float fRealPower;
	
	private float dDeltapower = 0.1f;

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

	protected override void ActionsToDoWhenUserPreparesLaunch()
	{
	}

	protected override void ResetAfterLaunch()
	{
		this.fPower = 0f;
		this.LockMouseCursorHorizontalPosition(false);
	}

	protected override float GetPower()
	{
		// Each call moves the smoothed value 10% toward the raw one, and GetCutOff calls it too.
		// Example: 3 lanes, fPower 0.5 gives raw 1.45; from 0 the first call returns 0.145.
		return this.fRealPower = Mathf.Lerp(this.fRealPower, this.GetRawPower(), this.dDeltapower);
	}
	
	private float GetRawPower()
	{
		if (this.bLaunching)
		{
			// Mouse Y builds up only while charging, clamped to the range 0 to 1 before scaling.
			this.fPower += Input.GetAxis("Mouse Y") / 10f;
			this.fPower = Mathf.Clamp(this.fPower, 0f, 1f);
			return this.fPower * (this.GetNumberOfLanes() - 0.1f);
		}
		return 0f;
	}

	protected override float GetCutOff()
	{
		return 1f - this.GetPower() / (this.GetNumberOfLanes() - 0.1f);
	}
}
