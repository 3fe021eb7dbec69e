/*
 * Drives a 3D plane that shows a single yes/no fact, such as whether a goal was met, a control
 * scheme is chosen, or sound, music or an online connection is on. RenewContent computes boolState
 * from save data, session data, settings or scene managers, then ChangeMaterialByBool swaps the
 * material and may toggle child menus. SetActive and GoForUpdate share startOfActivation,
 * freezeTimeCarrier and bStartedAnimation to hold back a positive result until activationDelay has
 * passed. Once that delay ends, DoDelayAction plays the reward or no-reward clip. The clips are
 * loaded and registered in CreateMyAssets.
 */
using UnityEngine;
using System.Collections;

public class Info3DPlaneBoolean : BaseGUIReaderObject
{

    public InfoBooleanShowType infoToShow;
    public Material negativeMaterial;
    public Material positiveMaterial;
    public AnimationClip rewardAnim;
    public AnimationClip noRewardAnim;
    public bool bUsesSound;

    /// <summary>
    /// When true, a positive result stays hidden until activationDelay seconds after activation.
    /// When false, the result is shown on the first update after activation.
    /// </summary>
    public bool bUsesDelay =true;

    public float activationDelay = 0f;
  
    /// <summary>
    /// Time at which the delay starts counting. It is game time when the time scale is 1, otherwise
    /// real time since startup.
    /// </summary>
    private float startOfActivation;

    /// <summary>
    /// True once the reveal for the current activation has been done, or must not happen.
    /// GoForUpdate checks it so the reveal runs once per activation.
    /// </summary>
    private bool bStartedAnimation;

	private bool boolState = false;

    /// <summary>
    /// Real-time reference taken the first time the delay is checked while the time scale is not 1.
    /// The value -1 means no reference is held yet.
    /// </summary>
    private float freezeTimeCarrier =-1;

    public bool inverseChildrenActivation = false;

    public bool bDeactivatesChildrenIfNegative = false;

    public bool bDeactivatesItselfIfNeverPlayedLevel=false;

    private HighscoreOnlineManager highscoreOnlineManager;

    public bool isContinueButton;

    public Info3DPlaneBoolean()
        : base()
    { }

