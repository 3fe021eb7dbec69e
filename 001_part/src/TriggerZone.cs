/*
 * Scores a paper ball that stays in this trigger and drives the bin's stand-up and fall-down
 * animations. CreateMyAssets adds a ReportToSessionManager and, for Hit zones only, creates the
 * normal and endless score popups, keeping only the one for the current mode. OnTriggerStay
 * handles each ball once through its bTriggeredZone flag. PlayerHitMe then plays the popup, stops
 * any MoveToLoop and reports the hit and points. Non-Hit zones do nothing in OnTriggerStay and
 * differ only in their gizmo.
 */
using System.Collections.Generic;
using UnityEngine;
 
public class TriggerZone : BaseGameplayObject
{
	public GameObject TextEffectPrefabNormal, TextEffectPrefabEndless;
	private GameObject goScore, goScoreEndless;
	
	public int iPoints = 1;
	
	public GameEvent EventToReport;
    private GameObject goTextPopUpOwner;

    private ReportToSessionManager rtscmReport;

	// Darf sich bei EventToReport.Hit aendern, ist die Position im Array
	private int position;
	// Beim Ziel hinzufügen, zum wiederfinden welches Ziel in der Sequenz vorher kam
	private int lastPosition;
    private float fLastHitTime;

    public float fDelayToBeHitAgain = 1f;
	
	// reset flag, only once down and up place possible
	private bool bWasHit;
	
    private Vector3 endPos;

    protected override void CreateMyAssets()
    {
        base.CreateMyAssets();
		
		// sicherheitspruefung, sollte aus dem editor resettet werden
		transform.eulerAngles = Vector3.zero;
		
        rtscmReport = gameObject.AddComponent("ReportToSessionManager") as ReportToSessionManager;
        UpdateEndPos();

        if (EventToReport != GameEvent.Hit)
            return;

        goScore = Instantiate(TextEffectPrefabNormal, transform.position, Quaternion.identity) as GameObject;
        goScoreEndless = Instantiate(TextEffectPrefabEndless, transform.position, Quaternion.identity) as GameObject;

        goScore.transform.parent = transform;
        goScoreEndless.transform.parent = transform;

        // After parenting, each reference moves to the prefab's first child, whose animation and
        // renderer are used later. Each prefab therefore needs at least one child.
        goScore = goScore.transform.GetChild(0).gameObject;
        goScoreEndless = goScoreEndless.transform.GetChild(0).gameObject;

        // Only the popup for the current mode stays active, and it starts with its renderer
        // hidden.
        if (SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame())
        {
            goScore.SetActiveRecursively(false);
            goScoreEndless.renderer.enabled = false;
        }
        else
        {
            goScoreEndless.SetActiveRecursively(false);
            goScore.renderer.enabled = false;
        }
    }

    /// <summary>
    /// endPos, four units above the zone, is read only by OnDrawGizmos. PlayerHitMe refreshes it
    /// because the bin can move.
    /// </summary>
    private void UpdateEndPos()
    {
        endPos = transform.position;
        endPos.y += 4;
    }

    private void OnTriggerStay(Collider t_Collider)
    {
		PaperBall	ball = t_Collider.gameObject.GetComponent<PaperBall>();
		
        if (ball != null && CheckDelay())
        {
            if (EventToReport == GameEvent.Hit)
            {
                // bTriggeredZone keeps a ball that stays inside for many frames from scoring more
                // than once.
                if (!ball.bTriggeredZone)
                {
                    ball.ReactToGameEvent(EventToReport);
					ball.bTriggeredZone = true;

                    PlayerHitMe();

                    // after a hit, should the bin move?
                    if (EventToReport == GameEvent.Hit
                        && gameObject.GetComponent<MoveToRandomPos>()
                        && !gameObject.GetComponent<MoveToRandomPos>().GetAutomaticMoving())
                    {
                        gameObject.GetComponent<MoveToRandomPos>().SetNewBinPosition();
                    }
                }
            }
        }
    }

