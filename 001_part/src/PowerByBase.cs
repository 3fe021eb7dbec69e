/*
 * Base for the ball-power input schemes. It runs an idle/charging state machine on bLaunching.
 * While idle, it resets every frame, which calls AdditionalInitialization again, and waits for
 * CheckUserChargesBall. While charging, it updates the subclass, shows the cutoff on the launcher,
 * and, on CheckUserStartedLaunch, either cancels or fires. Subclasses fill in only the virtual
 * hooks. Power is read from the subclass and turned into a lane index; the lane container turns
 * that index into a launch force.
 */
using System.Collections;

using UnityEngine;

public class PowerByBase : BaseGameplayObject
{
	protected bool bLaunching;

	private LaneDataContainerLinear cLane;

	protected Aim_MouseMovement cAimMouse;

	public float fDelay;

	public bool isBallDelayOver;

	protected float fTimeOfLastStart;

	private bool bhasSetDelayEvent;

	private ReportToSessionManager rtsmReport;

	private bool isInstanciated;

	private int currentLane;

	private BallLauncher ballLauncher;

	protected bool bUpperHalf = true;

	private bool isProxyBallActive = true;

	protected override void CreateMyAssets()
	{
		this.fTimeOfLastStart = Time.time - this.fDelay;
		this.isBallDelayOver = true;
		base.CreateMyAssets();
		this.fTimeOfLastStart = Time.time - 1f;
		// The BallLauncher is fetched from this same object and is never added here. Reset,
		// UpdatebActive and GetDelayIsOver all use it.
		this.ballLauncher = base.GetComponent<BallLauncher>();
		if (base.gameObject.GetComponent("LaneDataContainerLinear"))
		{
			this.cLane = (base.gameObject.GetComponent("LaneDataContainerLinear") as LaneDataContainerLinear);
		}
		else
		{
			Debug.Log(base.name + " HAS NO LaneDataContainerLinear!!!");
			// A missing lane container or aim component is added so that later calls find it.
			this.cLane = (base.gameObject.AddComponent("LaneDataContainerLinear") as LaneDataContainerLinear);
		}
		if (base.gameObject.GetComponent("Aim_MouseMovement"))
		{
			this.cAimMouse = base.gameObject.GetComponent<Aim_MouseMovement>();
		}
		else
		{
			Debug.Log(base.name + " HAS NO Aim_MouseMovement!!!");
			this.cAimMouse = base.gameObject.AddComponent<Aim_MouseMovement>();
		}
		this.rtsmReport = base.gameObject.AddComponent<ReportToSessionManager>();
		this.AdditionalInitialization();
		this.isInstanciated = true;
	}
	
	public bool GetHasBeenInstanciated()
	{
		return this.isInstanciated;
	}

	protected override void GoForUpdate()
	{
		this.UpdatebActive();
		if (this.bLaunching)
		{
			this.CheckIfLaunchHappens();
		}
		else
		{
			// Runs every idle frame, so the subclass power state is reinitialised before each new
			// charge.
			this.Reset();
			this.CheckIfLaunchBegins();
		}
	}

	public override void Reset()
	{
		this.bLaunching = false;
		this.AdditionalInitialization();
		this.ballLauncher.ApplyPowerChanges(this.GetCutOff());
	}

	protected override void ResetUpdate()
	{
		Screen.lockCursor = false;
		this.bLaunching = false;
		this.SetActive(this.ballLauncher.GetIsMeActive());
		if (this.GetIsMeActive())
		{
			this.AdditionalInitialization();
		}
	}
	
	public bool GetIsProxyBallActive()
	{
		return this.isProxyBallActive;
	}

	public void SetIsProxyballActive(bool isActive)
	{
		this.isProxyBallActive = isActive;
	}

	private void UpdatebActive()
	{
		this.bActive = this.ballLauncher.GetIsMeActive();
	}

	private void CheckIfLaunchBegins()
	{
		// bhasSetDelayEvent makes DelayOver report once per cycle; it is cleared after each
		// release.
		if (this.GetDelayIsOver() && !this.bhasSetDelayEvent)
		{
			this.rtsmReport.Report(GameEvent.DelayOver, 0);
			this.bhasSetDelayEvent = true;
		}
		if (this.CheckUserChargesBall())
		{
			this.bLaunching = true;
			this.ActionsToDoWhenUserPreparesLaunch();
		}
	}

	private void CheckIfLaunchHappens()
	{
		this.UpdateWhileLaunchIsPrepared();
		this.ballLauncher.ApplyPowerChanges(this.GetCutOff());
		// Releasing before the launcher's delay is over cancels the charge without firing.
		if (this.CheckUserStartedLaunch() && !this.GetDelayIsOver())
		{
			this.bLaunching = false;
			this.bhasSetDelayEvent = false;
			this.ResetDelay();
			this.ResetAfterLaunch();
		}
		if (this.CheckUserStartedLaunch() && this.GetDelayIsOver())
		{
			// Flooring keeps the lane in range because the subclasses keep power below lane count
			// minus 0.1. Example: 3 lanes gives at most 2.9, so lane 2.
			this.currentLane = this.GetPowerAsInteger();
			this.ballLauncher.LaunchBall(this.cLane.GetForceToThrowBall(this.currentLane));
			this.bLaunching = false;
			this.bhasSetDelayEvent = false;
			this.ResetDelay();
			this.ResetAfterLaunch();
		}
	}

	public int GetCurrentLane()
	{
		return this.currentLane;
	}
	
	protected virtual void AdditionalInitialization()
	{
	}

	protected virtual bool CheckUserStartedLaunch()
	{
		return false;
	}

	protected virtual bool CheckUserChargesBall()
	{
		return false;
	}

	protected virtual void ActionsToDoWhenUserPreparesLaunch()
	{
	}

	protected virtual void UpdateWhileLaunchIsPrepared()
	{
	}

	protected virtual void AdditionalReset()
	{
	}

	protected virtual void ResetAfterLaunch()
	{
	}
	
	protected int GetPowerAsInteger()
	{
		return (int)Mathf.Floor(this.GetPower());
	}
	
	protected int GetNumberOfLanes()
	{
		return this.cLane.GetLengthOfHitpointsArray();
	}
	
	protected virtual float GetCutOff()
	{
		return 0f;
	}
	
	protected virtual float GetPower()
	{
		return 0f;
	}
	
	public IEnumerator SetBallDelayIsOver(bool delayOver)
	{
		if (delayOver)
		{
			this.rtsmReport.Report(GameEvent.EnableBallRender, 0);
			// Waits 1 second before storing. This sets only this object's field; GetDelayIsOver
			// reads the launcher's flag.
			yield return new WaitForSeconds(1f);
		}

		print(isBallDelayOver);
		this.isBallDelayOver = delayOver;
		yield break;
	}

	public bool GetDelayIsOver()
	{
		return this.ballLauncher.GetDelayIsOver();
	}

	private void ResetDelay()
	{
		this.fTimeOfLastStart = Time.time;
	}
	
	protected void ResetMouseCursor()
	{
		// Locking and unlocking at once puts the pointer in the screen centre, then frees it.
		Screen.lockCursor = true;
		Screen.lockCursor = false;
	}

	protected void LockMouseCursorHorizontalPosition(bool bLock)
	{
		// Turns off horizontal aiming on the Aim_MouseMovement component.
		this.cAimMouse.bLockHorizontal = bLock;
	}
}
