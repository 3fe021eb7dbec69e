/*
 * Fills a TextMesh with one piece of online highscore information, chosen by infoToShowOnline and
 * infoToShow and read from the scene's HighscoreOnlineManager. CreateMyAssets finds the manager,
 * destroys the object if there is none, and turns on per-frame updating so RenewContent rebuilds
 * the text while the parent menu is active. RefreshAfterLocalizeMe redraws only the placement line
 * after a language change. When bDeactivatedChildrenIfNegative is set, child menus are shown or
 * hidden according to the manager's data state and this object's own activation.
 */
using UnityEngine;

public class InfoHighscoreOnline : BaseGUIReaderObject
{
	/// <summary>
	/// Selects the category of online information. Within the Highscore category, infoToShow
	/// narrows it to score, name, level or rank.
	/// </summary>
	public InfoHighscoreOnlineType infoToShowOnline;
    public InfoTextHighscoreType infoToShow;
	/// <summary>
	/// Zero-based row in the highscore list. QuestButtonRooster assigns it from its grid counter.
	/// </summary>
	public int index = 0;
	private HighscoreOnlineManager highscoreManager;
    public bool bDeactivatedChildrenIfNegative = false;

    protected override void CreateMyAssets () 
	{
        base.CreateMyAssets();

        //We want to update every frame as long as the parent menu is active
        bAlwaysUpdateWhenActive = true;

        highscoreManager = FindObjectOfType(typeof(HighscoreOnlineManager)) as HighscoreOnlineManager;
        if (highscoreManager == null)
        {
            Debug.LogWarning("Destroy " + name + " because there is no Highscore Online Manager");
            // highscoreManager stays null after this, and the null checks in
            // RefreshAfterLocalizeMe and RenewContent rely on that until the deferred destroy
            // takes effect.
            Destroy(this.gameObject);
        }
    }

    public override void RefreshAfterLocalizeMe(string _input)
    {
        TextMesh textComp = GetComponent<TextMesh>();
        string tempStr = string.Empty;

        if(textComp != null && infoToShowOnline == InfoHighscoreOnlineType.Placement && highscoreManager != null)
        { 
            tempStr = Language.Get("FREEMODE_HIGHSCORE_TODAY_TXT");
            // Builds a today phrase and an all-time phrase by substituting the place for {X} in
            // each localized template, then joins them with a space.
            tempStr = tempStr.Replace("{X}", highscoreManager.placeToday.ToString());

            string tempStrAlltime = Language.Get("FREEMODE_HIGHSCORE_ALWAYS_TXT");
            tempStrAlltime = tempStrAlltime.Replace("{X}", highscoreManager.placeAlltime.ToString());

            tempStr = tempStr + " " + tempStrAlltime;

            textComp.text = tempStr;
        }
    }

    public override void SetActive(bool t_bActive)
    {
        base.SetActive(t_bActive);

        // Children follow this object's activation only when the flag is set. Otherwise only the
        // base state changes.
        if (bDeactivatedChildrenIfNegative)
        {
            //If this monobehaviour is deactivated (by itself), all childrens of it will be set inactive
            SetAllMenusActive(t_bActive);
        }
    }
    
