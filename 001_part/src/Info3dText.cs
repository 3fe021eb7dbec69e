/*
 * Fills a TextMesh with a formatted game value, chosen by infoToShow. The values include goals,
 * saved results, live session counters, end-of-session results, shots left, level number and stars
 * still needed to unlock. CreateMyAssets caches the endless-mode flag, the SessionPlayerData and
 * the first animation name. RenewContent builds the string, MakeMinSekFromFloat formats times, and
 * a change in the live score plays the first animation.
 */
using UnityEngine;

public class Info3DText : BaseGUIReaderObject
{

    public InfoTextType infoToShow;

    public int levelToCheckStars;
    public int starsNeededToUnlock;

    private SessionPlayerData tSessionPlayerData;

    private string firstAnimName;

    private bool bIsEndlessGame;

    public Info3DText() : base()
    {}

    public Material defaultMaterialRef;
    public Material redMaterialRef;

    protected override void CreateMyAssets(){

        // Cached once at asset creation. Later RenewContent calls use this value, apart from
        // ShotsLeft, which reads the flag again.
        bIsEndlessGame = SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame();

		base.CreateMyAssets();
        tSessionPlayerData = FindObjectOfType(typeof(SessionPlayerData)) as SessionPlayerData;
        if (animation != null)
        {
            if (animation.GetClipCount() > 0)
            {
                // Enumerating an Animation yields its states. Only the first state's name is kept,
                // as the hit/miss reaction clip.
                foreach (AnimationState tState in animation)
                {
                    firstAnimName = tState.name;
                    break;
                }
            }
        }
    }

    public void PlayReactAnimationToHitOrMiss()
    {
        if (infoToShow == InfoTextType.SessionScore)
        {
            if (animation != null)
            {
                if (animation.GetClipCount() > 0)
                {

                    if (firstAnimName != null)
                    {

                        PlayAnimation(firstAnimName);
                    }
                }
            }
        }
    }

	/// <summary>
	/// Called with a localized string. For StarsToUnlockLevel it puts the number of stars still
	/// missing in place of {X}, and otherwise shows this level's stars against the fixed total of
	/// 36.
	/// </summary>
	public override void RefreshAfterLocalizeMe (string _input)
	{

        if (infoToShow == InfoTextType.StarsToUnlockLevel)
        {
            if (baseHelper != null && GetComponent<TextMesh>() != null)
            {
                // levelToCheckStars is 1-based, and the helper is given the 0-based index.
                int tStars = baseHelper.GetPointsReachedInWholeLevel(levelToCheckStars - 1);
                string tShowString;
                if (starsNeededToUnlock > baseHelper.GetPointsFromAllLevels())
                {
                    tShowString = _input;
                    tShowString = tShowString.Replace("{X}", (starsNeededToUnlock - baseHelper.GetPointsFromAllLevels()).ToString());
                    GetComponent<TextMesh>().text = tShowString;
                }

                else
                {
                    GetComponent<TextMesh>().text = tStars + " / 36";
                }

            }
        }
	}

