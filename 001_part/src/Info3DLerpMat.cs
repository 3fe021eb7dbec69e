/*
 * Drives a material's _Cutoff from the quest time limit on every update. In normal games the value
 * falls from 1 to 0 as time runs out; in endless games it rises from 0 to 1. In endless mode the
 * object is also mirrored on x.
 */
using UnityEngine;

public class Info3DLerpMat : BaseGUIReaderObject {

	
	private float percentage;
	float maxTime;
	private SessionPlayerData tSessionPlayerData;
	
	bool bIsEndlessGame;
	
	public Info3DLerpMat() : base()
	{
		
	}
	
	void UpdatePercentage()
	{
		// The elapsed time is rounded by the helper before it is compared with the limit.
		float timePassed =  baseHelper.GetFixedFloatsTwoCharactersAfterComma(tSessionPlayerData.GetTimePassedSinceStartup());
		if (bIsEndlessGame){
			if (timePassed < maxTime)
			{
				percentage = timePassed/maxTime;
			}
			else
			{
				percentage = 1.0f;
			}
		}else{
			if(timePassed < maxTime)
			{
				// With maxTime 60 and 15 seconds passed, the cutoff is 1 − 0.25 = 0.75.
				percentage = (1.0f - (timePassed/maxTime));
			}
			else
			{
				percentage = 0;
			}
		}
		// A NaN ratio is replaced with 0 before it reaches the shader.
		if(float.IsNaN(percentage))
		{
			percentage = 0;
		}
	}

	public override void RenewContent()
	{
		if(renderer != null && GetIsMeActive())
		{
			ChangeMaterialByFloat(percentage);
		}
	}
	private void ChangeMaterialByFloat(float t)
	{
		renderer.material.SetFloat("_Cutoff", t);
	}
	
	public override void SetActive(bool t_bActive)
	{
		base.SetActive(t_bActive);
	}
	
	protected override void GoForUpdate()
	{
		base.GoForUpdate();
		
		UpdatePercentage();
		RenewContent();
	}
	
	protected override void CreateMyAssets()
	{
		base.CreateMyAssets();
		
		renderer.enabled = GetIsMeActive();
		
		bIsEndlessGame = SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame();
		
		tSessionPlayerData = GameObject.FindObjectOfType(typeof(SessionPlayerData)) as SessionPlayerData;
		maxTime  = baseHelper.GetQuestData().TimeMaxTime;
		
		if (bIsEndlessGame)
		{
			Vector3 tTransform= transform.localScale;
			// Negating the x scale mirrors the object horizontally in endless games.
			tTransform.x *= -1f;
			transform.localScale = tTransform;
		}
		
		
		UpdatePercentage();
		RenewContent();
	}

}
