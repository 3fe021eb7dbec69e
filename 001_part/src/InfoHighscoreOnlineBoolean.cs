using UnityEngine;

public class InfoHighscoreOnlineBoolean : BaseGUIReaderObject
{
    public InfoHighscoreOnlineBooleanType infoToShow;
    public HighscoreTime highscoreTimeType = HighscoreTime.alltime;
    public HighscoreDifficulty highscoreDifficultyType;
    public Material positiveMaterial;
    public Material negativeMaterial;
    private int placeTodayFromHighscoreManager = -1;
    private int placeAlwaysFromHighscoreManager = -1;
    public int index = 0;
    private bool boolState;
    private HighscoreOnline highscoreInterface;
    public bool bInvertValue = false;

    private HighscoreOnlineManager highscoreManager;
    private ReportToSessionManager reportToSessionmanager;

    protected override void CreateMyAssets()
    {
        base.CreateMyAssets();

        //We want to update every frame as long as the parent menu is active
        bAlwaysUpdateWhenActive = true;

        highscoreManager = FindObjectOfType(typeof(HighscoreOnlineManager)) as HighscoreOnlineManager;
        reportToSessionmanager = gameObject.AddComponent<ReportToSessionManager>();

        if (highscoreManager == null)
        {
            Debug.LogWarning("Destroy " + name + " because there is no Highscore Online Manager");
            Destroy(this.gameObject);
        }
    }


    protected override void AdditionalAwakeInit()
    {
        base.AdditionalAwakeInit();
        ChangeMaterialByBool(boolState);
    }

    protected override void GoForUpdate()
    {
        base.GoForUpdate();

        if ( ! reportToSessionmanager.GetIsSessionActive() )
        {
            if (placeTodayFromHighscoreManager == -1 && highscoreManager.HasData())
            {
                placeTodayFromHighscoreManager = highscoreManager.placeToday;
            }


            if (placeAlwaysFromHighscoreManager == -1 && highscoreManager.HasData())
            {
                placeAlwaysFromHighscoreManager = highscoreManager.placeAlltime;
            }
        }
        
    }


    /// <summary>
    /// Processes the information from the higscore manager
    /// </summary>
    public override void RenewContent() 
    {
		bool tempBool = true;

        if(!highscoreManager) 
        {
            //Highscore Manager could not be found
            return;
        }
		
		//Also check if there is a MeshRenderer available to the current object. 
		//Without it there is no need to continue processing it.
		if(!GetComponent<MeshRenderer>())
            return;

        bool tempBoolForShowingObject = false;
        
        /// Look for Type, find bool value, fill the value into tempBoolForShowingObject and exit
        if(infoToShow == InfoHighscoreOnlineBooleanType.IsSaved)
        {
            tempBoolForShowingObject = highscoreManager.bSavedSuccess;
        }
        else if(infoToShow == InfoHighscoreOnlineBooleanType.Difficulty)
        {
            //is this the requested highscore level?
            if(highscoreManager.hsDifficulty == highscoreDifficultyType)
            {
                tempBoolForShowingObject = true;
            }
        }
        else if(infoToShow == InfoHighscoreOnlineBooleanType.TimeOfSave)
        {		
            //is this the requested highscore time type?
            if(highscoreManager.hsPlacementTime == highscoreTimeType)
            {
                tempBoolForShowingObject = true;
            }
        }
    
        else if(infoToShow == InfoHighscoreOnlineBooleanType.IsLoadingData)
        {		
            //Loading data?
            if(! highscoreManager.HasData())
            {
                tempBoolForShowingObject = true;
            }
        }
        else if(infoToShow == InfoHighscoreOnlineBooleanType.IsOffline)
        {
            if ( ! highscoreManager.HasDataIsOnline() )
            {
                tempBoolForShowingObject = false;
            }
            else
            {
                if(! highscoreManager.bIsOnline)
                    tempBoolForShowingObject = true;
                else
                    tempBoolForShowingObject = false;
            }
        }
        else if(infoToShow == InfoHighscoreOnlineBooleanType.IsOnline)
        {
            //Phase through OR connection
            if(highscoreManager.bIsOnline)
                tempBoolForShowingObject = true;
        }
        else if(infoToShow == InfoHighscoreOnlineBooleanType.IsNotInTopTen)
        {
			if( highscoreManager.placeToday > 10 &&
               highscoreManager.bIsOnline &&
               highscoreManager.HasData() == tempBool)
			{
				tempBoolForShowingObject = true;
			}
			
        }

        else if (infoToShow == InfoHighscoreOnlineBooleanType.IsAllowedToSave)
        {
            if( highscoreManager.placeToday <= 10 &&
               highscoreManager.bIsOnline &&
               highscoreManager.HasData() == tempBool)
			{
				tempBoolForShowingObject = true;
			}
        }

        else if (infoToShow == InfoHighscoreOnlineBooleanType.IsThisPlace)
        {
            tempBoolForShowingObject = false;   // always false :)

            if (highscoreManager.HasData())
            {
                //Always compare with the correct difficulty
                if (highscoreManager.GetDifficulty() - 1 == SingletonBootstrap.GetSingletonTransit().GetLevel())
                {
                    //When filling in the placement, obviously placement has to be considered...
                    if (highscoreManager.hsPlacementTime == HighscoreTime.today && placeTodayFromHighscoreManager != -1)
                    {
                        if ((placeTodayFromHighscoreManager - 1) == index)
                        {
                            tempBoolForShowingObject = true;
                        }
                    }

                    else if (highscoreManager.hsPlacementTime == HighscoreTime.alltime && placeAlwaysFromHighscoreManager != -1)
                    {
                        if ((placeAlwaysFromHighscoreManager - 1) == index)
                        {
                            tempBoolForShowingObject = true;
                        }
                    }
                }
            }
        }

        ChangeMaterialByBool(tempBoolForShowingObject);
    }

    /// <summary>
    /// Changes the child objectss material by boolean value.
    /// If InfoHighscoreType -> Correct Difficulty is active
    /// Then the correct material will be shown.
    /// 
    /// bool false will still change the material! Because all materials are set previously.
    /// We want to show the correct one!
    /// </summary>
    protected void ChangeMaterialByBool(bool tBool)
    {
        if (bInvertValue == true)
        {
            tBool = !tBool;
        }

        //remember our current bool state for the lifetime of this object.
        boolState = tBool;
        
        SetAllMenusActive(tBool);

        if (tBool == true && positiveMaterial != null)
        {
            renderer.material = positiveMaterial;
        }
        else if (tBool == false && negativeMaterial != null)
        {
            renderer.material = negativeMaterial;
        }
        LocalizeMe();
    }
};