    public override void RenewContent()
    {       
        if (GetIsMeActive())
        {

            highscoreOnlineManager = FindObjectOfType(typeof(HighscoreOnlineManager)) as HighscoreOnlineManager;

            int tLevel = SingletonBootstrap.GetSingletonTransit().GetLevel();

            int tQuest = SingletonBootstrap.GetSingletonTransit().GetQuest();

            if (infoToShow == InfoBooleanShowType.GoalAim
                || infoToShow == InfoBooleanShowType.GoalScore
                || infoToShow == InfoBooleanShowType.GoalTimelimit
                || infoToShow == InfoBooleanShowType.SessionAim
                || infoToShow == InfoBooleanShowType.SessionScore
                || infoToShow == InfoBooleanShowType.SessionTime
                )
            {

                // For goal and session results, a level with no recorded time counts as never
                // played. With the flag set, the plane hides itself and skips the evaluation.
                if (baseHelper.GetPlayerSaveData().TimeItTook == 0 && bDeactivatesItselfIfNeverPlayedLevel)
                {
                    SetActive(false);

                    return;
                }

            }


            if (infoToShow == InfoBooleanShowType.GoalAim)
            {
				boolState = baseHelper.IsAimConditionWonBySaveData(tQuest,tLevel);

            }
            else if (infoToShow == InfoBooleanShowType.GoalScore)
            {
				boolState = baseHelper.IsScoreConditionWonBySaveData(tQuest, tLevel);

            }
            else if (infoToShow == InfoBooleanShowType.GoalTimelimit)
            {
				boolState = baseHelper.IsTimeConditionWonBySaveData(tQuest, tLevel);

            }

            else if (infoToShow == InfoBooleanShowType.SessionAim)
            {
				boolState = baseHelper.IsAimConditionWonInThisSession();

            }

            else if (infoToShow == InfoBooleanShowType.SessionScore)
            {
				boolState = baseHelper.IsScoreConditionWonInThisSession();

            }

            else if (infoToShow == InfoBooleanShowType.SessionScoreContinue)
            {
            }

            else if (infoToShow == InfoBooleanShowType.SessionTime)
            {
				boolState = baseHelper.IsTimeConditionWonInThisSession();

            }
            else if (infoToShow == InfoBooleanShowType.IsControlDrag)
            {
				boolState = (baseHelper.GetSettingsData().ControlScheme == Powersource.PowerbyDragAndFreeMovement);

            }
            else if (infoToShow == InfoBooleanShowType.IsControlFree)
            {
				boolState = (baseHelper.GetSettingsData().ControlScheme == Powersource.PowerbyFreeMovement);

            }
            else if (infoToShow == InfoBooleanShowType.IsControlHold)
            {
				boolState = (baseHelper.GetSettingsData().ControlScheme == Powersource.PowerbyHoldAndLoop);

            }
            else if (infoToShow == InfoBooleanShowType.IsControlSinus)
            {
				boolState = (baseHelper.GetSettingsData().ControlScheme == Powersource.PowerbyHoldAndSinus);

            }
            else if (infoToShow == InfoBooleanShowType.IsStreakActive)
            {
				boolState = (baseHelper.GetQuestData().StreakActive == true);

            }
            else if (infoToShow == InfoBooleanShowType.IsBallMustHitActive)
            {
            }
            else if (infoToShow == InfoBooleanShowType.IsHitEveryTargetActive)
            {
				boolState = (baseHelper.GetQuestData().HitEveryBinActive == true);

            }
            else if (infoToShow == InfoBooleanShowType.IsPlayerIntopTen)
            {
                // Looked up on each renew. If no SessionManager is in the scene, boolState keeps
                // its previous value.
                SessionManager sessionManager = FindObjectOfType(typeof(SessionManager)) as SessionManager;

                if (sessionManager != null)
                {
					boolState = sessionManager.IsWorthSavingEndless();

                }

            }
            else if (infoToShow == InfoBooleanShowType.IsMusicActive)
            {
                // The soundManager check gates music too, even though the music value is read from
                // the background-music singleton.
                if (soundManager)
                {
                    boolState = SingletonBackgroundMusic.Instance.GetBoolPlayMusic();
                }
            }
            else if (infoToShow == InfoBooleanShowType.IsSoundActive)
            {
                if (soundManager)
                {
                    boolState = soundManager.GetBoolPlaySound();
                }



            }
            else if (infoToShow == InfoBooleanShowType.HasInternetConnection)
            {
                if (highscoreOnlineManager)
                {
                    boolState = highscoreOnlineManager.bIsOnline;
                }
                else
                    boolState = false;
            }


            // The evaluation runs only while this object is active. An inactive plane keeps its
            // old material and boolState.
            ChangeMaterialByBool(boolState);

        }
    }

    public bool CheckDelayOver()
    {

        // A negative result is never delayed, so it counts as already over.
        if (!boolState)
        {
            return true;
        }
        if (GetIsMeActive())
        {

            float tGetTime = Time.time;

            // When the time scale is not 1 (for example paused at 0), Time.time stops or changes
            // speed. Elapsed real time is then measured from the first such check and added to
            // startOfActivation.
            if (Time.timeScale != 1)
            {
                if (freezeTimeCarrier == -1)
                {
                    freezeTimeCarrier = Time.realtimeSinceStartup;
                }

                tGetTime =  startOfActivation + (Time.realtimeSinceStartup - freezeTimeCarrier);
            }

            // Example: with startOfActivation 10 and activationDelay 1.5, Time.time 11.6 gives
            // 10.1 > 10, so the delay is over. At 11.4 it is not.
            if (tGetTime - activationDelay > startOfActivation)
            {
                return true;
            }

            else
            {
                return false;
            }
        }

        else return false;
    }

