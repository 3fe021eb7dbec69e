/*
 * Fires paper balls and adds the power-input component chosen by the settings' control scheme.
 * CreateMyAssets adds the helper that gives access to settings, then picks the scheme. If no
 * scheme is found, GoForUpdate tries again every frame in place of the base update. LaunchBall
 * refuses to fire until SetBallDelayIsOver has set the delay flag to true.
 */
using System.Collections;

using UnityEngine;

public class BallLauncher : BaseGameplayObject
{
	public Powersource WhatKindOfPower;

	public GameObject goPaperBallPrefab;

	protected ReportToSessionManager rptsmReport;

	private BaseHelperObject baseHelper;

	private bool isBallDelayOver;


	protected override void GoForUpdate()
	{
		if (WhatKindOfPower == Powersource.None)
		{
			this.InitPower();
		}
		else
		{
			base.GoForUpdate();
		}
	}
	
	protected override void CreateMyAssets()
	{
		this.isBallDelayOver = true;
		base.CreateMyAssets();
		// Clears the scheme so that InitPower decides it. If the settings are null, or their
		// scheme is None, the value stays None and GoForUpdate keeps retrying.
		this.WhatKindOfPower = Powersource.None;
		// Must be added before InitPower, which reads settings through it.
		this.baseHelper = base.gameObject.AddComponent<BaseHelperObject>();
		this.InitPower();
		this.rptsmReport = base.gameObject.AddComponent<ReportToSessionManager>();
	}
	
	public void InitPower()
	{
		if (this.baseHelper.GetSettingsData() != null)
		{
			this.WhatKindOfPower = this.baseHelper.GetSettingsData().ControlScheme;
			if (this.WhatKindOfPower == Powersource.PowerbyDragAndFreeMovement)
			{
				base.gameObject.AddComponent<PowerbyDragAndFreeMovement>();
			}
			else if (this.WhatKindOfPower == Powersource.PowerbyHoldAndSinus)
			{
				base.gameObject.AddComponent<PowerbyHoldAndSinus>();
			}
			else if (this.WhatKindOfPower == Powersource.PowerbyHoldAndLoop)
			{
				base.gameObject.AddComponent<PowerbyHoldAndLoop>();
			}
			else if (this.WhatKindOfPower == Powersource.PowerbyFreeMovement)
			{
				base.gameObject.AddComponent<PowerbyFreeMovement>();
			}
		}
	}
	
	public IEnumerator SetBallDelayIsOver(bool delayOver)
	{
		if (delayOver)
		{
			this.rptsmReport.Report(GameEvent.EnableBallRender, 0);
			// When the delay ends, yields once before setting the flag; a false value is stored at
			// once.
			yield return new WaitForSeconds(0f);
		}
		this.isBallDelayOver = delayOver;
		yield break;
	}

	public bool GetDelayIsOver()
	{
		return this.isBallDelayOver;
	}

	public void LaunchBall(float fForce)
	{
		if (!this.GetDelayIsOver())
		{
			return;
		}
		GameObject paperBall = UnityEngine.Object.Instantiate(this.goPaperBallPrefab, base.transform.position, Quaternion.identity) as GameObject;
		paperBall.tag = "paperball";
		paperBall.rigidbody.velocity = Vector3.zero;
		paperBall.transform.parent = null;
		// Tilts the ball 25 degrees about x from the launcher's orientation, then pushes along the
		// ball's own right axis.
		paperBall.transform.rotation = Quaternion.Euler(base.transform.rotation.eulerAngles + new Vector3(25f, 0f, 0f));
		// VelocityChange uses fForce as a change in speed, whatever the ball's mass.
		paperBall.rigidbody.AddForce(paperBall.transform.right * fForce, ForceMode.VelocityChange);
		this.rptsmReport.Report(GameEvent.BallShot, 0);
	}
	
	public void ApplyPowerChanges(float fCutoff)
	{
		// Callers pass 1 minus the power fraction, so higher power gives a lower cutoff.
		base.renderer.material.SetFloat("_Cutoff", fCutoff);
	}
}