	public override void RenewContent(){
        if (GetComponent<TextMesh>())
        {

            string tShowInfo = string.Empty;

            if (infoToShow == InfoTextType.GoalAim)
            {
				// The ratio is rounded by the helper, then scaled and rounded to a whole percent.
				// Example: 0.75 becomes "75%".
				tShowInfo = Mathf.Round(baseHelper.GetFixedFloatsTwoCharactersAfterComma( baseHelper.GetQuestData().AccuracyPercentage) * 100) + "%";
            }
            else if (infoToShow == InfoTextType.GoalScore)
            {
                tShowInfo = baseHelper.GetQuestData().MainConditionScore.ToString();
            }
            else if (infoToShow == InfoTextType.GoalTimelimit)
            {
				float tTime = baseHelper.GetFixedFloatsTwoCharactersAfterComma(baseHelper.GetQuestData().TimeMaxTime);
                tShowInfo = MakeMinSekFromFloat(tTime);
            }
            else if (infoToShow == InfoTextType.MaxShots)
            {
				
				// A limit of zero or less means unlimited and is shown as "-".
				if(baseHelper.GetQuestData().AmmoMaxShots >0){
                	tShowInfo = baseHelper.GetQuestData().AmmoMaxShots.ToString();
				}else{
					tShowInfo="-";
				}
            }
            else if (infoToShow == InfoTextType.UserTime)
            {
                float tTime = baseHelper.GetFixedFloatsTwoCharactersAfterComma(baseHelper.GetPlayerSaveData().TimeItTook);
                tShowInfo = MakeMinSekFromFloat(tTime);
            }
            else if (infoToShow == InfoTextType.UserAim)
            {
                tShowInfo = (Mathf.Round(baseHelper.GetFixedFloatsTwoCharactersAfterComma((float)baseHelper.GetPlayerSaveData().ShotsHit / (float)baseHelper.GetPlayerSaveData().ShotsAmount) * 100) + "%");
            }
            else if (infoToShow == InfoTextType.UserScore)
            {
                tShowInfo = baseHelper.GetPlayerSaveData().ShotsHit.ToString();
            }

            else if (infoToShow == InfoTextType.SessionShots && tSessionPlayerData != null)
            {
                tShowInfo = tSessionPlayerData.GetNumberOfBalls().ToString();
            }
            else if (infoToShow == InfoTextType.SessionTime && tSessionPlayerData != null)
            {

                float tSessiontime = 0;

                // Endless mode counts down the time left, turning red at 11 seconds or less. Other
                // modes count up, turning red once the time limit is exceeded by one second or
                // more.
                if (bIsEndlessGame)
                {
                    tSessiontime = baseHelper.GetFixedFloatsTwoCharactersAfterComma(((baseHelper.GetQuestData().TimeMaxTime) - tSessionPlayerData.GetTimePassedSinceStartup()));
                    if (tSessiontime <= 11)
                    {
                        GetComponent<MeshRenderer>().material = redMaterialRef;
                    }
                    else
                    {
                        GetComponent<MeshRenderer>().material = defaultMaterialRef;
                    }
                }
                else 
                {
                    tSessiontime = baseHelper.GetFixedFloatsTwoCharactersAfterComma(tSessionPlayerData.GetTimePassedSinceStartup());
                    if (tSessiontime >= (baseHelper.GetQuestData().TimeMaxTime) + 1)
                    {
                        GetComponent<MeshRenderer>().material = redMaterialRef;
                    }
                    else
                    {
                        GetComponent<MeshRenderer>().material = defaultMaterialRef;
                    }
                }

                tShowInfo = MakeMinSekFromFloat(tSessiontime);
            }
            else if (infoToShow == InfoTextType.SessionAim && tSessionPlayerData != null)
            {
                tShowInfo = Mathf.Round(baseHelper.GetFixedFloatsTwoCharactersAfterComma(tSessionPlayerData.GetNumberOfHits() / (float)tSessionPlayerData.GetNumberOfBalls()) * 100) + "%";
            }
            else if (infoToShow == InfoTextType.SessionScore && tSessionPlayerData != null)
            {
                // Endless mode shows the plain hit count once the session has ended, and the count
                // with an "X" while it runs. Other modes show how many hits are still missing from
                // the target score.
                if (bIsEndlessGame && ((FindObjectOfType(typeof(SessionManager)) as SessionManager).bSessionIsActive == false))
                {
                    tShowInfo = (Mathf.Abs(tSessionPlayerData.GetNumberOfHits())).ToString();
                }

                else if (bIsEndlessGame)
                {
                    tShowInfo = (Mathf.Abs(tSessionPlayerData.GetNumberOfHits())).ToString() + "X";
                }
                else
                {
                    tShowInfo = (Mathf.Abs(baseHelper.GetQuestData().MainConditionScore - tSessionPlayerData.GetNumberOfHits())).ToString() + "X";                
                }
                // Compared before the new text is written, so the reaction animation plays only
                // when the displayed score actually changes.
                if (tShowInfo != gameObject.GetComponent<TextMesh>().text)
                {
                    PlayReactAnimationToHitOrMiss();
                }
                    
            }
            else if (infoToShow == InfoTextType.EndSessionTime && tSessionPlayerData != null)
            {
               float   tSessiontime = baseHelper.GetFixedFloatsTwoCharactersAfterComma(tSessionPlayerData.GetTimeItTook());
                tShowInfo = MakeMinSekFromFloat(tSessiontime);
            }
            else if (infoToShow == InfoTextType.EndSessionAim && tSessionPlayerData != null)
            {
                tShowInfo = Mathf.Round(baseHelper.GetFixedFloatsTwoCharactersAfterComma(tSessionPlayerData.GetNumberOfHits() / (float)tSessionPlayerData.GetNumberOfBalls()) * 100) + "%";
            }
            else if (infoToShow == InfoTextType.EndSessionScore && tSessionPlayerData != null)
            {
                tShowInfo = (tSessionPlayerData.GetNumberOfHits()).ToString();
                    
            }
                

            else if (infoToShow == InfoTextType.StarsToUnlockLevel)
            {

                int tStars = baseHelper.GetPointsReachedInWholeLevel(levelToCheckStars - 1);
                string tShowString;
                if (starsNeededToUnlock > baseHelper.GetPointsFromAllLevels())
                {
                    tShowString = Language.Get("CAREERMM_STILL");
                    tShowString = tShowString.Replace("{X}", (starsNeededToUnlock - baseHelper.GetPointsFromAllLevels()).ToString());
                    tShowInfo = tShowString;

                }
                else
                {
                    tShowInfo = tStars + " / 36";
                }
            }

            else if (infoToShow == InfoTextType.SessionmanagerUserNameEnter)
            {
                SessionManager sessionManager = FindObjectOfType(typeof(SessionManager)) as SessionManager;

                if (sessionManager != null)
                {
                    tShowInfo = sessionManager.userNameHighscore;
                }
            }

            else if (infoToShow == InfoTextType.ShotsLeft && tSessionPlayerData != null)
            {
                // A positive shot limit outside endless mode shows the remaining shots. Otherwise
                // the infinity sign is shown at character size 1.
                if(baseHelper.GetQuestData().AmmoMaxShots > 0 && !(SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame()))
                {
                    tShowInfo = "X" + (baseHelper.GetQuestData().AmmoMaxShots - tSessionPlayerData.GetNumberOfBalls()).ToString();
                }
                else
				{
					gameObject.GetComponent<TextMesh>().characterSize = 1;
                    tShowInfo = "∞";
				}
            }

            else if (infoToShow == InfoTextType.Levelname)
            {
                // The stored level is 0-based and is shown 1-based.
                tShowInfo = (SingletonBootstrap.GetSingletonTransit().GetLevel() + 1).ToString();

            }

            GetComponent<TextMesh>().text = tShowInfo;

        }
		// Runs even when there is no TextMesh.
		LocalizeMe ();

	}

    /// <summary>
    /// Truncates to whole seconds and formats as MM:SS, padding each part to two digits. Example:
    /// 75.8 gives 75, then 15 seconds and 1 minute, so "01:15". Minutes are not capped, so 6000
    /// gives "100:00".
    /// </summary>
    private string MakeMinSekFromFloat(float tTime)
    {
        tTime = (int)tTime;
        string tRestSeks = (tTime % 60).ToString();

        if ((tTime % 60) < 10)
        {
            tRestSeks = "0" + tRestSeks;
        }

        tTime = (tTime - (tTime % 60)) / 60;

        tRestSeks = tTime + ":" + tRestSeks;

        if (tTime < 10)
        {
            tRestSeks = "0" + tRestSeks;
        }


        return tRestSeks;
    }


}
