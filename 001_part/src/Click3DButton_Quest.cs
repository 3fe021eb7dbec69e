/*
 * Level or quest selection button. Inspector numbers are one-based; on Awake they become
 * zero-based and are clamped, with -1 meaning "not set". Once the data helper is ready, activation
 * recomputes the lock and earned stars. It then spawns, as siblings, either a row of star and
 * empty-star icons or a lock icon, kept in attachedObjects and destroyed on deactivation. An
 * unlocked click stores level and quest in the transit singleton after 0.05 s, then switches menus
 * or loads the scene directly. Locked buttons ignore clicks and hover.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Click3DButton_Quest : Click3DButton_ReadData
{

	public MenuSetType MenuToGoTo;
    public bool bIsBackButton = false;
    public GameObject lockedIcon;
    public GameObject rewardIcon;
    public GameObject norewardIcon;
    /// <summary>
    /// Set when icons were requested before bReady; GoForUpdate builds them once it turns true.
    /// </summary>
    bool bRetryInitWhenReady = false;
    public bool bLocked = true;
    public bool bStartLevelInstantly = false; // if true -> after selecting the correct next scene is called directly (e.g. for the levels/quests)
    

    public int levelToChoose;
    public int questToChoose;
    public int starsNeededtoUnlock;
    public int ciNumberOfPoints = 3;
    public int ciNumberOfPointsReached = 1;
    public float distanceBetweenRewardicons = 0.1f;
    public float resize = 3;

    public Vector3 attachedObjectOffset = Vector3.zero;
    public Vector3 attachedRewardOffset = Vector3.zero;

    public List<GameObject> attachedObjects;
    
    protected override void AdditionalAwakeInit()
    {
        base.AdditionalAwakeInit();
        
        // Always three icon slots, whatever the inspector holds.
        ciNumberOfPoints = 3;
        levelToChoose = levelToChoose - 1; // to let the buttons fit the maxlevel/maxquest variables
        questToChoose = questToChoose - 1;
        CheckLimitsForQuestsAndLevels();
    }

    protected override void CreateMyAssets()
    {
        base.CreateMyAssets();
        if (bReady)
        {
            Initpoints();
        }
        else
        {
            bRetryInitWhenReady = true;
        }
        
    }

    protected override void GoForUpdate()
    {
        base.GoForUpdate();

        // Checked every update until data is ready; Initpoints clears the flag so icons are built
        // once.
        if (bRetryInitWhenReady && bReady)
        {
            Initpoints();
        }
    }

    /// <summary>
    /// Deletes all attached, independet GameObjects like RewardIcons
    /// </summary>
    void CleanUp()
    {
        // Removes from the end so no indices shift, and destroys each icon after taking it off the
        // list.
        while (attachedObjects.Count > 0)
        {
            GameObject currentObject = attachedObjects[attachedObjects.Count - 1].gameObject;
            attachedObjects.RemoveAt(attachedObjects.Count - 1);
            Destroy(currentObject);                                    
        }        
    }
    /// <summary>
    /// Initializes the quest with stars
    /// </summary>
    void Initpoints()
    {
        // Does not clear earlier icons itself; callers run CleanUp first, as SetActive does.
        UpdateLocked();        
        bRetryInitWhenReady = false;
        if (rewardIcon != null && norewardIcon != null && !bLocked)
        {
            GameObject go;
            for (int i = 0; i < ciNumberOfPoints; i++)
            {
                // One filled icon per earned point; ciNumberOfPointsReached 1 gives one star and
                // two empty slots.
                if (ciNumberOfPointsReached > i)
                {
                    go = Instantiate(rewardIcon, transform.position, transform.rotation) as GameObject;
                }
                else
                {
                    go = Instantiate(norewardIcon, transform.position, transform.rotation) as GameObject;
                }

                go.transform.parent = transform.parent.transform;
                // Example with spacing 0.1 and three points: i=0 → -0.1, i=1 → 0, i=2 → 0.1
                // on x, before the button's own position is added.
                go.transform.localPosition = attachedRewardOffset + new Vector3((distanceBetweenRewardicons * i) - distanceBetweenRewardicons * (ciNumberOfPoints - 1) / 2f, 0f, 0f); //Center Stars

                go.transform.localPosition += transform.localPosition;
                       
                if (i == 1)
                {
                    go.transform.localPosition += new Vector3(0f, -0.1f, 0f); //-0.1f is enough for yScale=3 objects! Check for adaption if images are to big //Little Offset to stars plane
                }
                //Scale  
                go.transform.localScale = rewardIcon.transform.localScale * resize;

                //Add
                attachedObjects.Add(go);
            }
        }
        else if (lockedIcon != null && bLocked)
        {
            GameObject go = Instantiate(lockedIcon, transform.position, transform.rotation) as GameObject;
            go.transform.parent = transform.parent.transform;
            go.transform.localPosition = transform.localPosition + attachedObjectOffset;
            go.transform.localScale = lockedIcon.transform.localScale * resize;

            attachedObjects.Add(go);
        }        
    }

    public override void SetActive(bool t_bActive)
    {
        base.SetActive(t_bActive);
        if (t_bActive)
        { 
            CleanUp();
            if (bReady)
            {
                Initpoints();
            }
            else
            {
                bRetryInitWhenReady = true;
            }
        }
        else
        {
            CleanUp();
        }

        // Deactivation has already emptied the list. Activation shows any icons just built; icons
        // built later by GoForUpdate keep their prefab's renderer setting.
        foreach (GameObject go in attachedObjects)
        {
            go.renderer.enabled = t_bActive;
        }        
    }

    void UpdateLocked()
    {
        bool bCheckLocked = bLocked;
        
        // A quest of -1 or equal to GetMaxQuest, with a level of 0–2, is a level entry locked by
        // starsNeededtoUnlock. Any other in-range quest is checked within the transit's current
        // level, not levelToChoose; an out-of-range quest is always locked.
        if ((questToChoose < 0 || questToChoose == SingletonBootstrap.GetSingletonTransit().GetMaxQuest()) && levelToChoose <= 2 && levelToChoose >= 0)
        {
            bCheckLocked = baseHelper.GetIsLevelLocked(levelToChoose, starsNeededtoUnlock);
        }
        else
        {
            if (questToChoose <= SingletonBootstrap.GetSingletonTransit().GetMaxQuest() && questToChoose >= 0)
            {
                bCheckLocked = baseHelper.GetIsQuestInLevelLocked(questToChoose, SingletonBootstrap.GetSingletonTransit().GetLevel());
            }
            else
            {
                bCheckLocked = true;
            }
        }


        // Stars are read from the save for this quest in the transit's current level; level-only
        // buttons keep the previous count.
        if (questToChoose >= 0)
        {
            baseHelper.LoadQuestAndPlayerDataForSpecificQuest(questToChoose, SingletonBootstrap.GetSingletonTransit().GetLevel());
            ciNumberOfPointsReached = baseHelper.GetNumberOfPointsReachedBySave(questToChoose, SingletonBootstrap.GetSingletonTransit().GetLevel());            
        }
        bLocked = bCheckLocked;
    }

    /// <summary>
    /// Action called when mouse is on a button
    /// </summary>
    protected override void DoAction()
    {
        if(!bLocked)
        {
            base.DoAction();            
            Invoke("SwitchTargetState", 0.05f);
        }
    }

    void SwitchTargetState()
    {

        // -1 leaves the transit value as it is, so a quest button keeps the level chosen earlier.
        if (levelToChoose >= 0)
        {
            SingletonBootstrap.GetSingletonTransit().SetLevel(levelToChoose);
        }

        if (questToChoose >= 0)
        {
            SingletonBootstrap.GetSingletonTransit().SetQuest(questToChoose);
        }


        // Refreshes an existing highscore view to show the goals just selected.
        HighscoreOnlineManager highscoreManager = FindObjectOfType(typeof(HighscoreOnlineManager)) as HighscoreOnlineManager;
        if(highscoreManager)
        {
            highscoreManager.SetHighscoreToViewActualGoals();
        }

        if (!bStartLevelInstantly)
        {
            guiManager.SetNewGuiToGoTo(MenuToGoTo, bIsBackButton);
        }
        else
        {
            guiManager.SetNewGuiToGoTo(MenuSetType.LoadingScreen, false);
            StartCoroutine("Wait");
        }

    }

    IEnumerator Wait()
    {
        if (FindObjectOfType(typeof(TutorialManager)))
        {
            TutorialManager tutManager = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
            tutManager.SetState(-1);
        }

        Time.timeScale = 1;
        yield return new WaitForSeconds(0.5f);
        LoadLevel();
    }


    void LoadLevel()
    {
        // Same naming as the event button, but the transit menu is always HUD. Example: level 1,
        // quest 0 → "Level2_Quest1".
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

        SingletonBootstrap.GetSingletonTransit().SetTransitLevel(MenuSetType.HUD);
        Application.LoadLevelAsync("Level" + level.ToString() + "_Quest" + quest.ToString());
    }

    void CheckLimitsForQuestsAndLevels()
    {
        // Example: an inspector level of 5 becomes 4 after the shift and is clamped to 2 with a
        // warning; an inspector 0 becomes -1.
        if (levelToChoose > 2)
        {
            Debug.LogWarning(name + " level to choose is too high!");
            levelToChoose = 2;
        }
        else if (levelToChoose < 0)
        {
            levelToChoose = -1;
        }

        if (questToChoose > 12)
        {
            Debug.LogWarning(name + " quest to choose is too high!");
            questToChoose = 12;
        }
        else if (questToChoose < 0)
        {            
            questToChoose = -1;            
        }        
    }

    /// <summary>
    /// Whenever he is being something else like a level quest etc
    /// </summary>
    protected override void DoMouseEnterAction()
    {
        if(!bLocked)
        {
            base.DoMouseEnterAction();
        }
    }

    protected override void DoMouseExitAction()
    {
        if(!bLocked)
        {
            base.DoMouseExitAction();
        }
    }
}
