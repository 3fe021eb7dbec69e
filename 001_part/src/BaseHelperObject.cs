/*
 * Loads the current quest's definition and save record, the free-game highscores and the user
 * settings from the scene's XmlDataManager, keeps them in protected fields for subclasses, and
 * writes changes back through the same manager. Quest and level indices come from
 * SingletonBootstrap's transit object, so most methods work on whatever quest and level it
 * currently reports. Start looks up the manager, loads the quest and save data (which calls
 * LoadAndInitData when a quest is found), then highscores and settings, and finally
 * CreateMyAssets. Subclasses hook in through AdditionalAwakeInit in Awake, LoadAndInitData and
 * CreateMyAssets. Each quest is worth up to three points: one for reaching the score, plus one
 * each for time and accuracy once the score is reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseHelperObject : MonoBehaviour
{
    /// <summary>
    /// questData and playerSaveData are always refreshed together by
    /// LoadQuestAndPlayerDataForSpecificQuest, while highscoreData and userSettingsData have their
    /// own loaders.
    /// </summary>
    protected Quest questData;
    protected UserSettings userSettingsData;
    protected PlayerSaveData playerSaveData;
    protected List<PlayerFreeGameHighscores> highscoreData;

    /// <summary>
    /// Points the current quest's save record already held when the base CreateMyAssets ran;
    /// CheckIfUserWonATrophyRightNow uses it to tell earlier progress from this session's gain.
    /// </summary>
    private int pointsInThisLevelFromStart;
    private XmlDataManager tXMLManager;

    void Awake()
    {
        AdditionalAwakeInit();
    }

    protected virtual void AdditionalAwakeInit()
    {

    }

    void Start()
    {
        tXMLManager = FindObjectOfType(typeof(XmlDataManager)) as XmlDataManager;

        // Quest data is loaded before CreateMyAssets, so anything LoadAndInitData sets up already
        // exists when the subclass hook runs.
        ReloadQuestAndPlayerDataForActualQuest();
        LoadHighscoreData();
        LoadSettingsData();
        CreateMyAssets();
    }

    public void ReloadQuestAndPlayerDataForActualQuest()
    {
        LoadQuestAndPlayerDataForSpecificQuest(SingletonBootstrap.GetSingletonTransit().GetQuest(), SingletonBootstrap.GetSingletonTransit().GetLevel());
    }

    public void LoadQuestAndPlayerDataForSpecificQuest(int t_iQuest, int t_iLevel)
    {

        // Public callers may reach this before Start has run, so the manager is looked up here as
        // well.
        if (tXMLManager == null)
        {
            tXMLManager = FindObjectOfType(typeof(XmlDataManager)) as XmlDataManager;
        }

        if (tXMLManager != null)
        {
            questData = tXMLManager.GetQuestInLevel(t_iQuest, t_iLevel);
            playerSaveData = tXMLManager.GetPlayerSaveDataForQuestInLevel(t_iQuest, t_iLevel);
            // LoadAndInitData runs only when a quest exists for the indices; if none does, the
            // subclass keeps its earlier values.
            if (questData != null)
            {
                LoadAndInitData();
            }
        }
        else
        {
            Debug.LogWarning(name + "couldn't find a XMLDataManager!");
        }

    }

    /// <summary>
    /// Quest 0 is never locked, and any index above GetMaxQuest() - 1 is reported unlocked. Any
    /// other quest unlocks once the quest before it in the same level has a saved ShotsHit at or
    /// above its MainConditionScore. A negative index skips both checks and counts as locked.
    /// </summary>
    public bool GetIsQuestInLevelLocked(int quest, int level)
    {
        int actualQuest = quest;
        int actualLevel = level;

        if (actualQuest == 0)
        {
            return false;
        }
        else
        {
            // With GetMaxQuest() at 5, quest 7 is past 4 and returns false here.
            if (actualQuest > SingletonBootstrap.GetSingletonTransit().GetMaxQuest() - 1)
            {
                return false;
            }
            if (actualQuest > 0)
            {
                PlayerSaveData previousQuest = tXMLManager.GetPlayerSaveDataForQuestInLevel(actualQuest - 1, actualLevel);
                Quest previousQuestData = tXMLManager.GetQuestInLevel(actualQuest - 1, actualLevel);

                if (previousQuest.ShotsHit >= previousQuestData.MainConditionScore)
                {
                    return false;
                }

            }
        }



        return true;
    }

    public bool GetIsLevelLocked(int level, int starsNeededtoUnlock)
    {
        // The unlock test compares the star total across all levels with the threshold; with 12
        // stars and 15 needed, the level stays locked.
        int starsReached = GetPointsFromAllLevels();

        if (starsReached >= starsNeededtoUnlock)
        {
            return false;
        }

        return true;
    }

    public int GetPointsFromAllLevels()
    {
        int tStars = 0;
        // The bound is inclusive, so GetMaxLevel() itself is counted; a max of 2 sums levels 0, 1
        // and 2.
        for (int i = 0; i <= SingletonBootstrap.GetSingletonTransit().GetMaxLevel(); i++)
        {
            tStars += GetPointsReachedInWholeLevel(i);
        }
        return tStars;
    }

    /// <summary>
    /// Scores each quest of the level from the save file with up to three points: score, then time
    /// and accuracy only when the score is reached. Negative levels log a warning and give 0.
    /// </summary>
    public int GetPointsReachedInWholeLevel(int _level)
    {
        int pointsGiven = 0;

        if (_level < 0)
        {
            Debug.LogWarning("Level for GetPointsReachedInWholeLevel in " + this.name + " is out of index!");
            return 0;
        }

        for (var q = 0; q < SingletonBootstrap.GetSingletonTransit().GetMaxQuest(); q++)
        {

            PlayerSaveData tPlayerSaveData = tXMLManager.GetPlayerSaveDataForQuestInLevel(q, _level);
            Quest tQuest = tXMLManager.GetQuestInLevel(q, _level);



            if (tPlayerSaveData.ShotsHit >= tQuest.MainConditionScore)
            {
                pointsGiven++;
                // The saved time is floored before the comparison: 30.7 s becomes 30, and 30 -
                // 0.01 = 29.99 is within a 30 s limit.
                if (Mathf.Floor(tPlayerSaveData.TimeItTook) - 0.01f <= tQuest.TimeMaxTime)
                {
                    pointsGiven++;
                }
                // With no shots recorded the accuracy point is skipped, which avoids dividing by
                // zero. With 8 hits from 10 shots, 0.8 + 0.01 = 0.81 meets an AccuracyPercentage
                // of 0.8.
                if (tPlayerSaveData.ShotsAmount > 0)
                {
                    if (((float)tPlayerSaveData.ShotsHit / (float)tPlayerSaveData.ShotsAmount) + 0.01f >= tQuest.AccuracyPercentage)
                    {
                        pointsGiven++;
                    }
                }
            }
        }

        return pointsGiven;
    }

    private void LoadHighscoreData()
    {
        if (tXMLManager != null)
        {
            highscoreData = tXMLManager.GetHighscoreData();
        }

    }

    private void LoadSettingsData()
    {
        if (tXMLManager != null)
        {
            userSettingsData = tXMLManager.GetUserSettings();
        }

    }

    /// <summary>
    /// The base version records the stored points of the transit quest at startup; an override that
    /// does not call base leaves that value at 0.
    /// </summary>
    protected virtual void CreateMyAssets()
    {
        //USE THIS FUNCTION TO MIMIC YOUR START(), OVERRIDE IT IN CHILD AND MUTATE IT!
        pointsInThisLevelFromStart = GetNumberOfPointsReachedBySave(SingletonBootstrap.GetSingletonTransit().GetQuest(), SingletonBootstrap.GetSingletonTransit().GetLevel());
    }

    protected virtual void LoadAndInitData()
    {
        //THIS FUNCTION SHALL BE OVERWRITTEN FROM INHERITEDS WHO USE THE INIT-FUNCTIONALLITY
    }

    /// <summary>
    /// The quest is reloaded on every call, so the result follows the transit quest and level even
    /// if they changed after Start.
    /// </summary>
    public Quest GetQuestData()
    {
        ReloadQuestAndPlayerDataForActualQuest();
        return questData;
    }

    public PlayerSaveData GetPlayerSaveData()
    {
        ReloadQuestAndPlayerDataForActualQuest();
        return playerSaveData;
    }

    /// <summary>
    /// Highscores are loaded on first use. An index at or past the list's end logs a warning and
    /// returns a fresh empty entry rather than throwing.
    /// </summary>
    public PlayerFreeGameHighscores GetHighscoreDataForPlace(int _index)
    {
        if (highscoreData == null)
        {
            LoadHighscoreData();
        }

        if (_index >= highscoreData.Count)
        {
            Debug.LogWarning(name + ": index for higscores is too high");
            return new PlayerFreeGameHighscores();
        }

        return highscoreData[_index];
    }

    public UserSettings GetSettingsData()
    {
        LoadSettingsData();
        return userSettingsData;
    }

    public void SaveUserData(int tHighscore, int tShotsAmount, int tShotsHit, int tShotsMissed, float tTimeItTook)
    {
        print("SAVE");

        // The fields are set on the loaded save record, with the time floored to whole seconds,
        // and the manager then writes the save data for the transit level.
        playerSaveData.Highscore = tHighscore;
        playerSaveData.ShotsAmount = tShotsAmount;
        playerSaveData.ShotsHit = tShotsHit;
        playerSaveData.ShotsMissed = tShotsMissed;
        playerSaveData.TimeItTook = Mathf.Floor(tTimeItTook);

        tXMLManager.WriteSaveDataToXml(SingletonBootstrap.GetSingletonTransit().GetLevel());

    }

    public void SaveHighscoreData()
    {
        tXMLManager.freeGameHighscores = highscoreData;
        tXMLManager.WriteFreeGameHighscoreToXml();
    }

    public void SaveSettings(Powersource tPowersource)
    {
        // Each settings save hands the local settings object to the manager, changes one field on
        // it and writes the whole settings file.
        tXMLManager.userSettings = userSettingsData;
        tXMLManager.userSettings.ControlScheme = tPowersource;

        tXMLManager.WriteSettingsDataToXml();
    }

    public void SaveSettingsMusic(bool bMusic)
    {
        tXMLManager.userSettings = userSettingsData;
        tXMLManager.userSettings.Music = bMusic;

        tXMLManager.WriteSettingsDataToXml();
    }
    public void SaveSettingsSound(bool bSound)
    {
        tXMLManager.userSettings = userSettingsData;
        tXMLManager.userSettings.Sound = bSound;

        tXMLManager.WriteSettingsDataToXml();
    }

    public void EraseStats()
    {
        tXMLManager.EraseStats();
    }

    /// <summary>
    /// The gating is the same as in GetPointsReachedInWholeLevel, but the three condition checks
    /// read the loaded questData and playerSaveData.
    /// </summary>
    public int GetNumberOfPointsReachedBySave(int t_iQuest, int t_iLevel)
    {
        int pointsGiven = 0;

        if (IsScoreConditionWonBySaveData(t_iQuest, t_iLevel))
        {
            pointsGiven += 1;

            if (IsTimeConditionWonBySaveData(t_iQuest, t_iLevel))
            {
                pointsGiven += 1;
            }
            if (IsAimConditionWonBySaveData(t_iQuest, t_iLevel))
            {
                pointsGiven += 1;
            }
        }

        return pointsGiven;
    }

    public int GetNumberOfPointsReached()
    {
        int pointsGiven = 0;

        // Scores the running session from the scene's SessionPlayerData in the same way as the
        // save-file version; without that component it returns 0.
        SessionPlayerData tSessionData = FindObjectOfType(typeof(SessionPlayerData)) as SessionPlayerData;

        if (tSessionData != null)
        {
            if (tSessionData.GetNumberOfHits() >= questData.MainConditionScore)
            {
                pointsGiven += 1;
                if (Mathf.Floor(tSessionData.GetTimeItTook()) - 0.01f <= questData.TimeMaxTime)
                {
                    pointsGiven += 1;
                }
                if (((float)tSessionData.GetNumberOfHits() / (float)tSessionData.GetNumberOfBalls()) + 0.01f >= questData.AccuracyPercentage)
                {
                    pointsGiven += 1;
                }
            }

            return pointsGiven;
        }

        return 0;
    }

    public bool IsScoreConditionWonBySaveData(int t_iQuest, int t_iLevel)
    {

        if (playerSaveData.ShotsHit >= questData.MainConditionScore)
        {
            return true;
        }

        return false;
    }

    public bool IsTimeConditionWonBySaveData(int t_iQuest, int t_iLevel)
    {
        if (IsScoreConditionWonBySaveData(t_iQuest, t_iLevel))
        {
            // The time is not floored here, unlike the session checks; SaveUserData has already
            // floored the stored value.
            if (playerSaveData.TimeItTook - 0.01f <= questData.TimeMaxTime)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsAimConditionWonBySaveData(int t_iQuest, int t_iLevel)
    {
        if (IsScoreConditionWonBySaveData(t_iQuest, t_iLevel))
        {
            if ((float)playerSaveData.ShotsHit / (float)playerSaveData.ShotsAmount + 0.01f >= questData.AccuracyPercentage)
            {
                return true;
            }
        }



        return false;
    }

    public bool IsScoreConditionWonInThisSession()
    {

        SessionPlayerData tSessionData = FindObjectOfType(typeof(SessionPlayerData)) as SessionPlayerData;
        if (tSessionData != null)
        {
            if (tSessionData.GetNumberOfHits() >= questData.MainConditionScore)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsTimeConditionWonInThisSession()
    {

        SessionPlayerData tSessionData = FindObjectOfType(typeof(SessionPlayerData)) as SessionPlayerData;

        if (IsScoreConditionWonInThisSession())
        {
            if (tSessionData != null)
            {
                if (Mathf.Floor(tSessionData.GetTimeItTook()) - 0.01f <= questData.TimeMaxTime)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool IsAimConditionWonInThisSession()
    {

        SessionPlayerData tSessionData = FindObjectOfType(typeof(SessionPlayerData)) as SessionPlayerData;

        if (IsScoreConditionWonInThisSession())
        {
            if (tSessionData != null)
            {
                Debug.Log(questData.AccuracyPercentage);
                if (((float)tSessionData.GetNumberOfHits()) / ((float)tSessionData.GetNumberOfBalls()) + 0.01f >= questData.AccuracyPercentage)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public int CheckIfUserWonATrophyRightNow()
    {
        // The fresh total is the stored total minus this session's points plus the points held at
        // start. With a total of 10, 3 session points and 1 at start, that gives 8; with capLevel1
        // at 9, 8 < 9 and 10 >= 9, so 1 is returned. The second line gives back the unchanged
        // total.
        int levelPointsofUser = GetPointsFromAllLevels();
        int levelPointsofUserWithFreshStats = levelPointsofUser - GetNumberOfPointsReached() + pointsInThisLevelFromStart;

        levelPointsofUser = levelPointsofUserWithFreshStats + GetNumberOfPointsReached() - pointsInThisLevelFromStart;

        int capLevel1 = SingletonBootstrap.GetSingletonTransit().capLevel1;
        int capLevel2 = SingletonBootstrap.GetSingletonTransit().capLevel2;
        int capLevel3 = SingletonBootstrap.GetSingletonTransit().capLevel3;

        //TRY TO LOOK IF USER PASSED THE CAP!

        if (levelPointsofUserWithFreshStats < capLevel1)
        {
            if (levelPointsofUser >= capLevel1)
            {
                return 1;
            }
        }

        if (levelPointsofUserWithFreshStats < capLevel2)
        {
            if (levelPointsofUser >= capLevel2)
            {
                return 2;
            }
        }
        // Caps are tested in order, so only the lowest cap crossed in this step is reported; 0
        // means none.
        if (levelPointsofUserWithFreshStats < capLevel3)
        {
            if (levelPointsofUser >= capLevel3)
            {
                return 3;
            }
        }

        return 0;
    }

    /// <summary>
    /// Rounds to two decimals: 0.8333 gives 83.33, rounded to 83, then 0.83. NaN becomes 0.
    /// </summary>
    public float GetFixedFloatsTwoCharactersAfterComma(float t_Float)
    {
        if (float.IsNaN(t_Float))
        {
            return 0;
        }

        return Mathf.Round(t_Float * 100) / 100;
    }
}
