/*
 * Runs one play session. It collects sibling and scene components, keeps time frozen until the
 * level has loaded and a countdown animation has finished, and then routes events reported through
 * ReportToMe to scoring, sounds, ball spawners and the GUI. Pausing always sets Time.timeScale and
 * switches every aiming and launching component together. Ending a session saves either quest
 * results or the endless highscore table, then picks the result menu the GUIManager shows. The
 * flags bSessionIsActive, _countDownActive and countDownStarted decide when input is handled and
 * when the session may end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SessionManager : BaseHelperObject
{
	public GUISkin guiSkin2D3D;

	//PREFABS
	public GameObject TextEffectPrefab;
	
	//IMPORTANT THE HAUPT COMPONENT AKA THE BRAIN
	ConditionChecker conditionChecker;
	
	//NON-IMPORTANT COMPONENTS
	SessionPlayerData playerData;
	VentilatorManager ventilatorManager;
	private GUIManager guiManager;
	CreateEmitterAtPoint particleSpawner;
	SoundManager soundManager;
	
	private RandomBinPosManager _randomBinPosManager;
	private PowerByBase powerByBase;
	private BallLauncher ballLauncher;
	
	private GameObject _goPaperballStandin;
	private GameObject _paperballStandinShadow;
	
	/// <summary>
	/// Stays null when the scene has no object tagged placeablespawn, and every loop over it checks
	/// for that.
	/// </summary>
	private GameObject[] _placeableBallSpawner;
	
	//IMPORTANT GAMELOGIC
	public bool bSessionIsActive;
	private bool _countDownActive;
	/// <summary>
	/// Ensures the countdown animation and sound start only once. It also stays true afterwards,
	/// which the pause input requires.
	/// </summary>
	private bool countDownStarted;
	
	public string userNameHighscore = string.Empty;
	public bool bAllowedTypingName;
	
	public AnimationManager countdownAnim;
	
	private SessionPlayerData sessionPlayerData;

	/// <summary>
	/// The order matters: components are gathered and checked before the timer starts, and time is
	/// frozen before the coroutine waits for the level to finish loading.
	/// </summary>
	protected override void CreateMyAssets ()
	{
		base.CreateMyAssets();
		this.gameObject.tag = "SessionManager";
		CheckIfThereIsOnlyOneOfMe();
		
		//ASSETS
		ballLauncher = (BallLauncher)GameObject.FindObjectOfType (typeof(BallLauncher));	
		countdownAnim = GameObject.FindGameObjectWithTag("Countdown").GetComponent<AnimationManager>();
		conditionChecker = this.gameObject.GetComponent<ConditionChecker>();
		playerData = this.gameObject.GetComponent<SessionPlayerData>();
		ventilatorManager = this.gameObject.GetComponent<VentilatorManager>();
		guiManager = this.gameObject.GetComponent<GUIManager>();
		particleSpawner = this.gameObject.GetComponent<CreateEmitterAtPoint>();
		soundManager = (SoundManager)GameObject.FindObjectOfType (typeof(SoundManager));
		this.powerByBase = (PowerByBase)GameObject.FindObjectOfType (typeof(PowerbyHoldAndLoop));
		
		
		_goPaperballStandin = GameObject.FindGameObjectWithTag("PaperballStandin");
		guiSkin2D3D = (GUISkin)Resources.Load("Prefabs/GUI/Ingame/Skin2D3D");
		
		sessionPlayerData = this.gameObject.GetComponent<SessionPlayerData>();
		CheckIfEveryComponentIsntNull();
		// Checking for one tagged object first keeps the array null rather than empty when none
		// exist.
		if(GameObject.FindWithTag("placeablespawn"))
			_placeableBallSpawner = GameObject.FindGameObjectsWithTag("placeablespawn");
		
		playerData.StartTimer();
		// Time stays at 0 until CountDown ends. The coroutine started below uses yield return
		// null, which resumes every frame even at timeScale 0.
		Time.timeScale = 0f;
		countdownAnim.gameObject.renderer.enabled = false;
		
		StartCoroutine(WaitForLevelStart());
	}

	/// <summary>
	/// After loading finishes, this either starts the countdown at once (HUD or no menu) or
	/// disables aiming and launching while another menu is shown. In that case the StartGame event
	/// starts the countdown later.
	/// </summary>
	private IEnumerator WaitForLevelStart()
	{
		while(Application.isLoadingLevel)
		{
			yield return null;
		}
		SingletonBootstrap.GetSingletonTransit().SetIngame(true);

		Language.SwitchLanguage( Language.CurrentLanguage() );
		
		if(SingletonBootstrap.GetSingletonTransit().GetTransitMenu() == MenuSetType.HUD || SingletonBootstrap.GetSingletonTransit().GetTransitMenu() == MenuSetType.None)
		{
			countdownAnim.gameObject.renderer.enabled = true;
			_countDownActive = true;
			SetBallRenderers(true);
			soundManager.PlaySound(soundManager.LevelAmbient.name,true);
		}
		else
		{
			SwitchOffBaseGameplayComponent<Aim_MouseMovement>(false);
			SwitchOffBaseGameplayComponent<BallLauncher>(false);
		}
	}
	
	private IEnumerator ListenForLevelInstanciation()
	{
		while(powerByBase == null)
		{
			powerByBase = (PowerByBase)GameObject.FindObjectOfType (typeof(PowerByBase));
			yield return null;
		}
		Debug.Log ("ListenForLevelInstanciation");
		
		SetBallRenderers(true);
		
		userNameHighscore = userSettingsData.PlayerName;
		print("scene instanciated! set new bin pos");
	}
	
	/// <summary>
	/// During the countdown, timeScale is pinned each frame to a tiny non-zero value. Because it is
	/// not 1, components that only run at timeScale 1, such as RabbitHole, stay idle.
	/// </summary>
	private void Update()
	{
		if (_countDownActive)
		{
			Time.timeScale = 1e-12f;
			CountDown();
		}
		else
			CheckIfExit();
	}
	
	/// <summary>
	/// Escape or the right mouse button toggles pause only after the countdown has run and while
	/// the session is active.
	/// </summary>
	private void CheckIfExit()
	{		
		if(Input.GetKeyDown(KeyCode.Escape) && bSessionIsActive && !_countDownActive && countDownStarted)
			TogglePause();
	
		if(Input.GetMouseButtonDown(1) && bSessionIsActive && !_countDownActive && countDownStarted)
			TogglePause();
	}
	
	/// <summary>
	/// The first call starts the animation and sound and disables aiming and launching. Each later
	/// frame only checks whether the animation has finished, then re-enables gameplay and marks the
	/// session active.
	/// </summary>
	private void CountDown()
	{
		if(!countDownStarted)
		{
			countdownAnim.renderer.enabled = true;
			countdownAnim.PlayAnimation("Countdown",false);
			soundManager.PlaySound(soundManager.GamestartCountdown.name,false);
			countDownStarted = true;
			SwitchOffBaseGameplayComponent<Aim_MouseMovement>(false);
			SwitchOffBaseGameplayComponent<BallLauncher>(false);
		}
		if(!countdownAnim.GetIsAnimPlaying())
		{
			UnpauseGame();
			_countDownActive = false;
			countdownAnim.renderer.enabled = false;
			Time.timeScale = 1f;
			bSessionIsActive = true;
		}
	}
	
	/// <summary>
	/// Only in endless mode, after the session has ended and while typing is allowed, this draws a
	/// 100x100 name field centred on screen. On 1920x1080 that is x 910, y 490.
	/// </summary>
	private void OnGUI()
	{
		int maxNameLength = 10;
		int rectHeight = 100;
		int rectWidth = 100;
		GUI.skin = guiSkin2D3D;
		
		if(SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame() && bAllowedTypingName && !IsSessionActive())
		{
			
			if(IsWorthSavingEndless())
			{
				// Truncation runs before the field is drawn, so an eleventh typed character is cut
				// off on the next GUI pass.
				if(userNameHighscore.Length > maxNameLength)
				{
					userNameHighscore = userNameHighscore.Substring(0, maxNameLength);
				}
				GUI.SetNextControlName("highscorename");
				GUIStyle nameStyle = new GUIStyle();
				Font nameFont = (Font)Resources.Load("Fonts/ROCKB");
				nameStyle.font = nameFont;
				userNameHighscore = GUI.TextField(new Rect(Screen.width/2-(rectWidth/2),Screen.height/2-(rectHeight/2),rectWidth,rectHeight), 
			                                  userNameHighscore, "yay");
			
				// Focus is forced back to the field each pass, so keystrokes always go to the
				// name.
				if(GUI.GetNameOfFocusedControl() != "highscorename")
					GUI.FocusControl("highscorename");
			}
			else
			{
				bAllowedTypingName = false;
			}
		}
	}
	
	/// <summary>
	/// Score-side dispatcher for game events; t_score is used only by Hit and Miss.
	/// </summary>
	public void ReportToMe(GameEvent t_enumGameEvent, int t_score)
	{
		switch(t_enumGameEvent)
		{
		case GameEvent.BallDestroyed:
			
			break;
			
		case GameEvent.BallShot:
			
			soundManager.PlaySound(soundManager.TossPaper.name,false);
			
			StartCoroutine(ballLauncher.SetBallDelayIsOver(false));
			
			if(_placeableBallSpawner != null)
			{
				foreach(GameObject go in _placeableBallSpawner)
				{
					PlaceableBallSpawner pbs = go.GetComponent<PlaceableBallSpawner>();
					pbs.InstatiatePlaceableBall();
				}
			}
			
			SetBallRenderers(false);
			playerData.AddBallToCounter();
			break;
			
		case GameEvent.DelayOver:
			// The pile shrinks only while the session is active and a PaperPile exists in the
			// scene.
			if(IsSessionActive() && FindObjectOfType(typeof(PaperPile)))
			{
				PaperPile pile = (PaperPile)GameObject.FindObjectOfType (typeof(PaperPile));
				pile.UpdateBallPile();
			}				
			break;
			
		case GameEvent.EnableBallRender:
			if(IsSessionActive())
			{	
				SetBallRenderers(true);
			}
			break;
			
		case GameEvent.Hit:
			playerData.AddBall(true,t_score);
			ventilatorManager.SwitchVentilator();
			StartCoroutine(ballLauncher.SetBallDelayIsOver(true));
		
			// The hit streak only grows when the level's conditions include a streak.
			if(conditionChecker.CheckIfStreakConditionExists())
				playerData.AddToHitstreak(1);
			// In quest mode, once PrepareEndSession has cleared bSessionIsActive, the hit that
			// brings in the last ball ends the session after 1 second.
			if(!SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame() && !bSessionIsActive && playerData.AreAllBallsArrived())
				Invoke("EndSession",1.0f);
			break;
			
		case GameEvent.Miss:
			
			playerData.AddBall(false,t_score);
			ventilatorManager.SwitchVentilator();
			StartCoroutine(ballLauncher.SetBallDelayIsOver(true));
	
			if(conditionChecker.CheckIfStreakConditionExists())
				playerData.ResetHitstreak();
			
			// In hit-every-target levels with a streak, a miss reactivates every TriggerZone, so
			// targets that were switched off after their first hit count again.
			if(conditionChecker.CheckIfBallMustHitEveryTarget() && conditionChecker.CheckIfStreakConditionExists())
			{
				TriggerZone[] objectsToActivateAgain = (TriggerZone[])GameObject.FindObjectsOfType (typeof(TriggerZone));
				foreach(TriggerZone tx in objectsToActivateAgain)
				{
					tx.ActivateAfterHitObjectOnceWasReset();
				}
			}
			// Same deferred ending as for a hit, but after 0.3 seconds.
			if(!SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame() && !bSessionIsActive && playerData.AreAllBallsArrived())
				Invoke("EndSession",0.30f);
			if(_placeableBallSpawner != null)
			{
				foreach(GameObject go in _placeableBallSpawner)
				{
					PlaceableBallSpawner pbs = go.GetComponent<PlaceableBallSpawner>();
					pbs.SetHasBall(false);
				}
			}
			break;
		
			case GameEvent.EndSession:
					PrepareEndSession();
			break;
			
			case GameEvent.Esc:
			TogglePause();
			break;
			
			// Switches to the HUD and arms the countdown. The next Update then runs CountDown.
			case GameEvent.StartGame:
			Debug.Log("enum event start game");
			guiManager.SetNewGuiToGoTo(MenuSetType.HUD);	
			_countDownActive = true;
			countdownAnim.gameObject.renderer.enabled = true;
			break;
		}
	}
	
	
	/// <summary>
	/// Presentation side of a hit: particles and sound at the hit object, plus a floating score
	/// text built from that object's TriggerZone points and the prefab's end point. In
	/// hit-every-target levels it also deactivates the zone that was hit.
	/// </summary>
	public void ReportToMe(GameEvent t_enumGameEvent, GameObject gameObject)
	{
		switch(t_enumGameEvent)
		{
		case GameEvent.Hit:
			particleSpawner.SpawnParticleEffectAtPosition("BinHitParticle",gameObject,0f);
			soundManager.PlaySound(soundManager.Hit_Bin.name,false);
			if(TextEffectPrefab)
				(Instantiate(TextEffectPrefab, gameObject.transform.position, Quaternion.identity) as GameObject).GetComponent<MovePointsToDisplay>().SetScore(gameObject.GetComponent<TriggerZone>().iPoints, TextEffectPrefab.GetComponent<MovePointsToDisplay>()._endPoint);
			if(conditionChecker.CheckIfBallMustHitEveryTarget() && gameObject.GetComponent<TriggerZone>())
				gameObject.GetComponent<TriggerZone>().DeactivateAfterHitObjectOnce();
			
			if(_placeableBallSpawner != null)
			{
				foreach(GameObject go in _placeableBallSpawner)
				{
					PlaceableBallSpawner pbs = go.GetComponent<PlaceableBallSpawner>();
					pbs.SetHasBall(false);
				}
			}
			break;
		
		case GameEvent.Miss:
			Debug.Log("miss miss");
			break;
		}
	}
	
	/// <summary>
	/// Endless mode ends at once and releases the cursor. Quest mode ends at once only if all balls
	/// have landed. Otherwise the Hit and Miss handlers invoke EndSession when the last one
	/// arrives.
	/// </summary>
	private void PrepareEndSession()
	{
		if(SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame())
		{
			bSessionIsActive = false;
			SwitchOffBaseGameplayComponent<BallLauncher>(false);
			Screen.lockCursor = false;
			EndSession();
		}
		else 
		{
			bSessionIsActive = false;
			SwitchOffBaseGameplayComponent<BallLauncher>(false);
			if(playerData.AreAllBallsArrived())
				Invoke("EndSession",1.0f);
		}
	}
	
	// bool for critical case input-field
	public void StartTyping() { bAllowedTypingName = true; }
	public void StopTyping() { bAllowedTypingName = false; }
	
	
	/// <summary>
	/// In quest mode, a zero reward plays the losing sound. Endless mode always plays the winning
	/// one.
	/// </summary>
	private void EndSession()
	{	
		SwitchOffBaseGameplayComponent<Aim_MouseMovement>(false);
		
		if(soundManager)
		{
			soundManager.SetBoolPauseSound(true);
			
			if(sessionPlayerData.GetReward() == 0 && !SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame())
				soundManager.PlaySound(soundManager.Lost.name,false);
			else
				soundManager.PlaySound(soundManager.WonQuest.name,false);
		}

		PauseGame();
		SaveDataIfWorthIt();
		
		
		// Menus are chosen in priority order: final screen for a won Level3_Quest12, then a trophy
		// screen, then the locked result for won Level1 or Level2 quest 12 while total points are
		// below that level's cap, else the normal result.
		if(Application.loadedLevelName == "Level3_Quest12" && IsScoreConditionWonInThisSession() && !SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame())
			guiManager.SetNewGuiToGoTo(MenuSetType.FinalScreen);
		else if(CheckIfUserWonATrophyRightNow() != 0 && !SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame())
			guiManager.SetNewGuiToGoTo(MenuSetType.PokalScreen);		
		else if(Application.loadedLevelName == "Level1_Quest12" && GetPointsFromAllLevels() < SingletonBootstrap.GetSingletonTransit().capLevel1 && IsScoreConditionWonInThisSession())
		{
			Debug.Log("LOAD SPECIAL MENU");
			guiManager.SetNewGuiToGoTo(MenuSetType.IngameMenuEndResultLocked);
		}
		else if(Application.loadedLevelName == "Level2_Quest12" && GetPointsFromAllLevels() < SingletonBootstrap.GetSingletonTransit().capLevel2 && IsScoreConditionWonInThisSession())
			guiManager.SetNewGuiToGoTo(MenuSetType.IngameMenuEndResultLocked);
		else
			guiManager.SetNewGuiToGoTo(MenuSetType.IngameMenuEndResult);
	}
	
	private bool AreAllBallsShotAndNoneMovingAfterLastShot()
	{
		if(playerData.GetNumberOfBalls() == playerData.GetNumberOfBallsThatAlreadyHitAndMiss())
			return true;
		return false;
	}
	
	/// <summary>
	/// Endless results are saved only when a name has been typed. The name is stored in the
	/// settings, saved with the current control scheme, then the highscore table is saved. Quest
	/// results are saved when IsWorthSaving passes.
	/// </summary>
	public void SaveDataIfWorthIt()
	{	
		Debug.Log ("SaveDataIfWorthIt");
		if(SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame())
		{
			if(IsWorthSavingEndless() && userNameHighscore != string.Empty)
			{
				userSettingsData.PlayerName = userNameHighscore;
				SaveSettings(userSettingsData.ControlScheme);
				SaveHighscoresForEndlessGame();
			}	
		}
		else if(IsWorthSaving()){
			SaveUserData(playerData.GetNumberOfHits(),playerData.GetNumberOfBalls(),playerData.GetNumberOfHits(),
				playerData.GetNumberOfMisses(),playerData.GetTimeItTook());
		}
	}
	
	
	private void PauseGame()
	{
		Time.timeScale = 0f;
		
		SwitchOffBaseGameplayComponent<Aim_MouseMovement>(false);
		SwitchOffBaseGameplayComponent<BallLauncher>(false);		
	}
	
	private void UnpauseGame()
	{
		Time.timeScale = 1f;
		
		SwitchOffBaseGameplayComponent<Aim_MouseMovement>(true);
		SwitchOffBaseGameplayComponent<BallLauncher>(true);
	}
	
	/// <summary>
	/// The flag goes straight to SetActive on every object of type T in the scene, so true switches
	/// them on.
	/// </summary>
	private static void SwitchOffBaseGameplayComponent<T>(bool active) where T : BaseGameplayObject
	{
		T[] findings = (T[])FindObjectsOfType(typeof(T));
		foreach(T t in findings)
		{
			t.SetActive(active);
		}
	}
	
	

	/// <summary>
	/// Pause state is read from timeScale: exactly 1 pauses, and any other value, including 0,
	/// unpauses and returns to the HUD.
	/// </summary>
	private void TogglePause()
	{
		if(Time.timeScale == 1.0f)
		{
			soundManager.SetBoolPauseSound(true);
			
			PauseGame();

			if(SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame())
			guiManager.SetNewGuiToGoTo(MenuSetType.IngameMenuPauseEndless);
			else
			guiManager.SetNewGuiToGoTo(MenuSetType.IngameMenuPause);
		}
		else
		{
			soundManager.SetBoolPauseSound(false);
			
			UnpauseGame();
			guiManager.SetNewGuiToGoTo(MenuSetType.HUD);
		}
	}
	
	
	/// <summary>
	/// Walks up from the bottom entry while the hits beat its score, so place ends at the last
	/// entry scoring at least as many, or at -1. With scores 50, 30, 10 and 35 hits, place becomes
	/// 0. The new entry is inserted at 1, the 10 is dropped, and the places are renumbered 1 to 3.
	/// A tie goes below the existing score, and an empty table inserts nothing.
	/// </summary>
	private void SaveHighscoresForEndlessGame()
	{
		int place = highscoreData.Count - 1;
		while(place >= 0)
		{
			if(playerData.GetNumberOfHits() <= highscoreData[place].Score )
				break;
			else --place;
		}
		if(place < highscoreData.Count - 1)
		{//insert
			highscoreData.Insert(place+1, new PlayerFreeGameHighscores(){FilePath = highscoreData[0].FilePath, 
				                                                         Place = place+1, 
				                                                         Name = userNameHighscore, 
				                                                         Level = SingletonBootstrap.GetSingletonTransit().GetLevel()+1, 
				                                                         Score = playerData.GetNumberOfHits()}); 
			highscoreData.RemoveAt(highscoreData.Count-1);
			
			for(int i = highscoreData.Count-1; i>= 0 ; --i)
			{
				highscoreData[i].Place = i+1;
			}
			SaveHighscoreData();
		}
	}
	
	private string GetMessageToPlayer()
	{
		return conditionChecker.GetPlayerMessage();
	}
	
	
	private void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position,"scoremanager.png");
	}
	
	private void OnDisable()
	{
		// Restores normal time so a scene loaded after this one does not start frozen.
		Time.timeScale = 1.0F;
	}
	
	public bool IsSessionActive()
	{
		return bSessionIsActive;
	}
	
	/// <summary>
	/// Equal points count as worth saving, because the comparison is greater-or-equal against the
	/// saved value for the current quest and level.
	/// </summary>
	private bool IsWorthSaving()
	{
		
		int pointsReq = GetNumberOfPointsReachedBySave(SingletonBootstrap.GetSingletonTransit().GetQuest(), SingletonBootstrap.GetSingletonTransit().GetLevel());
		if(GetNumberOfPointsReached() >= pointsReq)
		{
	
			return true;
		}
		return false;
	}
	
	public bool IsWorthSavingEndless()
	{
		// Returns true unconditionally, so endless saving depends only on a name having been
		// entered.
		return true;
	}
	
	private void CheckIfThereIsOnlyOneOfMe()
	{
		// Destroys its own object whenever any other SessionManager exists in the scene.
		SessionManager[] findings = (SessionManager[])FindObjectsOfType(typeof(SessionManager));
		if(findings.Length > 1)
		{
			print("Scoremanager delete! Because Duplicate!");
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Only logs warnings; initialization continues with missing components.
	/// </summary>
	private void CheckIfEveryComponentIsntNull()
	{
		
		
		if(conditionChecker == null)
			Debug.LogWarning(this.name + " has no ConditionChecker");
		if(playerData == null)
			Debug.LogWarning(this.name + " has no playerData");
		if(ventilatorManager == null)
			Debug.LogWarning(this.name + " has no ventilatorManager");
		if(guiManager == null)
			Debug.LogWarning(this.name + " has no guiManager");
		if(particleSpawner == null)
			Debug.LogWarning(this.name + " has no particleSpawner");
		if(soundManager == null)
			Debug.LogWarning(this.name + " has no soundManager");
	}
	
	private void SetBallRenderers(bool status)
	{
		_goPaperballStandin.renderer.enabled = status;
		if(status)
			_goPaperballStandin.animation.Play();
		
		if(_placeableBallSpawner != null)
		{
			foreach(GameObject go in _placeableBallSpawner)
			{
				PlaceableBallSpawner pbs = go.GetComponent<PlaceableBallSpawner>();
				pbs.SetAnimRenderer(status);
			}
		}
	}
		
}     
