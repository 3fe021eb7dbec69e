/*
 * Power swings as the absolute sine of a phase that advances while the button is held. Players
 * release near a peak to reach the far lanes. The phase is reset during idle frames.
 */
using UnityEngine;

public class PowerbyHoldAndSinus : PowerByBase
{	
	public float fPowerStepSize = 0.015f;

	private float fPowerStepSizeOverSecondLane;
	
	private float cfPowerSinus;

	protected override void AdditionalInitialization()
	{
		this.fPowerStepSizeOverSecondLane = this.fPowerStepSize * 3f;
		Screen.lockCursor = true;
		this.cfPowerSinus = 0f;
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
		if (this.bLaunching)
		{
			// The phase speeds up as power rises. Example: at power 0 and 60 fps, each frame adds
			// 0.015 × 1.25 × (1/60) × 30 ≈ 0.0094.
			this.cfPowerSinus += this.fPowerStepSize * (this.GetPower() + 1.25f) * Time.deltaTime * 30f;
		}
	}
	
	protected override float GetPower()
	{
		// Abs keeps power between 0 and lane count minus 0.1.
		return Mathf.Abs(Mathf.Sin(this.cfPowerSinus) * (this.GetNumberOfLanes() - 0.1f));
	}

	protected override float GetCutOff()
	{
		return 1f - this.GetPower() / (this.GetNumberOfLanes() - 0.1f);
	}
}
