/*
 * Keeps one session's counters: balls, hits, misses, hits removed by resets, reward, win flag and
 * timing. Every thrown ball should end as a hit, a miss or a deleted hit, and AreAllBallsArrived
 * compares that total with the ball count. In an endless game each hit adds iTimeBonusAmount
 * seconds, which pushes the reported start time later. GetScore returns the current hit count, not
 * iScore.
 */
using UnityEngine;

public class SessionPlayerData : MonoBehaviour
{	
	
	
		//player  data
		private int iNumberOfBalls = 0;
		private int iNumberOfHit = 0;
		private int iNumberOfMiss = 0;
		private int iNumberOfDeletedHits = 0;
		private int iScore = 0;		
		
		private float iTimeBonusAmount = 2;
		private float iEndlessGameTimeBonus = 0;
		private float fTimeOfSessionStart = 0;
		private float fTimeAtStop = 0;
		
		private int iUserReward = 0; 
		
		private bool hitLastBall = false;
		
		private int iStreaklength = 0;
			
		private bool _hasWon = false;
		
		
		
		
		public bool HasPlayerWon()
		{
			return _hasWon; 
		}
		
		
		
		public void SetPlayerWon(bool status)
		{
			_hasWon = status;
		}

		
	
		//Timer
		public void StartTimer()
		{
		    fTimeOfSessionStart = Time.time;			
		}

		public void StopTimer()
		{
		    fTimeAtStop = Time.time;			
		}
		
		
		//Game interaction
		public bool AreAllBallsArrived()
		{
			return GetNumberOfBallsThatAlreadyHitAndMiss() >= GetNumberOfBalls();
		}
		
		
		
		/// <summary>
		/// Undoes one miss so the resolved total stays equal to the balls thrown.
		/// </summary>
		public void CorrectHitValueWhenMissedBallSuprisinglyHitsBin() // required if the bin moves and we get a surprised hit
		{
			iNumberOfMiss--;	
		}
		
		
		
		//Player data
		public void AddBall(bool bDidItHit, int t_iScore)
		{
			hitLastBall = bDidItHit;
			
		    ChangeNumberOfHitMiss(bDidItHit);
	    	AddScore(t_iScore);
		}
		
		
		
		public void AddBallToCounter()
		{
			iNumberOfBalls += 1;
		}
		
		
		
		public float GetAdditionalTimeFromEndlessGame()
		{
			return iEndlessGameTimeBonus;
		}
		
		
		
		/// <summary>
		/// Always adds one, whatever i is.
		/// </summary>
		public void AddToHitstreak(int i)
		{
			iStreaklength += 1;
		}
		
		public void ResetHitstreak()
		{
			hitLastBall = false;
		    // Moves the streak's hits to the deleted count, so the resolved total is unchanged.
		    // Example: 5 hits with a streak of 3 leave 2 hits and 3 more deleted.
		    iNumberOfHit -= iStreaklength;
            iNumberOfDeletedHits += iStreaklength;
			iStreaklength = 0;
			
		}
		
		
		
		public int GetCurrentStreakLength()
		{
			return iStreaklength;
		}

		
		public bool DidTheLastBallHit()
		{
			return hitLastBall;
		}
	
		//Set
		public void SetReward(int t_Reward)
		{
		    iUserReward = t_Reward;
		}
		
		//Get
	    public int GetNumberOfHits() { return iNumberOfHit; }
	    public int GetNumberOfDeletedHits() { return iNumberOfDeletedHits; }
	    public int GetNumberOfMisses() { return iNumberOfMiss; }
	    public int GetNumberOfBalls() { return iNumberOfBalls; }
	    public int GetNumberOfBallsThatAlreadyHitAndMiss() { return GetNumberOfHits() + GetNumberOfDeletedHits() + GetNumberOfMisses(); }
	    /// <summary>
	    /// Example: start 10 with two endless-game hits gives bonus 4 and start 14, so elapsed and
	    /// total times shrink by 4.
	    /// </summary>
	    public float GetStartTime() { return fTimeOfSessionStart + GetAdditionalTimeFromEndlessGame(); }
	    public float GetStopTime() { return fTimeAtStop; }
	    public int GetScore() { return GetNumberOfHits(); }
	    public int GetReward() { return iUserReward; }
		
		public float GetTimeItTook() 
		{ 
			return (GetStopTime() - GetStartTime());
		}
		
		public float GetTimePassedSinceStartup() { return Time.time - GetStartTime(); }
	
	
	   
	    public void ResetToZeroHits()
	    {
            iScore = 0;
            // All current hits become deleted hits, keeping the resolved total intact.
            iNumberOfDeletedHits += iNumberOfHit;
            iNumberOfHit = 0;
			
	    }
	
	
	
	    private void ChangeNumberOfHitMiss(bool bHit)
	    {
	       	if (bHit)
			{
	   	    	iNumberOfHit++;
				
				// The endless flag comes from the transit singleton.
				if (SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame()) 
				{
											
					iEndlessGameTimeBonus = iEndlessGameTimeBonus + iTimeBonusAmount;
				}
			}
	    	else
	    	    iNumberOfMiss++;
	    }
	
	    private void AddScore(int t_iScore)
	    {
	        iScore += t_iScore;    
	    }
}
