/*
 * Builds and switches the game's menu screens. Awake starts a coroutine that waits for the
 * bootstrap transit singleton. In a game scene it then destroys the menus already present and
 * instantiates the assigned prefabs that fit the game mode; outside a game it collects the menus
 * placed in the scene. The manager tracks one current menu type. Switching plays a camera
 * animation found through the menus and flags a visibility refresh, which the next GoForUpdate
 * applies. Menus are hidden with SetInactiveByType and shown with SetActiveByType, which
 * SendFinishedScaling triggers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIManager : BaseGameplayObject {

	public MenuSetType GuiMenuToStartFrom;
	public bool bIsGuiVisibleFromStart;
	
	//menu parts and scalings
	private MenuSetType actualMenu;
	private List<GameObject> listOfMenus = new List<GameObject>();
	private bool bMenusNeedUpdate;
	
	//ingame stuff
	private MenuSetType levelTransitionMenu = MenuSetType.None;

    //CAMERA
	private Camera goTarget;

	/// <summary>
	/// Optional prefab slots; SpawnMenus skips any slot left empty.
	/// </summary>
	public GameObject IngameMenuInfo, IngameMenuPokal, IngameMenuResult, IngameMenuResultLocked, 
	IngameMenuResultInFinalCase, IngameMenuFinalScreen, IngameMenuHUD,
	IngameMenuPause, IngameMenuLoadingScreen, IngameMenuInfoEndless,
	IngameMenuResultEndless, IngameMenuHighscoreEndless, IngameMenuModalEnterName, IngameMenuPauseEndless;

	public GUIManager() : base()
	{
		
	}
	
	protected override void AdditionalAwakeInit()
	{
		// Cached camera for the menu-transition animations; RefreshCamera reads it again.
		goTarget = Camera.main;

		base.AdditionalAwakeInit();
		this.tag = "GUIManager";
		// Menu setup is deferred to a coroutine because the transit singleton may not exist yet
		// during Awake.
		StartCoroutine("WaitForInit");

	}
	private IEnumerator WaitForInit()
	{
		// Polls once per frame until the singleton appears.
		while(SingletonBootstrap.GetSingletonTransit() == null)
		{
			yield return null;
		}
		DeleteAllExistingMenus();
		SpawnMenus();

	}

	protected void DeleteAllExistingMenus()
	{
		// Time is frozen here, and this class never restores the time scale.
		Time.timeScale = 0.0f;
		GUIMenu[] tGM = FindObjectsOfType(typeof(GUIMenu)) as GUIMenu[];

		// Existing menus are destroyed only in a game scene; outside a game they are kept and
		// adopted by SpawnMenus.
		if(SingletonBootstrap.GetSingletonTransit().GetIsInGame())
		{
			foreach(GUIMenu myMenu in tGM)
			{
				Destroy(myMenu.gameObject);
			}
		}
	}
	
	protected void SpawnMenus()
	{
		if(SingletonBootstrap.GetSingletonTransit() != null)
		{
		
		if(SingletonBootstrap.GetSingletonTransit().GetIsInGame())
		{
			if(IngameMenuLoadingScreen)
				listOfMenus.Add(Instantiate(IngameMenuLoadingScreen) as GameObject);
			if(IngameMenuHUD)  
                listOfMenus.Add(Instantiate(IngameMenuHUD) as GameObject);

			// Endless games get their own pause, info, result, highscore and name-entry menus
			// instead of the quest set.
			if(SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame())
			{				
				if(IngameMenuPauseEndless)  
                    listOfMenus.Add(Instantiate(IngameMenuPauseEndless) as GameObject);
                if(IngameMenuInfoEndless) 
				    listOfMenus.Add(Instantiate(IngameMenuInfoEndless) as GameObject);
			    if(IngameMenuResultEndless)  
                    listOfMenus.Add(Instantiate(IngameMenuResultEndless) as GameObject);
			    if(IngameMenuHighscoreEndless)
					listOfMenus.Add(Instantiate(IngameMenuHighscoreEndless) as GameObject);
				if(IngameMenuModalEnterName)
					listOfMenus.Add(Instantiate(IngameMenuModalEnterName) as GameObject);
			}
			else
			{
				if(IngameMenuPause)  
                    listOfMenus.Add(Instantiate(IngameMenuPause) as GameObject);
                if(IngameMenuInfo) 
				    listOfMenus.Add(Instantiate(IngameMenuInfo) as GameObject);
			    if(IngameMenuResult)  
                    listOfMenus.Add(Instantiate(IngameMenuResult) as GameObject);
			    if(IngameMenuResultLocked)  
                    listOfMenus.Add(Instantiate(IngameMenuResultLocked) as GameObject);
			    if(IngameMenuPokal)  
                    listOfMenus.Add(Instantiate(IngameMenuPokal) as GameObject);
                
                if(IngameMenuResultInFinalCase)
                {
                    // The final-case result and the final screen are spawned only in this one
                    // level.
                    if(Application.loadedLevelName == "Level3_Quest12")
                    {
                        listOfMenus.Add(Instantiate(IngameMenuResultInFinalCase) as GameObject);
                    }
                }
                
                if(IngameMenuFinalScreen)
                {
                    if(Application.loadedLevelName == "Level3_Quest12")
                    {
                        listOfMenus.Add(Instantiate(IngameMenuFinalScreen) as GameObject);
                    }
                }
				
			}

		}
		else
		{
			if(SingletonBootstrap.GetSingletonTransit().IsTutorial())
			{
				//Loading screen for Tutorial
				if(IngameMenuLoadingScreen)
					listOfMenus.Add(Instantiate(IngameMenuLoadingScreen) as GameObject);
			}

			// Outside a game, the menus already in the scene are adopted instead of spawned.
			GUIMenu[] tGM = FindObjectsOfType(typeof(GUIMenu)) as GUIMenu[];
			foreach(GUIMenu myMenu in tGM)
			{
				listOfMenus.Add(myMenu.gameObject);
			}
		}
		}
		else
		{
			Debug.LogWarning("Couldn't find the singleton");
		}
		
		// GetStartmenu must run first so that actualMenu holds the start menu before visibility is
		// applied.
		GetStartmenu();
		foreach(GameObject aktMenu in listOfMenus)
		{
			// Passing None hides every menu whose type is not None, a full reset before the start
			// menu is shown.
			aktMenu.GetComponent<GUIMenu>().SetInactiveByType(MenuSetType.None);
		}
		
		UpdateVisibilityOfInactiveMenus(actualMenu); 
		
		// Shows the menu whose type matches actualMenu.
		SendFinishedScaling();
	}

	private void GetStartmenu()
	{
		// A menu handed over by the transit singleton overrides the inspector's start menu; None
		// falls back to it.
		levelTransitionMenu = SingletonBootstrap.GetSingletonTransit().GetTransitMenu();
		if(levelTransitionMenu == MenuSetType.None)
		{
			levelTransitionMenu = GuiMenuToStartFrom;
		}
		ProcessLevelTransition();
	}
	
	protected override void GoForUpdate()
	{
		// The flag is set by SetNewGuiToGoTo or SetActive(true). Here the other menus begin to
		// hide, and the new one is shown through SendFinishedScaling once a menu reports it has
		// scaled down.
		if(bMenusNeedUpdate)
		{
			UpdateVisibilityOfInactiveMenus(actualMenu);
			SetMenuUpdateNeeded(false);
		}
		
	}
	
	public void SendFinishedScaling()
	{
		UpdateVisibilityOfActiveMenus(actualMenu);
	}
	
	protected override void ResetUpdate()
	{
		// With None, every menu not typed None is hidden and only menus typed None are shown.
		if(bMenusNeedUpdate)
		{
			UpdateVisibilityOfInactiveMenus(MenuSetType.None);
			UpdateVisibilityOfActiveMenus(MenuSetType.None);
			SetMenuUpdateNeeded(false);
		}
	}
	
	private void TargetPlayAnimation(string animToPlayWhenClicked, float fAnimSpeed)
	{
		if(animToPlayWhenClicked != "none" && animToPlayWhenClicked != null) 
		{
			if(goTarget.animation != null)
			{
				// A negative speed plays the clip backwards, so its time is first moved to the
				// end; otherwise reverse playback would start at zero and finish at once.
				if(fAnimSpeed < 0) goTarget.gameObject.animation[animToPlayWhenClicked].time = goTarget.animation[animToPlayWhenClicked].length;
                goTarget.gameObject.animation[animToPlayWhenClicked].speed = fAnimSpeed;
                goTarget.gameObject.animation.Play(animToPlayWhenClicked, PlayMode.StopAll);
			}
		}
	}
	
	private void TargetPlayAnimationInstantly(string animToJumpTo)
	{	
		if(animToJumpTo !="none" && animToJumpTo != null)
		{
			if(goTarget.animation != null)
			{
				// Starting at the clip's length applies its last frame, which snaps the camera to
				// the menu's pose without a visible move.
				goTarget.gameObject.animation[animToJumpTo].time = goTarget.animation[animToJumpTo].length;
                goTarget.gameObject.animation.Play(animToJumpTo, PlayMode.StopAll);
			}
		}
	}
	
	private void JumpToMenu(MenuSetType t_MenuType)
	{
		string tempAnimation = GetAnimForType(t_MenuType);
		TargetPlayAnimationInstantly(tempAnimation);
	}
	
	
	
	public override void SetActive(bool t_bActive)
	{
		SetMenuUpdateNeeded(t_bActive);
		
		base.SetActive(t_bActive);
	}
	
	public Camera GetPlayerCamera()
	{
		return Camera.main;
	}
	
	public void ProcessLevelTransition()
	{
		if(levelTransitionMenu != MenuSetType.None)
		{
			actualMenu = levelTransitionMenu;
            // The quest menu always uses this fixed camera clip rather than one looked up from the
            // menus.
            if(levelTransitionMenu == MenuSetType.QuestMenu) TargetPlayAnimationInstantly("CameraMainMenuToLevel");
            else JumpToMenu(actualMenu);
			levelTransitionMenu = MenuSetType.None;
		}	
	}
	
	public void SetTransitionMenu(MenuSetType t_levelTransitionMenu)
	{
		levelTransitionMenu = t_levelTransitionMenu;
	}
	
	public void SetActiveMenus(bool activate)
	{
		foreach(GameObject tempMenu in listOfMenus)
		{
			// The HUD is left alone so it stays visible when the other menus are toggled.
			if(tempMenu.GetComponent<GUIMenu>().MenuType != MenuSetType.HUD)
			{
				tempMenu.SetActiveRecursively(activate);
			}
		}
	}
	
	public void SetNewGuiToGoTo(MenuSetType t_actualMenu, bool bBackwards = false)
	{
		// A request for the menu already shown does nothing.
		if(actualMenu != t_actualMenu)	
		{

			if(bBackwards)
			{
				// Going back replays the current menu's clip in reverse, undoing the move that
				// reached it; going forward plays the target menu's clip.
				TargetPlayAnimation(GetAnimForType(actualMenu), -1.0f);
			}
			else
			{
				TargetPlayAnimation(GetAnimForType(t_actualMenu), 1.0f);	
			}
			
			SetMenuUpdateNeeded(true);
			
			actualMenu = t_actualMenu;
		}
	}
	
	private void RefreshCamera()
	{
		goTarget = Camera.main;
	}
	

	
	private void SetMenuUpdateNeeded(bool bChanged)
	{
		bMenusNeedUpdate = bChanged;
	}
	
	private string GetAnimForType(MenuSetType t_MenuSetType)
	{
		// Returns the first clip name any menu-tagged GUIMenu gives for this type. With none, it
		// returns the string none, which both animation methods ignore.
		GameObject[] allMenus = GameObject.FindGameObjectsWithTag("menu");
		foreach(GameObject myObj in allMenus)
		{
			if(myObj.GetComponent<GUIMenu>())
			{
				string found = myObj.GetComponent<GUIMenu>().GetAnimation(t_MenuSetType);
				
				// GUIMenu returns none in lower case, but both casings are rejected.
				if(found != "none" && found != "None")	return found;
			}
		}
		return "none";
	}

	
	private void UpdateVisibilityOfActiveMenus(MenuSetType t_MenuSetType)
	{
		foreach(GameObject aktMenu in listOfMenus)
		{
			if(aktMenu.GetComponent<GUIMenu>())
			{
				aktMenu.GetComponent<GUIMenu>().SetActiveByType(t_MenuSetType);
			}
		}
	}
	
	private void UpdateVisibilityOfInactiveMenus(MenuSetType t_MenuSetType)
	{
		foreach(GameObject aktMenu in listOfMenus)
		{
			if(aktMenu.GetComponent<GUIMenu>())
			{
				aktMenu.GetComponent<GUIMenu>().SetInactiveByType(t_MenuSetType);
			}
		}
	}
	
	public MenuSetType GetActualMenu()
	{
		return actualMenu;
	}
	
	public void ChangeSingleMenuVisibility(MenuSetType _t, bool _active)
	{
		GameObject[] allMenus = GameObject.FindGameObjectsWithTag("menu");
		foreach(GameObject myObj in allMenus)
		{
			// Each object tagged menu is expected to carry a GUIMenu, since the component is read
			// here without a check.
			if(myObj.GetComponent<GUIMenu>().MenuType == _t)
				myObj.GetComponent<GUIMenu>().SetActive(_active);
		}	
	}
	
	private void OnDrawGizmos()
	{
	}
}
