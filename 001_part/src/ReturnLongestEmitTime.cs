/*
 * In Awake it keeps the largest particle maxEnergy found among this object and its children. It
 * starts from the inspector value of longestEmitTime, so a larger preset survives.
 */
using UnityEngine;

public class ReturnLongestEmitTime : MonoBehaviour 
{	
		public float longestEmitTime;
	
		private ParticleEmitter[] particles;
		
		

		void Awake () 
		{	
			particles = GetComponentsInChildren<ParticleEmitter>();
			CompareEmitTimes();
		}
		
		
		
		void CompareEmitTimes()
		{
			foreach (ParticleEmitter p in particles)
			{
				if(p.maxEnergy > longestEmitTime)
				{
					longestEmitTime = p.maxEnergy;
				} 
			}
		}	
		
		
		void Update () 
		{
	
		}
		
		
		
		public float GetLongestEmitTime()
		{
			return longestEmitTime;
		}
		
}
