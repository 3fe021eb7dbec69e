/*
 * Polls an online highscore service and keeps the latest list, online status and ranking for the
 * highscore menus. Start finds or adds the HighscoreOnline component and subscribes four
 * listeners. Update then sends the list, status and place requests at most once every five
 * seconds, and only while guiManager exists and IsAccessGranted allows it. Each listener stores
 * its result and raises the shared has-data flag through GetReadyForDataAccess. Difficulty or time
 * changes, RequestReload and a name submission all go through ResetHasData, which clears that flag
 * and pulls the next poll forward.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighscoreOnlineManager : MonoBehaviour {

	private HighscoreOnline onlineHighscore;
	public List<PlayerFreeGameHighscores> highscoreData;
	
	private bool bHasData = false;
	private bool bHasDataIsOnline = false;
	/// <summary>
	/// Raised by GetReadyForDataAccess only while no data is flagged, so after a reset it goes from
	/// 0 to 1. GetOnlineListener forces it to 5 when offline.
	/// </summary>
	private int hasDataIndicator = 0;

	public bool bIsOnline = true;
	public bool bSavedSuccess = false;
	
	/// <summary>
	/// Realtime of the last poll. Starting at -10 lets the first check in Update pass at once,
	/// since -10 + 5 is below any realtimeSinceStartup.
	/// </summary>
	private float lastCheck = -10.0f;

	public int placeToday;
	public int placeAlltime;
	
	/// <summary>
	/// Set once a score is submitted. From then on, place replies no longer overwrite placeToday
	/// and placeAlltime, since nothing in this class clears it.
	/// </summary>
	private bool stopReloadingPlace = false;
	
	public int ScoreToCheckPlaceFor = 0;
	public bool bAllowNameSending = true;
	
	public HighscoreDifficulty hsDifficulty = HighscoreDifficulty.easy;
	public HighscoreTime hsPlacementTime = HighscoreTime.alltime;
	
	public string errorMessageForText = string.Empty;
	private GUIManager guiManager;
	
	// Use this for initialization
	void Start () {
		
		SetHighscoreToViewActualGoals();
		
		onlineHighscore = FindObjectOfType(typeof(HighscoreOnline)) as HighscoreOnline;

		//Checking for the HighscoreOnline script, with events and all.
		//If it's not there - adding it
		if(onlineHighscore == null)
		{
			onlineHighscore = gameObject.AddComponent<HighscoreOnline>();
		}
		
		
		
		onlineHighscore.OnSaveHighscoreReady += new HighscoreOnline.SaveEventHandler(SaveReadyListener);
		onlineHighscore.OnGetHighscoreReady += new HighscoreOnline.ListEventHandler(GetReadyListener);
		onlineHighscore.OnGetOnlineStatus += new HighscoreOnline.EventHandler(GetOnlineListener);
		onlineHighscore.OnGetPlaceReady += new HighscoreOnline.PlaceEventHandler(GetPlaceReadyListener);

		guiManager = FindObjectOfType(typeof(GUIManager)) as GUIManager;

	}
	
	/// <summary>
	/// Maps transit level 0, 1 and 2 to easy, medium and hard, and switches the view to today's
	/// list. Any other level leaves hsDifficulty unchanged.
	/// </summary>
	public void SetHighscoreToViewActualGoals()
	{
		if(SingletonBootstrap.GetSingletonTransit().GetLevel() == 0)
		{
			hsDifficulty = HighscoreDifficulty.easy;
		}
		else if(SingletonBootstrap.GetSingletonTransit().GetLevel() == 1)
		{
			hsDifficulty = HighscoreDifficulty.medium;
		}
		else if(SingletonBootstrap.GetSingletonTransit().GetLevel() == 2)
		{
			hsDifficulty = HighscoreDifficulty.hard;
		}

		hsPlacementTime = HighscoreTime.today;
	}
	
	
	/// <summary>
	/// Every listener calls this first. The first reply after a reset marks data as present, so any
	/// kind of reply, including a failure, counts as data.
	/// </summary>
	private void GetReadyForDataAccess()
	{
		if(!HasData()) {
			hasDataIndicator+=1;	
		}
		if(hasDataIndicator > 0){
			bHasData = true;
		}
	}
	
	// Receives the event status from the class
	// Only save menu gets changed, the others work with the retrieved data from the database
	private void SaveReadyListener(HighscoreSaveReturn e)
	{
		GetReadyForDataAccess();
		// A blacklist reply leaves bSavedSuccess as it was and, like an error, re-enables sending
		// so another name can be entered.
		if(e == HighscoreSaveReturn.success )
		{
			bSavedSuccess = true;
			SuccessfullSave();
		}
		else if(e == HighscoreSaveReturn.blacklist)
		{
			print ("dfdfdf");
			errorMessageForText = "#funny";
			bAllowNameSending = true;
		}
		else if(e == HighscoreSaveReturn.error)
		{
			bSavedSuccess = false;
			UnsuccessfullSave();
		}
	}
	
	// Save name events
	private void SuccessfullSave()
	{
		// reset the highscores, so that in
		// a view the current difficulty is showable
		SetHighscoreToViewActualGoals();
		
		(FindObjectOfType(typeof(SessionManager)) as SessionManager).StopTyping();

		if(guiManager != null)
		{
			guiManager.ChangeSingleMenuVisibility(MenuSetType.ModalBoxEnterName, false);
			guiManager.SetNewGuiToGoTo(MenuSetType.HighScoreMenuIngame, false);
		}
		
	}

	public void SetDifficulty(HighscoreDifficulty t)
	{
		print ("setdifficulty" + t);
		hsDifficulty = t;
		ResetHasData();
	}
	
	/// <summary>
	/// The order is easy, medium, hard, then back to easy, and CycleDifficultyBwd walks the same
	/// ring in reverse. Each change resets data so the new list is fetched on the next Update.
	/// </summary>
	public void CycleDifficultyFwd()
	{
		if(hsDifficulty == HighscoreDifficulty.easy)
		{
			hsDifficulty = HighscoreDifficulty.medium;
		}
		else if(hsDifficulty == HighscoreDifficulty.medium)
		{
			hsDifficulty = HighscoreDifficulty.hard;
		}
		else if(hsDifficulty == HighscoreDifficulty.hard)
		{
			hsDifficulty = HighscoreDifficulty.easy;
		}
		ResetHasData();
	}
	
	public void CycleDifficultyBwd()
	{
		if(hsDifficulty == HighscoreDifficulty.hard)
		{
			hsDifficulty = HighscoreDifficulty.medium;
		}
		else if(hsDifficulty == HighscoreDifficulty.medium)
		{
			hsDifficulty = HighscoreDifficulty.easy;
		}
		else if(hsDifficulty == HighscoreDifficulty.easy)
		{
			hsDifficulty = HighscoreDifficulty.hard;
		}
		ResetHasData();
	}
	
	public void CycleTimeFwd()
	{
		if(hsPlacementTime == HighscoreTime.alltime)
		{
			hsPlacementTime = HighscoreTime.yesterday;
		}
		else if(hsPlacementTime == HighscoreTime.yesterday)
		{
			hsPlacementTime = HighscoreTime.today;
		}
		else if(hsPlacementTime == HighscoreTime.today)
		{
			hsPlacementTime = HighscoreTime.alltime;
		}
		ResetHasData();
	}
	
	public void CycleTimeBwd()
	{
		if(hsPlacementTime == HighscoreTime.alltime)
		{
			hsPlacementTime = HighscoreTime.today;
		}
		else if(hsPlacementTime == HighscoreTime.today)
		{
			hsPlacementTime = HighscoreTime.yesterday;
		}
		else if(hsPlacementTime == HighscoreTime.yesterday)
		{
			hsPlacementTime = HighscoreTime.alltime;
		}
		ResetHasData();
	}
	
	private void UnsuccessfullSave()
	{
		errorMessageForText = "#error";
		bAllowNameSending = true;
	}
	
	private void GetReadyListener(List<PlayerFreeGameHighscores> e)
	{
		GetReadyForDataAccess();
		if(e!= null)
		{
			highscoreData = e;
		}
	}
	
	private void GetOnlineListener(bool e)
	{
		GetReadyForDataAccess();
		// The error text is cleared only when the online state flips, so a message survives while
		// the state stays the same.
		if(bIsOnline != e)
		{
			errorMessageForText = string.Empty;
		}
		bIsOnline = e;

		bHasDataIsOnline = true;
		
		
		// Offline forces the indicator to 5 and sets the no-connection key. This runs after
		// GetReadyForDataAccess, so data is already flagged.
		if(!e) {
			hasDataIndicator = 5;
			errorMessageForText = "#nocon";
		}
	}
		
	
	private void GetPlaceReadyListener(int _placeToday, int _placeAlltime)
	{
		GetReadyForDataAccess();
		if(!stopReloadingPlace)
		{
			placeAlltime = _placeAlltime;
			placeToday = _placeToday;
		}
	}
	
	public bool HasData() { return bHasData; }
	public bool HasDataIsOnline() { return bHasDataIsOnline; }
	
	private bool IsItTimeToGetData()
	{
		// Returns true once more than five seconds of unscaled realtime have passed since
		// lastCheck. For example, lastCheck 12.0 allows a poll only after 17.0.
		if(lastCheck + 5.0f < Time.realtimeSinceStartup)
		{
			return true;
		}
		return false;
	}
	// Update is called once per frame
	void Update () {
		
		if(guiManager == null)
		{
			return;
		}

		// checking
		if(IsItTimeToGetData() && onlineHighscore!= null && IsAccessGranted())
		{	
			print ("I GET THE DATA");
			// für place, um das nicht bei jedem game over auszuwerten
			// vor dem rücksetzen den neuen score berechnen
			SessionPlayerData sessionPlayerData = FindObjectOfType(typeof(SessionPlayerData)) as SessionPlayerData;
			// The current hit count is captured before the requests go out, so the place lookup
			// below ranks the score of the session in progress.
			if(sessionPlayerData) ScoreToCheckPlaceFor = sessionPlayerData.GetNumberOfHits();
			
			lastCheck = Time.realtimeSinceStartup;
			
			onlineHighscore.GetHighscoreList(DifficultyToInt(hsDifficulty), hsPlacementTime);
			onlineHighscore.GetOnlineStatus();

			onlineHighscore.GetPlaceByScore(DifficultyToInt(hsDifficulty), ScoreToCheckPlaceFor);
		}
	}
	
	/// <summary>
	/// In game, access needs one of the five listed menus and an endless game. Outside a game, only
	/// HighscoreMenu or InfoBoxEndless qualify.
	/// </summary>
	private bool IsAccessGranted()
	{

		// wenn ein highscore menu auftaucht oder wir im endless game sind, dann sind wir froh
		if(SingletonBootstrap.GetSingletonTransit().GetIsInGame())
		{
			if(guiManager.GetActualMenu() == MenuSetType.HighscoreMenu
				|| guiManager.GetActualMenu() == MenuSetType.HighScoreMenuIngame
				|| guiManager.GetActualMenu() == MenuSetType.InfoBox
				|| guiManager.GetActualMenu() == MenuSetType.InfoBoxEndless
				|| guiManager.GetActualMenu() == MenuSetType.IngameMenuEndResult)
			{
				if(SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame())
				{
					return true;
				}
			}
		}else{

			if(guiManager.GetActualMenu() == MenuSetType.HighscoreMenu
				|| guiManager.GetActualMenu() == MenuSetType.InfoBoxEndless)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Maps easy, medium and hard to 1, 2 and 3, and any other value to 0. CheckName sends level +
	/// 1, which lines levels 0 to 2 up with the same 1 to 3 numbering.
	/// </summary>
	private int DifficultyToInt(HighscoreDifficulty t)
	{
		if(t == HighscoreDifficulty.easy) return 1;
		if(t == HighscoreDifficulty.medium) return 2;
		if(t == HighscoreDifficulty.hard) return 3;
		return 0;
	}
	
	public int GetDifficulty()
	{
		return DifficultyToInt(hsDifficulty);	
	}
	
	public void RequestReload()
	{
		ResetHasData();
	}
	
	private void ResetHasData()
	{
		bHasData = false;
		hasDataIndicator = 0;
		
		OverrideDelayAndCheckInstantly();
	}
	
	public string GetNameByIndex(int index)
	{

		// Indices that hlp.IsIndexOutOfBounds rejects against the last index Count - 1 yield "-"
		// here and 0 in GetScoreByIndex.
		if( !hlp.IsIndexOutOfBounds(index, highscoreData.Count-1))
		{
			return highscoreData[index].Name;
		}

		return "-";
	}
	public int GetScoreByIndex(int index)
	{
		if(!hlp.IsIndexOutOfBounds(index, highscoreData.Count-1))
		{

			return highscoreData[index].Score;
		}
		return 0;
	}

	/// <summary>
	/// Moving lastCheck back five seconds makes IsItTimeToGetData true right after the last poll.
	/// For example, a poll at 20.0 sets 20.0, this makes it 15.0, and 15.0 + 5 is below any later
	/// time. Repeated calls stack.
	/// </summary>
	private void OverrideDelayAndCheckInstantly()
	{
		lastCheck -= 5.0f;
	}
	
	public void NoCheckName()
	{
		errorMessageForText = string.Empty;
	}
	
	/// <summary>
	/// Disables sending until a reply arrives, and an empty name re-enables it at once with the
	/// no-name key. Otherwise the score goes to SaveHighscore, place updates are frozen and data is
	/// reset so the lists reload.
	/// </summary>
	public void CheckName()
	{
		// sends the entered name and the score to post it online
		
		bAllowNameSending = false;

		string name = (GameObject.FindObjectOfType(typeof(SessionManager)) as SessionManager).userNameHighscore;
		int iScore = (GameObject.FindObjectOfType(typeof(SessionPlayerData)) as SessionPlayerData).GetNumberOfHits();

		if(name == string.Empty)
		{
			errorMessageForText = "#noname";
			bAllowNameSending = true;
		}
		else
		{

		// still more checks are done on the server although there is a check here to see if the player has a name !
			onlineHighscore.SaveHighscore(name, SingletonBootstrap.GetSingletonTransit().GetLevel()+1, iScore);
		
			stopReloadingPlace = true;
		
			ResetHasData();
		}
	}
}