    protected void DoDelayAction()
    {
        // Clearing the real-time reference lets the next activation measure its delay from
        // scratch.
        freezeTimeCarrier = -1;

        bStartedAnimation = true;
        // Both branches need an Animation component holding the clip by name, plus an
        // AnimationManager to play it. CreateMyAssets is what registers the clips.
        if (animation != null)
        {
            if (boolState)
            {
                if (GetComponent<AnimationManager>() != null)
                {
                    if (rewardAnim != null && animation.GetClip(rewardAnim.name) != null)
                    {
                        GetComponent<AnimationManager>().PlayAnimation(rewardAnim.name, false);
                    }
                }
                if (soundManager != null)
                {
                    if (bUsesSound)
                    {
                        soundManager.PlaySound(soundManager.WonStar.name, false);
                    }
                }
            }

            else if (!boolState)
            {
                if (GetComponent<AnimationManager>() != null)
                {
                    if (noRewardAnim != null && animation.GetClip(noRewardAnim.name) != null)
                    {
                        GetComponent<AnimationManager>().PlayAnimation(noRewardAnim.name, false);
                    }

                }
            }
        }

    }

    public override void SetActive(bool t_bActive)
    {

        // The base class is updated first, so bActive is already set. This method works from the
        // boolState computed by the last RenewContent, not a fresh one.
        base.SetActive(t_bActive);

        if (baseHelper == null)
        {
            return;
        }
       

        // A never-played level hides the children. Marking the reveal as done also keeps
        // GoForUpdate from showing them later.
        if (baseHelper.GetPlayerSaveData().TimeItTook == 0 && bDeactivatesItselfIfNeverPlayedLevel)
        {
            SetAllMenusActive(false);
            startOfActivation = 0;
            bStartedAnimation = true;
            freezeTimeCarrier = -1;
            return;
   

        }

        if (t_bActive)
        {
            bStartedAnimation = false;
            freezeTimeCarrier = -1;

            // Delayed positive case: note the start time on whichever clock CheckDelayOver will
            // use. Then hide the renderer and children until GoForUpdate reveals them.
            if (bUsesDelay && boolState)
            {
                if (Time.timeScale != 1)
                {
                    startOfActivation = Time.realtimeSinceStartup;
                }
                else
                {
                    startOfActivation = Time.time;
                }

                if (renderer)
                {
                    renderer.enabled = false;
                }

                SetAllMenusActive(false);
            }

            else
            {
                if (renderer)
                {
                    renderer.enabled = true;
                }

                // When bDeactivatesChildrenIfNegative is set, the children's visibility is left to
                // ChangeMaterialByBool, so a negative result can keep them hidden.
                if (!bDeactivatesChildrenIfNegative)
                {
                    SetAllMenusActive(true);
                }

                if (animation != null)
                {
                        if (GetComponent<AnimationManager>() != null)
                        {
                            if (noRewardAnim != null && animation.GetClip(noRewardAnim.name) != null)
                            {
                                GetComponent<AnimationManager>().PlayAnimation(noRewardAnim.name, false);
                            }

                        }
                    
                }
            }


        }
        else
        {
            // Marking the reveal as done stops GoForUpdate from showing anything while the object
            // is inactive.
            startOfActivation = 0;
            bStartedAnimation = true;
            freezeTimeCarrier = -1;
        }
    }

