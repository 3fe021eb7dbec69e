/*
 * Forwards score and object events, typing start and stop, and save requests to the SessionManager
 * found in Start. Without one, the Report overloads log a warning and the other calls do nothing.
 */
using UnityEngine;

public class ReportToSessionManager : MonoBehaviour
{

	
		private SessionManager sessionManager = null;

	
		void Start () 
		{	
			// Calls made before Start runs see no manager.
			sessionManager = FindObjectOfType (typeof (SessionManager)) as SessionManager;
		}

		
	
		public void Report(GameEvent t_enumGameEvent, int t_score)
		{
			if (sessionManager) {
			sessionManager.ReportToMe (t_enumGameEvent, t_score);
			
			} else {
				
				Debug.LogWarning("No Sessionmanager in scene");
				
			}
		
		}
		
		public void StopTyping()
		{
			if (sessionManager) {
			
				sessionManager.StopTyping();
			} 
		}
		
		public void StartTyping()
		{
			if (sessionManager) {
				
				sessionManager.StartTyping();
			} 
		}
	
		public void Report(GameEvent t_enumGameEvent, GameObject gameObject)
		{
			if (sessionManager) {
			sessionManager.ReportToMe (t_enumGameEvent, gameObject);

			} else {

				Debug.LogWarning("No Sessionmanager in scene");

			}

		}
	
	
	
		public void SaveDataIfWorthIt()
		{
			if (sessionManager) {
						
				sessionManager.SaveDataIfWorthIt();
			}
		}
		
	
	
		/// <summary>
		/// Reports an active session when no manager exists.
		/// </summary>
		public bool GetIsSessionActive()
		{
			if (sessionManager)
			return sessionManager.IsSessionActive ();
			else
			return true;

		}
		
		
		
		void Update () 
		{
	
		}



}
