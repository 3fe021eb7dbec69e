/*
 * While the button is held, power climbs by a fixed step each frame and wraps to zero past the
 * top. Releasing fires at the current value.
 */
using UnityEngine;

public class PowerbyHoldAndLoop : PowerByBase
{
	private float fPower;
	
	public float fPowerStepSize = 0.04f;
	
	protected override void AdditionalInitialization()
	{
		Screen.lockCursor = true;
		// Because the base resets each idle frame, every charge starts from zero.
		this.fPower = 0f;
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

	protected override void UpdateWhileLaunchIsPrepared()
	{
		this.ProcessPower();
	}

	protected override float GetPower()
	{
		return this.fPower;
	}
	
	protected override float GetCutOff()
	{
		return 1f - this.GetPower() / (this.GetNumberOfLanes() - 0.1f);
	}
	
	// Increases Power by adding the step size and resets power to 0 if maximum is reached
	private void ProcessPower()
	{
		this.fPower += this.fPowerStepSize;
		// Example: 3 lanes and step 0.04 take about 73 frames to pass 2.9 and wrap.
		if (this.fPower > this.GetNumberOfLanes() - 0.1f)
		{
			this.fPower = 0f;
		}
	}
}
