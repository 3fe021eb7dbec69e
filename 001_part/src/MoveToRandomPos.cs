/*
 * Moves this object between PossibleBinPos spots handed out by RandomBinPosManager. Start copies
 * the manager's random or linear mode and reads from XmlDataManager whether the current quest
 * moves the bin and whether it does so automatically. Without an XmlDataManager the component
 * destroys itself. When movement is on, the bin moves at once. Update then requests a new spot
 * each time delayToSwitchPos seconds pass after arrival, while automatic moving is set. A
 * coroutine glides the bin there, then re-enables its collider and restarts the switch timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveToRandomPos : MonoBehaviour 
{
	private bool isBinMovingForThisLevel;
	private bool bArrived = true;
	private RandomBinPosManager randomPosManager; 
	private Transform bin;
	private int lastPosNbr;
	public int newPosNbr;
	public float moveTime = 1;
	private PossibleBinPos currentBinPos;
	
	private bool isRandomlyMoving = true;
	private bool isAutomaticallyMoving;
	
	private float lastSwitch;
	

	void Start () 
	{		
		// Only kept when no manager exists; otherwise both indices become the bounds-fixed
		// newPosNbr.
		lastPosNbr = newPosNbr-1;
		
		
		
		XmlDataManager tmpXmlData = FindObjectOfType (typeof (XmlDataManager)) as XmlDataManager;
		randomPosManager = FindObjectOfType (typeof (RandomBinPosManager)) as RandomBinPosManager;
		
		//only take data from manager from zero
		if (randomPosManager) {
			
			


			isRandomlyMoving = randomPosManager.isRandomlyMoving;			
			
			newPosNbr = hlp.FixOutOfBounds (newPosNbr, randomPosManager.GetPossibleBinPosLength () - 1);
			lastPosNbr = newPosNbr;
			
		}
		
		//get the data from manager for the bin to know when the position should be moved
		if (tmpXmlData != null) {
			
			
			
			Quest m_tempQuest = tmpXmlData.GetQuestInLevel (SingletonBootstrap.GetSingletonTransit().GetQuest(), SingletonBootstrap.GetSingletonTransit().GetLevel());
			isBinMovingForThisLevel = m_tempQuest.BinMoveActive;
			isAutomaticallyMoving = m_tempQuest.BinMoveAutomatic;			
		
		}		else {
			
			isBinMovingForThisLevel = false;
			
			// Destroy takes effect after this frame, so the rest of Start still runs, but the flag
			// is false and no move starts.
			Destroy (this);
		}		
		
		
		
		
		//get the position and move it if it should move
		if (isBinMovingForThisLevel) {
			
			bin = gameObject.transform;
			
			SetNewBinPosition();
			
			lastSwitch = Time.time;
		}	
	
	}
	
	
	
	
	
	public void SetNewBinPosition()
	{		
		
	
		if (!isBinMovingForThisLevel)
			return;
		
	
		if (randomPosManager == null)
			return;
		
		
		if(randomPosManager.GetPossibleBinPosLength() < 1)
			return;
		
	
		//select the new position and indicate that it is occupied		
		if( isRandomlyMoving == true )
		{
			// The previous index is passed so the manager can skip it and free it while occupying
			// the new spot.
			newPosNbr = randomPosManager.GetNextRandomBinPos (lastPosNbr);
			randomPosManager.OccupyBinPos(lastPosNbr, newPosNbr);
		}
		else
		{					
			newPosNbr = randomPosManager.GetNextLinearBinPos (lastPosNbr);
			randomPosManager.OccupyBinPos(lastPosNbr, newPosNbr);
		}
		
				
		
						
		//remember the last position and start the moving towards the new position!
		currentBinPos = randomPosManager.GetPossibleBinPos (newPosNbr);
		lastPosNbr = newPosNbr;						
		
		// Keeps CheckForSwitch false until the coroutine reaches the target.
		bArrived = false;
		StartCoroutine ( MoveBinTowardsNewPos(currentBinPos.gameObject.transform.position) );
		
		
	}
	
	
	
	
	
	private IEnumerator MoveBinTowardsNewPos(Vector3 newPos)
	{												
			while(gameObject.transform.position != newPos)
			{				
					// Movement pauses whenever timeScale is not exactly 1. MoveTowards lands
					// exactly on the target, which ends the loop.
					if(Time.timeScale == 1)
					{
						gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, newPos, moveTime * Time.deltaTime);
					}
				
					yield return null;
			}
			
	
			// Requires a collider on this object.
			gameObject.collider.enabled = true;

			bArrived = true;

			lastSwitch = Time.time;
	}
	
	
	
	public bool GetIsEndlessGame()
	{
		return isBinMovingForThisLevel;
	}
	
	
	
	private bool CheckForSwitch()
	{
		// Example: delay 1 and arrival at t = 5 allow a switch once Time.time passes 6.
		if(bArrived && lastSwitch + randomPosManager.delayToSwitchPos < Time.time)
		{
			return true;
		}
		return false;
	}
	
	
	
	public bool GetRandomMoving()
	{
		return isRandomlyMoving;
	}
	
	
	
	public bool GetAutomaticMoving()
	{
		return isAutomaticallyMoving;
	}
	
	
	
	void Update()
	{			
		//automatically switch to a new random position
		if( randomPosManager != null && isBinMovingForThisLevel && isAutomaticallyMoving && randomPosManager.delayToSwitchPos >= 0 )
		{
			if( CheckForSwitch() )
			{					
				SetNewBinPosition();
			}
		}		
	}

}
