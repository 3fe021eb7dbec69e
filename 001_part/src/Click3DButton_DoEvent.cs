/*
 * Multi-purpose button: a click runs the single action chosen by beEventToDo, with strgEventValue
 * as its argument (scene name, URL, numeric index, direction or difficulty word). Clicks are
 * handled only outside gameplay or while play is paused. A level start shows the loading screen,
 * then the Wait coroutine resets the tutorial and timeScale, waits 0.5 s and calls LoadLevel.
 * LoadLevel loads the scene named in strgEventValue or builds "LevelX_QuestY" from the transit
 * singleton's zero-based level and quest. Creation adds a ReportToSessionManager and polls until a
 * HighscoreOnlineManager exists; until then the highscore actions do nothing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Used to play a new Quest. 
/// </summary>
public class Click3DButton_DoEvent : Click3DButton_ReadData
{
    public string strgEventValue;
    public MenuSetType transitMenueType;
    public ButtonEvent beEventToDo;
    /// <summary>
    /// Added on creation; receives the Esc and StartGame reports and the start and stop of name
    /// typing.
    /// </summary>
    ReportToSessionManager rtsmReport;
    HighscoreOnlineManager highscoreManager;

    protected override void CreateMyAssets()
    {
        base.CreateMyAssets();

        rtsmReport = gameObject.AddComponent<ReportToSessionManager>();

        // A button with no Animation of its own pops its parent, which gets the clips and an
        // AnimationManager here. This assumes the parent has an Animation component.
        if (animation == null)
        {
            PrepareParent();
        }

        StartCoroutine("WaitForInit");
        
    }

    /// <summary>
    /// Polls once per frame and never ends if no HighscoreOnlineManager ever appears;
    /// highscoreManager stays null until then.
    /// </summary>
    IEnumerator WaitForInit()
    {
        while (FindObjectOfType(typeof(HighscoreOnlineManager)) == null)
        {
            yield return null;
        }

        highscoreManager = FindObjectOfType(typeof(HighscoreOnlineManager)) as HighscoreOnlineManager;
    }

    public override void SetActive(bool t_bActive)
    {
        base.SetActive(t_bActive);
    }

    /// <summary>
    /// Initiailze new Level load
    /// </summary>
    protected override void DoAction()
    {
        // A timeScale below 0.01 counts as paused; during running gameplay every click on this
        // button is ignored.
        if (!SingletonBootstrap.GetSingletonTransit().GetIsInGame() || Time.timeScale < 0.01f) // When Ingame: DoAction if time is set to zero (pause)
        {
            base.DoAction();

            if (beEventToDo == ButtonEvent.Quit)
            {
                // Starts every tagged outro animation. QuitGame then waits three seconds so they
                // can play before the application quits.
                GameObject[] outroAnims = GameObject.FindGameObjectsWithTag("outroAnimObject");
                foreach (GameObject n in outroAnims)
                {
                    if (n.animation != null)
                    {
                        n.animation.Play();
                    }                    
                }
                
                StartCoroutine("QuitGame");
            }
            else if (beEventToDo == ButtonEvent.PlayLevel) //load new level
            {
                // Leaving the tutorial returns to the level menu the player came from. Entering a
                // tutorial scene records whether that menu was the story LevelMenu; any other menu
                // counts as endless.
                if (SingletonBootstrap.GetSingletonTransit().IsTutorial())
                {
                    if (SingletonBootstrap.GetSingletonTransit().wasInStoryModeWhenGoingIntoTutorial)
                    {
                        transitMenueType = MenuSetType.LevelMenu;
                    }
                    else
                    {
                        transitMenueType = MenuSetType.LevelMenuEndless;
                    }
                }
                else if (strgEventValue.Contains("Tutorial"))
                {
                    if (guiManager.GetActualMenu() == MenuSetType.LevelMenu)
                    {
                        SingletonBootstrap.GetSingletonTransit().wasInStoryModeWhenGoingIntoTutorial = true;
                    }
                    else
                    {
                        SingletonBootstrap.GetSingletonTransit().wasInStoryModeWhenGoingIntoTutorial = false;
                    }
                }


                // In endless mode the typed name's score is saved and name typing is stopped before
                // the level changes.
                if (SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame())
                {
                    rtsmReport.SaveDataIfWorthIt();
                    rtsmReport.StopTyping();
                }


                if (SingletonBootstrap.GetSingletonTransit().GetIsInGame())
                {
                    
                    guiManager.SetNewGuiToGoTo(MenuSetType.LoadingScreen, false);
                }
                else
                {                    
                    guiManager.SetNewGuiToGoTo(MenuSetType.LoadingScreen, false);
                }

                StartCoroutine("Wait");
            }
            else if (beEventToDo == ButtonEvent.OpenURl)
            {
                Application.OpenURL(strgEventValue);
            }
            else if (beEventToDo == ButtonEvent.TriggerGameEvent)
            {
                if (strgEventValue == "Esc")
                {
                    rtsmReport.Report(GameEvent.Esc,0);
                }

                if (strgEventValue == "StartGame")
                {
                    rtsmReport.Report(GameEvent.StartGame, 0);
                }
            }
            else if (beEventToDo == ButtonEvent.SaveSettings)
            {
                // int.Parse throws on a non-numeric value; 0 to 3 pick a power source and any
                // other number saves nothing.
                int powerIndex = int.Parse(strgEventValue);
                if (powerIndex == 0)
                {
                    baseHelper.SaveSettings(Powersource.PowerbyDragAndFreeMovement);
                }
                else if (powerIndex == 1)
                {
                    baseHelper.SaveSettings(Powersource.PowerbyFreeMovement);
                }
                else if (powerIndex == 2)
                {
                    baseHelper.SaveSettings(Powersource.PowerbyHoldAndSinus);
                }
                else if (powerIndex == 3)
                {
                    baseHelper.SaveSettings(Powersource.PowerbyHoldAndLoop);
                }
            }
            else if (beEventToDo == ButtonEvent.PlayNextLevel)
            {
                // From the trophy or final screen this only moves on to the matching result
                // screen.
                if (guiManager.GetActualMenu() == MenuSetType.PokalScreen)
                {
                    guiManager.SetNewGuiToGoTo(MenuSetType.IngameMenuEndResult, false);
                    return;
                }

                if (guiManager.GetActualMenu() == MenuSetType.FinalScreen)
                {
                    guiManager.SetNewGuiToGoTo(MenuSetType.IngameFinalEndResultScreen, false);
                    return;
                }

                // Advances the quest, then turns this button into PlayLevel for good and reruns
                // DoAction through the load path. Later clicks on the same button reload without
                // calling NextQuest.
                SingletonBootstrap.GetSingletonTransit().NextQuest();
                beEventToDo = ButtonEvent.PlayLevel;
                DoAction();
            }
            else if (beEventToDo == ButtonEvent.EraseStats)
            {
                baseHelper.EraseStats();
                // After erasing, every active ReadData button, quest buttons included, reloads its
                // data so stars and locks match the empty save.
                Click3DButton_ReadData[] b = FindObjectsOfType(typeof(Click3DButton_ReadData)) as Click3DButton_ReadData[];
                foreach (Click3DButton_ReadData n in b)
                {
                    n.ForceRenew();
                }
                guiManager.SetNewGuiToGoTo(MenuSetType.ModalBoxSuccess, true); //ModalBox             
            }

            else if (beEventToDo == ButtonEvent.ToggleMusic)
            {
                if (SingletonBackgroundMusic.Instance)
                {
                    // Reads the current state, stores its negation in the transit singleton and
                    // the music object, then saves the value read back. Example: playing true →
                    // transit false, music false, saved false.
                    SingletonBootstrap.GetSingletonTransit().SetMusicPlaying(!SingletonBackgroundMusic.Instance.GetBoolPlayMusic());
                    SingletonBackgroundMusic.Instance.SetBoolPlayMusic(!SingletonBackgroundMusic.Instance.GetBoolPlayMusic());
                    baseHelper.SaveSettingsMusic(SingletonBackgroundMusic.Instance.GetBoolPlayMusic());
                }
            }
            else if (beEventToDo == ButtonEvent.ToggleSound)
            {
                if (soundManager)
                {
                    // Same toggle pattern as music, applied to the sound manager.
                    SingletonBootstrap.GetSingletonTransit().SetSoundPlaying(!soundManager.GetBoolPlaySound());
                    soundManager.SetBoolPlaySound(!soundManager.GetBoolPlaySound());
                    baseHelper.SaveSettingsSound(soundManager.GetBoolPlaySound());
                }
            }
            else if (beEventToDo == ButtonEvent.CycleHighscoreDifficulty)
            {
                if (highscoreManager)
                {
                    // Any positive number cycles forward; zero or negative cycles backward. A
                    // non-numeric value throws.
                    int dir = int.Parse(strgEventValue);

                    if (dir > 0)
                    {
                        highscoreManager.CycleDifficultyFwd();
                    }
                    else
                    {
                        highscoreManager.CycleDifficultyBwd();
                    }
                }
            }
            else if (beEventToDo == ButtonEvent.CycleHighscoreTime)
            {
                if (highscoreManager)
                {
                    int dir = int.Parse(strgEventValue);

                    if (dir > 0)
                    {
                        highscoreManager.CycleTimeFwd();
                    }
                    else
                    {
                        highscoreManager.CycleTimeBwd();
                    }
                }
            }
            else if (beEventToDo == ButtonEvent.SetHighscoreDifficulty)
            {
                if (highscoreManager)
                {
                    int dir;
                    // TryParse leaves dir at 0 when the text is not a number, so the words are
                    // matched instead. "2" or "medium" both pick medium, and anything else changes
                    // nothing.
                    int.TryParse(strgEventValue, out dir);

                    if (dir == 1 || strgEventValue == "easy")
                    {
                        highscoreManager.SetDifficulty(HighscoreDifficulty.easy);
                    }
                    else if (dir == 2 || strgEventValue == "medium")
                    {
                        highscoreManager.SetDifficulty(HighscoreDifficulty.medium);
                    }
                    else if (dir == 3 || strgEventValue == "hard")
                    {
                        highscoreManager.SetDifficulty(HighscoreDifficulty.hard);
                    }
                }
            }
            else if (beEventToDo == ButtonEvent.EnterName)
            {
                // The name box opens only after the highscore manager has data, and typing is
                // reported so keys go to the name.
                if (highscoreManager && highscoreManager.HasData())
                {
                    guiManager.ChangeSingleMenuVisibility(MenuSetType.ModalBoxEnterName, true);
                    rtsmReport.StartTyping();
                }
            }
            else if (beEventToDo == ButtonEvent.ExitFromEnterName)
            {
                guiManager.ChangeSingleMenuVisibility(MenuSetType.ModalBoxEnterName, false);
                highscoreManager.NoCheckName();                
                rtsmReport.StopTyping();
            }
            else if (beEventToDo == ButtonEvent.SendName)
            {
                // A name is checked only when the manager is online and name sending is allowed.
                if (highscoreManager && highscoreManager.bIsOnline && highscoreManager.bAllowNameSending)
                {
                    highscoreManager.CheckName();
                }
            }
        }
    }

    IEnumerator QuitGame()
    {
        yield return new WaitForSeconds(3);
        Application.Quit();
    }

    /// <summary>
    /// Example for the built name: transit level 0 and quest 2 give "Level1_Quest3". A value
    /// outside 1 to max+1 falls back to 1 with a warning.
    /// </summary>
    void LoadLevel()
    {
        guiManager.SetNewGuiToGoTo(MenuSetType.LoadingScreen, false);

        Debug.Log("loadlevel");
        Debug.Log("strgEventValue: " + strgEventValue);
        if (strgEventValue != string.Empty)
        {
            rtsmReport.StopTyping();
            // transitMenueType is handed to the transit singleton before the asynchronous load
            // starts.
            SingletonBootstrap.GetSingletonTransit().SetTransitLevel(transitMenueType);
            Application.LoadLevelAsync(strgEventValue);
        }
        else
        {
            int level = SingletonBootstrap.GetSingletonTransit().GetLevel() + 1;
            int quest = SingletonBootstrap.GetSingletonTransit().GetQuest() + 1;

            if (level < 1 || level > SingletonBootstrap.GetSingletonTransit().GetMaxLevel() + 1)
            {
                Debug.LogWarning(name + ": Level extracted from filename is out of bounds");
                level = 1;
            }

            if (quest < 1 || quest > SingletonBootstrap.GetSingletonTransit().GetMaxQuest() + 1)
            {
                Debug.LogWarning(name + ": Quest extracted from filename is out of bounds");
                quest = 1;
            }
            SingletonBootstrap.GetSingletonTransit().SetTransitLevel(transitMenueType);
            Application.LoadLevelAsync("Level" + level.ToString() + "_Quest" + quest.ToString());
        }
    }

    IEnumerator Wait()
    {
        if (FindObjectOfType(typeof(TutorialManager)))
        {
            TutorialManager tutManager = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
            tutManager.SetState(-1);
        }

        // Restores timeScale first; WaitForSeconds runs on scaled time and would never finish
        // while paused.
        Time.timeScale = 1;
        yield return new WaitForSeconds(0.5f);
        LoadLevel();
    }

    /// <summary>
    /// Whenever he is being something else like a level quest etc
    /// </summary>
    protected override void DoMouseEnterAction()
    {
        base.DoMouseEnterAction();
        // The base hover code skips a button without an Animation, so here the parent is popped
        // through its AnimationManager, with bIsHovered stopping repeats.
        if (this.animation == null && transform.parent.animation != null && !bIsHovered)
        {

            if (transform.parent.animation.GetClip(strPopUp))
            {
                PrepareParent();
            }
            transform.parent.GetComponent<AnimationManager>().PlayAnimation(strPopUp, false);
            bIsHovered = true;
        
        }

    }

    protected override void DoMouseExitAction()
    {
        base.DoMouseExitAction();

        if (this.animation == null && transform.parent.animation != null && bIsHovered)
        {
            if (transform.parent.animation.GetClip(strPopUp))
            {
                PrepareParent();
            }
            // Mirrors the enter case and plays PopDown on the parent.
            transform.parent.GetComponent<AnimationManager>().PlayAnimation(strPopDown, false);
            bIsHovered = false;
        }

    }

    /// <summary>
    /// Adds the PopUp and PopDown clips to the parent under the names the hover code plays, and
    /// makes sure an AnimationManager is there to play them.
    /// </summary>
    void PrepareParent()
    {
        transform.parent.animation.AddClip(Resources.Load("AnimationClips/PopUp") as AnimationClip, strPopUp);
        transform.parent.animation.AddClip(Resources.Load("AnimationClips/PopDown") as AnimationClip, strPopDown);
        if (transform.parent.GetComponent<AnimationManager>() == null)
        {
            transform.parent.gameObject.AddComponent<AnimationManager>();
        }
    }

}
