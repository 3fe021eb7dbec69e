using UnityEngine;

/// <summary>
/// Singleton transit.
/// </summary>
public class SingletonTransit : MonoBehaviour {
	private int level;
	private int quest;
	
	public bool wasInStoryModeWhenGoingIntoTutorial;
	
	private bool isEndlessGame;
	private bool isIngame;
	
	private SessionManager sessionmanager;
	private SoundManager soundManager;
	
	private float delta, alternativeTime;
	
	//Max quest/caps
	private int maxQuest = 12;
	private int maxLevel = 2;

	public int capLevel1 = 24;
	public int capLevel2 = 58;
	public int capLevel3 = 108;
	
	private MenuSetType transitLevel = MenuSetType.None;
	
	private bool bMusicPlaying = true;
	private bool bSoundsPlaying = true;

	public static bool isSplashScreen2Shown = false;
	public static bool isSplashScreenShown = false;
	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(this);
	}
	
	
	
	void Start () {
		soundManager = (Object.FindObjectOfType(typeof(SoundManager)) as SoundManager);
		CheckEndlessGame();
	}
	/*
	 *  ONGUI 
	 */
	void OnGUI() {
	}
	
	/*
	 * Update the time
	 */
	void Update () {
		delta = Time.realtimeSinceStartup - alternativeTime;
		alternativeTime = Time.realtimeSinceStartup;
	}
	
	/*
	 * Update the delta to a non Scaliable with Time.timeScale
	 */
	void UpdateAlternativeDeltatime() {
		if (Time.timeScale != 1) {
			if (alternativeTime == -1) {
				alternativeTime = Time.realtimeSinceStartup;
			}
		} else {
			alternativeTime = -1;
		}
	}
	/*
	 * Get the Time, indepandant of time, usefull for Timescale = 0;
	 */
	public float GetAlternativeDeltaTime() {
		return delta;
	}
	
	
	
	//------------------------------Getters------------------------------
	public int GetLevel(){
		return level;
	}
	
	public int GetQuest(){
		return quest;
	}
	
	public int GetMaxQuest(){
		return maxQuest;
	}
	
	public int GetMaxLevel(){
		return maxLevel;
	}
	public MenuSetType GetTransitMenu() {
		return transitLevel;
	}
	
	public bool GetIsEndlessGame() {
		CheckEndlessGame();
		return isEndlessGame;
	}
	
	public bool GetIsInGame() {
		CheckEndlessGame();
		return isIngame;
	}
	
	//----------------------Setters------------------------------
	
	public void SetIsEndlessGame(bool b) {
		isEndlessGame = b;
	}
	
	public void SetTransitLevel(MenuSetType t_transitLevel) {
		transitLevel = t_transitLevel;
	}
	/*
	 * SetLevel
	 * Sets the current level the player is playing.
	 */
	public void SetLevel(int t_level){
		level = t_level;
	}
	
	/*
	 * 
	 * SetQuest
	 * Sets the current quest the player is playing.
	 * @param t_quest
	 */
	public void SetQuest(int t_quest){
		quest = t_quest;
	}
	/*
	 * SetMusicPlaying
	 * Set music playing through the application.
	 */
	public void SetMusicPlaying(bool t_bool) {
		bMusicPlaying = t_bool;
	}
	
	
	/*
	 * Sets all sounds to be played.
	 */
	public void SetSoundPlaying(bool t_bool) {
		bSoundsPlaying = t_bool;
	}
	
	/*
	 * Get the Setting of music 
	 */
	public bool GetMusicPlaying() {
		return bMusicPlaying;
	}
	
	/*
	 * Get the settings of sound
	 */
	public bool GetSoundPlaying() {
		return bSoundsPlaying;
	}
	
	
	
	/*
	 * Advances to the next quest, moving on to the next level after the last quest.
	 */
	
	public void NextQuest() {
		if (quest == maxQuest-1) {
			quest = 0;
			level++;
		} else {
			quest++;
		}
	}
	
	/*
	 * checks, for the the game manager, if we are playing the tutorial.
	 * since it is hardcoded in zero files.
	 */
	public bool IsTutorial(){
		if(Application.loadedLevelName.Contains("Tutorial")){
			return true;
		} else return false;
	}
	
	//------------------------------
	
	public void SetIngame(bool b) {
		isIngame = b;
	}
	
	private void CheckEndlessGame() {
		if (quest == maxQuest) {
			isEndlessGame = true;
		} else {
			isEndlessGame = false;
		}
		
		
		
		if (!Application.loadedLevelName.StartsWith("Level")) {
			
			isIngame = false;
			isEndlessGame = false;
			Time.timeScale = 1;
			
		}else isIngame = true;
		
		
		if(soundManager){
		}
	}
}