    private void PlayerHitMe()
    {
        if (EventToReport == GameEvent.Hit)
        {
            UpdateEndPos();

            if (SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame())
                goScoreEndless.animation.Play();
            else
                goScore.animation.Play();

            MoveToLoop mtl = GetComponent<MoveToLoop>();
            if (mtl != null)
                mtl.bActive = false;

            // Reports the hit twice, once with this object and once with the point value.
            rtscmReport.Report(EventToReport, gameObject);
            rtscmReport.Report(EventToReport, iPoints);
        }

    }

    private void OnDrawGizmos()
    {
        if (EventToReport == GameEvent.Hit)
        {
            Gizmos.DrawIcon(transform.position, "papergoal.png");
            Gizmos.DrawLine(transform.position, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z));
            Gizmos.DrawLine(new Vector3(transform.position.x, transform.position.y + 3, transform.position.z), new Vector3(endPos.x, endPos.y, transform.position.z));
        }
        else
            Gizmos.DrawIcon(transform.position, "nopaperball.png");
    }

    private bool CheckDelay()
    {
        return true;
    }

	public void SetPosition(int pos)
	{
		position = pos;
	}
	
	public int GetPosition()
	{
		return position;
	}
	
	public void SetLastPosition(int lastPos)
	{
		lastPosition = lastPos;
	}
	
	public int GetLastPosition()
	{
		return lastPosition;
	}
	
	/// <summary>
	/// Runs once until ActivateAfterHitObjectOnceWasReset clears bWasHit, and only for Hit zones.
	/// It takes the first child with an Animation, loads BinStandUp from Resources if that clip is
	/// missing, and plays it after 0.25 seconds. Setting counter to childCount stops the loop after
	/// that child.
	/// </summary>
	public void DeactivateAfterHitObjectOnce()
	{
		if(bWasHit == false)
		{
			if(EventToReport == GameEvent.Hit)
			{
			bWasHit = true;
			for(int counter=0; counter<transform.childCount; counter++) {
	        	if(transform.GetChild(counter).gameObject.GetComponent<Animation>())
				{
					Animation curAnim = transform.GetChild(counter).gameObject.GetComponent<Animation>();
					if(!curAnim.GetClip("BinStandUp"))
					{
						curAnim.AddClip(Resources.Load("AnimationClips/BinStandUp") as AnimationClip,"BinStandUp");
					}
					StartCoroutine(Deactivate(curAnim));
					
					counter = transform.childCount;
				}
    		}
		}
		}
	}
	private System.Collections.IEnumerator Deactivate(Animation a)
	{
		yield return new WaitForSeconds(0.25f);
		
		a.Play("BinStandUp",PlayMode.StopSameLayer);
	}
	
	/// <summary>
	/// Mirrors DeactivateAfterHitObjectOnce: it acts only if bWasHit is set, clears the flag and
	/// plays BinFallDown on the first animated child after the same delay.
	/// </summary>
	public void ActivateAfterHitObjectOnceWasReset()
	{
		if(bWasHit == true)
		{
			if(EventToReport == GameEvent.Hit)
			{
			bWasHit = false;
			for(int counter=0; counter<transform.childCount; counter++) {
	        	if(transform.GetChild(counter).gameObject.GetComponent<Animation>())
				{
					Animation curAnim = transform.GetChild(counter).gameObject.GetComponent<Animation>();
					if(!curAnim.GetClip("BinFallDown"))
					{
						curAnim.AddClip(Resources.Load("AnimationClips/BinFallDown") as AnimationClip,"BinFallDown");
					}
					 StartCoroutine(Activate(curAnim));
					
					counter = transform.childCount;
				}
    		}
		}
		}
	}
	private System.Collections.IEnumerator Activate(Animation a)
	{
		yield return new WaitForSeconds(0.25f);
		
		a.Play("BinFallDown",PlayMode.StopSameLayer);
	}
}