    protected override void GoForUpdate()
    {

        base.GoForUpdate();

        // Without a delay, the first update after SetActive(true) renews the value and sets the
        // children from it. DoDelayAction then marks the reveal as done, so this block runs once
        // per activation.
        if (!bUsesDelay)
        {
            if (!bStartedAnimation)
            {
                RenewContent();

                if (inverseChildrenActivation)
                {
                    SetAllMenusActive(!boolState);
                }

                else
                {
                    SetAllMenusActive(boolState);
                }
                
                DoDelayAction();
            }
            return;

        }

        if (parentMenu != null)
        {
            // The delay only counts while the parent menu is at its real scale.
            if (parentMenu.GetComponent<GUIMenu>().IsRealScale())
            {
                if (CheckDelayOver() && !bStartedAnimation)
                {
                    // Starts the periodic refresh once per activation. DoDelayAction below sets
                    // bStartedAnimation, so this branch does not run again until the next
                    // SetActive(true).
                    StartCoroutine("WaitAndRenew");

                    if (!bStartedAnimation)
                    {
                        if (renderer)
                        {
                            renderer.enabled = true;
                        }
                        SetAllMenusActive(true);
                        DoDelayAction();
                    }
                }
            }
            else
            {
                // While the parent menu is still scaling, the start is moved forward every frame.
                // The delay therefore counts from the moment the menu reaches full scale.
                startOfActivation = Time.time;
            }
        }

        else
        {
            // With no parent menu, the plane and its children stay hidden for this activation.
            if (!bStartedAnimation)
            {
                if (renderer)
                {
                    renderer.enabled = false;
                }
                SetAllMenusActive(false);

                bStartedAnimation = true;
            }
        }


    }

    protected void ChangeMaterialByBool(bool tBool)
    {
        // Children are toggled only when bDeactivatesChildrenIfNegative is set, and only once the
        // delay is over or no delay is used. CheckDelayOver reads boolState, which RenewContent
        // sets to the same value as tBool before calling here.
        if (CheckDelayOver() && bDeactivatesChildrenIfNegative)
        {
            if (inverseChildrenActivation)
            {
                SetAllMenusActive(!tBool);
            }

            else
            {
                SetAllMenusActive(tBool);
            }
        }

        else if (!bUsesDelay && bDeactivatesChildrenIfNegative)
        {
            if (inverseChildrenActivation)
            {
                SetAllMenusActive(!tBool);
            }

            else
            {
                SetAllMenusActive(tBool);
            }
        }
        // A result whose material slot is empty keeps the current material.
        if (tBool && positiveMaterial != null)
        {
            if (renderer)
            {
                renderer.material = positiveMaterial;
            }
        }
        else if (!tBool && negativeMaterial != null)
        {
            if (renderer)
            {
                renderer.material = negativeMaterial;
            }
        }

        LocalizeMe();



    }


    /// <summary>
    /// The renderer and the children start hidden. They are shown by SetActive or GoForUpdate.
    /// </summary>
    protected override void CreateMyAssets()
    {
        base.CreateMyAssets();
        if (renderer)
        {

            renderer.enabled = false;

        }
        // Clips loaded here replace any set in the inspector. If a load fails, the field becomes
        // null and that animation is skipped.
        rewardAnim = Resources.Load("AnimationClips/RewardStarFull") as AnimationClip;
        noRewardAnim = Resources.Load("AnimationClips/noRewardStarNoAnim") as AnimationClip;
        if (rewardAnim)
        {
            if (animation != null)
            {
                if (animation.GetClip(rewardAnim.name) == null)
                {
                    animation.AddClip(rewardAnim, rewardAnim.name);
                }
            }
        }
        if (noRewardAnim)
        {   
            if (animation != null)
            {
                if (animation.GetClip(noRewardAnim.name) == null)
                {
                    animation.AddClip(noRewardAnim, noRewardAnim.name);
                }
            }
        }

        SetAllMenusActive(false);
    }

    /// <summary>
    /// Re-evaluates every 0.5 seconds and reschedules itself for as long as bActive stays true, so
    /// the value keeps up with changes during the session.
    /// </summary>
    IEnumerator WaitAndRenew()
    {
        yield return new WaitForSeconds(0.5f);

        RenewContent();

        if (bActive)
            StartCoroutine("WaitAndRenew");
    }
}