    /// <summary>
    /// Refreshes with a value from the Highscore Manager
    /// </summary>
    public override void RenewContent()
    {
        if(!gameObject.GetComponent<TextMesh>()) 
        {
            //No textmesh? Then there is no reason to continue in this function
            return;
        }

        TextMesh textComp = gameObject.GetComponent<TextMesh>();
        string tempStr = string.Empty;

        //Check for Highscore Manager
        if(!highscoreManager) 
        {
			return;
        }
		
		//Highscore Manager is here. Timeout?
        if(highscoreManager.HasData()) 
		{
            //Highscore manager has handed data over. Neverthless, some of the requested data can be empty.
			
			//Replace information that this text should represent
			if (infoToShowOnline != InfoHighscoreOnlineType.IsOnline) tempStr = "-";
				
			// For IsOnline the text stays empty while the manager reports being online. Every
			// other category starts from the '-' placeholder set just above.
			if(infoToShowOnline == InfoHighscoreOnlineType.IsOnline && ! highscoreManager.bIsOnline)
			{
				// This fixed text does not come from Language. It is shown when the manager has
				// data but is offline.
				tempStr = "Leider konnte keine Verbindung hergestellt werden!";
			}
				
	        if(infoToShowOnline == InfoHighscoreOnlineType.Placement)
	        {
	            tempStr = Language.Get("FREEMODE_HIGHSCORE_TODAY_TXT");
	            tempStr = tempStr.Replace("{X}", highscoreManager.placeToday.ToString());
	
	            string tempStrAlltime = Language.Get("FREEMODE_HIGHSCORE_ALWAYS_TXT");
	            tempStrAlltime = tempStrAlltime.Replace("{X}", highscoreManager.placeAlltime.ToString());
	
	            tempStr = tempStr + " " + tempStrAlltime;
	
	            // The same value is written here and again at the end of the method.
	            textComp.text = tempStr;
	        }
			else if(infoToShowOnline == InfoHighscoreOnlineType.Highscore)
			{
                // Offline rows show '-' but keep their rank number, so the list still shows its
                // numbering.
                if (highscoreManager.bIsOnline)
                { 
                    if (infoToShow == InfoTextHighscoreType.Highscore)
                        tempStr = highscoreManager.GetScoreByIndex(index).ToString();

                    if (infoToShow == InfoTextHighscoreType.Name)
                        tempStr = highscoreManager.GetNameByIndex(index);

                    if (infoToShow == InfoTextHighscoreType.Level)
                        tempStr = highscoreManager.hsDifficulty.ToString();

                    // The rank is derived from index, not from the manager.
                    if (infoToShow == InfoTextHighscoreType.Index)
                        tempStr = GetIndexAsString();

                }
                else    // OFFLINE
                {
                    if (infoToShow == InfoTextHighscoreType.Highscore)
                        tempStr = "-";
                        
                    if (infoToShow == InfoTextHighscoreType.Name)
                        tempStr = "-";
                        
                    if (infoToShow == InfoTextHighscoreType.Level)
                        tempStr = "-";

                    if (infoToShow == InfoTextHighscoreType.Index)
                        tempStr = GetIndexAsString();
                } 
			}
			
			else if(infoToShowOnline == InfoHighscoreOnlineType.IsSaved)
			{
				// Shows the bool's ToString text.
				tempStr = highscoreManager.bSavedSuccess.ToString();
                
			}
	        else if(infoToShowOnline == InfoHighscoreOnlineType.TimeOfSave)
	        {
                tempStr = GetPlacementTimeAsString();
	        }
			
			// Data has arrived, so dependent child menus are shown. The else branch below hides
			// them while data is missing.
			if(bDeactivatedChildrenIfNegative)
				SetAllMenusActive(true);
		}
		else 
		{
			if(infoToShowOnline == InfoHighscoreOnlineType.TimeOfSave)
	        {
	            // The placement time is filled in even without data. Every other category stays
	            // empty in that case.
	            tempStr = GetPlacementTimeAsString();
	        }
	        
			//We have no confirmation from the highscore manager aka score list
			if(bDeactivatedChildrenIfNegative)
				SetAllMenusActive(false);
		}
		
		// This check runs regardless of HasData, so an error text can appear while data is still
		// missing.
		if(infoToShowOnline == InfoHighscoreOnlineType.DisplayErrorText)
		{
			tempStr = highscoreManager.errorMessageForText;
			
			// Known error codes map to localized messages, and #nocon and #error share the same
			// one. Any other non-empty code is displayed as it is, and an empty code leaves the
			// text empty.
			if(tempStr != string.Empty)
			{
				if(tempStr == "#nocon")
				{
					tempStr = Language.Get("TEX_FREEMODE_HIGHSCORE_SEND_ERROR");
				}
				else if(tempStr == "#noname")
				{
					tempStr = Language.Get("TEX_FREEMODE_HIGHSCORE_NONAME_ERROR");
				}
				else if(tempStr == "#error")
				{
					tempStr = Language.Get("TEX_FREEMODE_HIGHSCORE_SEND_ERROR");
				}
                else if (tempStr == "#funny")
                {
                    tempStr = Language.Get("TEX_FREEMODE_HIGHSCORE_BLACKLIST_ERROR");
                }
			}
		}

        //Fill the getrieveded information in the textmesh
		textComp.text = tempStr;
    }

    /// <summary>
    /// Returns an empty string for any HighscoreTime value other than the three handled here.
    /// </summary>
    private string GetPlacementTimeAsString()
    {
        if( highscoreManager.hsPlacementTime == HighscoreTime.alltime)
            return Language.Get("TEX_HIGH_ALWAYS");
        else if ( highscoreManager.hsPlacementTime == HighscoreTime.yesterday)
            return Language.Get("TEX_HIGH_YESTERDAY");
        else if ( highscoreManager.hsPlacementTime == HighscoreTime.today)
            return Language.Get("TEX_HIGH_TODAY");

        return string.Empty;
    }

    private string GetIndexAsString()
    {
        // Converts the zero-based index to a one-based rank with a trailing dot, padded to two
        // digits below 10. Index 0 gives "01." and index 9 gives "10.".
        string tempStr = (index + 1).ToString() + ".";
        if ((index + 1) < 10)
        {
            tempStr = "0" + tempStr;
        }
        return tempStr;
    }
}
