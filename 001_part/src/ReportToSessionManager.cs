using UnityEngine;

public class ReportToSessionManager : MonoBehaviour
{

	
		private SessionManager goSessionManager = null;

	
		void Start () 
		{	
			goSessionManager = FindObjectOfType (typeof (SessionManager)) as SessionManager;
		}

		
	
		public void Report(GameEvent t_enumGameEvent, int t_score)
		{
			if (goSessionManager) {
			goSessionManager.ReportToMe (t_enumGameEvent, t_score);
			
			} else {
				
				Debug.LogWarning("No Sessionmanager in scene");
				
			}
		
		}
		
		public void StopTyping()
		{
			if (goSessionManager) {
			
				goSessionManager.StopTyping();
			} 
		}
		
		public void StartTyping()
		{
			if (goSessionManager) {
				
				goSessionManager.StartTyping();
			} 
		}
	
		public void Report(GameEvent t_enumGameEvent, GameObject gameObject)
		{
			if (goSessionManager) {
			goSessionManager.ReportToMe (t_enumGameEvent, gameObject);

			} else {

				Debug.LogWarning("No Sessionmanager in scene");

			}

		}
	
	
	
		public void SaveDataIfWorthIt()
		{
			if (goSessionManager) {
						
				goSessionManager.SaveDataIfWorthIt();
			}
		}
		
	
	
		public bool GetIsSessionActive()
		{
			if (goSessionManager)
			return goSessionManager.IsSessionActive ();
			else
			return true;

		}
		
		
		
		void Update () 
		{
	
		}



}
