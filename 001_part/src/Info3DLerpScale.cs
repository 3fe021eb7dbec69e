/*
 * Changes the object's x scale with the quest timer. In normal games it grows from zero toward
 * full width as time passes; in endless games it shrinks from full width toward zero. The first
 * nonzero x scale seen in GoForUpdate is kept as the full width.
 */
using UnityEngine;

public class Info3DLerpScale : BaseGUIReaderObject {

	
	private float percentage;
	float maxTime;
	private SessionPlayerData tSessionPlayerData;
	
	bool bIsEndlessGame;
	
	float oldScale;
	float newScale;
	
	public Info3DLerpScale() : base()
	{
		
	}
	
	void UpdatePercentage()
	{
		float timePassed =  baseHelper.GetFixedFloatsTwoCharactersAfterComma(tSessionPlayerData.GetTimePassedSinceStartup());
		if(bIsEndlessGame){
			if(timePassed < maxTime)
			{
				// With maxTime 60 and 45 seconds passed, the endless bar is 1 − 0.75 = 0.25 of
				// full width.
				percentage = 1-Mathf.Clamp01(timePassed/maxTime);
			}
			else
			{
				percentage = 0;
			}
		}else
		{
			if(timePassed < maxTime)
			{
				// The same 45 of 60 seconds gives 0.75 of full width in a normal game.
				percentage = Mathf.Clamp01(timePassed/maxTime);
			}
			else
			{
				percentage = 1.0f;
			}
		}
		if(float.IsNaN(percentage))
		{
			percentage = 0;
		}
	}

	public override void RenewContent()
	{
		// Scaling waits until GoForUpdate has captured a nonzero full width.
		if(GetIsMeActive() && oldScale != 0)
		{
			ChangeScaleByFloat(percentage);
		}
	}
	private void ChangeScaleByFloat(float t)
	{
		newScale = oldScale * percentage;
		Vector3 tmpScale = transform.localScale;
		tmpScale.x = newScale;
		transform.localScale = tmpScale;
	}
	
	public override void SetActive(bool t_bActive)
	{
		base.SetActive(t_bActive);
	}
	
	protected override void GoForUpdate()
	{
		base.GoForUpdate();
		// The full width is captured once; while the x scale is zero, it is read again on each
		// update.
		if(oldScale ==0){ oldScale = transform.localScale.x;}
		UpdatePercentage();
		RenewContent();
	}
	
	protected override void CreateMyAssets()
	{
		base.CreateMyAssets();
		
		bIsEndlessGame = SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame();
		
		tSessionPlayerData = GameObject.FindObjectOfType(typeof(SessionPlayerData)) as SessionPlayerData;
		maxTime  = baseHelper.GetQuestData().TimeMaxTime;
		
		UpdatePercentage();
		RenewContent();
	}

}
