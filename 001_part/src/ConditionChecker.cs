/*
 * Checks every frame whether the active session should end, and when it does, grades it, reports
 * the end and stops the timer. The quest's limits are copied into public fields when the quest
 * loads, and the session counters are read from a SessionPlayerData on the same GameObject. In an
 * endless game only the time limit can end the session, and the end sound plays during its last
 * seconds. Otherwise the optional time and accuracy end conditions, the score target and running
 * out of balls can each end it.
 */
using UnityEngine;

public class ConditionChecker : BaseHelperObject
{

    /// <summary>
    /// These values are replaced by the quest's values in LoadAndInitData. A fTimerLimit or
    /// fAccuracyMinimumLimit of zero or less counts as no condition, and an iMaxMunition of zero or
    /// less as unlimited, shown as infinite when it is -1.
    /// </summary>
    public float fTimerLimit;
    public float fAccuracyMinimumLimit;
    public int iScoreReward = 1;
    public int iTimeReward = 1;
    public int iAccuracyReward = 1;
    public int iScoreLimit;
    public bool bNeedsHitStreakToWin;
    public bool bHitEveryTarget;
    public bool bDoesBinMove;
    public bool bTimeEndCondition;
    public bool bAimEndCondition;
    public int iStreakReward;
    public int iMaxMunition = -1;

    private ReportToSessionManager rtsmReport;
    private SessionPlayerData sessionPlayerData;
    private SoundManager soundManager;

    void Update()
    {
        if (GetIsSessionActive())
        {
            CheckIsFinished();
        }


        if(SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame()==true){
            HandleTimeEndsSound();
        }
    }

    private void HandleTimeEndsSound()
    {

        // The end sound plays once the elapsed time passes fTimerLimit - 11 and is stopped
        // otherwise; with a 60 s limit it starts after 49 s.
        if (this.sessionPlayerData.GetTimePassedSinceStartup() <= fTimerLimit - 11)
        {
            if (soundManager.IsThisSoundPlaying(this.soundManager.FreeplayGameEnd.name))
            {
                soundManager.StopSound(this.soundManager.FreeplayGameEnd.name);
            }
        }
        else
        {
            if (!soundManager.IsThisSoundPlaying(this.soundManager.FreeplayGameEnd.name))
            {
                this.soundManager.PlaySound(this.soundManager.FreeplayGameEnd.name, false);
            }
        }
    }

    private void CheckIsFinished()
    {
        // The time check returns true while still within the limit, so its negation ends an
        // endless session as soon as the limit is passed.
        if (SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame())
        {
            if (!CheckIfTimeConditionFinished())
            {
                SendSessionIsFinished();
            }
            return;
        }


        if (bTimeEndCondition)
        {
            if (!CheckIfTimeConditionFinished())
            {
                SendSessionIsFinished();
            }
        }

        if (bAimEndCondition)
        {
            if (CheckIfEndDueToAccuracyCondition())
            {
                SendSessionIsFinished();
            }
        }
 
        if (CheckMainConditionFinished() || CheckIfSessionEndsDueToNoMunition())
        {
            SendSessionIsFinished();
        }
    }

    private void EvaluateRewards()
    {
        // Reaching the score gives 1. Staying within time adds 1, and the accuracy reward is added
        // only if both accuracy and the time condition hold, so a session over time gets at most
        // 1.
        int tRewards = 0;

        if (CheckIfScoreConditionFinished())
        {
            tRewards += 1;

            if (CheckIfTimeConditionFinished())
            {
                tRewards += 1;
            }
            if (CheckIfAccuracyConditionFinished())
            {
                if (CheckIfTimeConditionFinished())
                {
                    tRewards += 1;
                }
            }
        }
        sessionPlayerData.SetReward(tRewards);
    }

    protected override void CreateMyAssets()
    {
        // The report component is added here and not looked up, and this override replaces the
        // base version without calling it.
        this.rtsmReport = this.gameObject.AddComponent<ReportToSessionManager>();
        this.sessionPlayerData = this.gameObject.GetComponent<SessionPlayerData>();

        soundManager = FindObjectOfType(typeof(SoundManager)) as SoundManager;
    }

    protected override void LoadAndInitData()
    {

        this.fTimerLimit = questData.TimeMaxTime;
        this.fAccuracyMinimumLimit = questData.AccuracyPercentage;
        this.iScoreLimit = questData.MainConditionScore;
        this.bNeedsHitStreakToWin = questData.StreakActive;
        this.bHitEveryTarget = questData.HitEveryBinActive;
        this.bDoesBinMove = questData.BinMoveActive;
        this.iMaxMunition = questData.AmmoMaxShots;
    }

    private void SendSessionIsFinished()
    {

        EvaluateRewards();
        rtsmReport.Report(GameEvent.EndSession, 0);
        this.sessionPlayerData.StopTimer();
    }

    public float GetAccuracy()
    {

        // Accuracy is hits over hits plus misses, rounded to two decimals: 3 hits and 1 miss give
        // 0.75. With no throws 0/0 is NaN and 0 is returned.
        float tAccuracy = (float)sessionPlayerData.GetNumberOfHits() / ((float)sessionPlayerData.GetNumberOfHits() + (float)sessionPlayerData.GetNumberOfMisses());

        if (float.IsNaN(GetFixedFloatsTwoCharactersAfterComma(tAccuracy)))
        {
            return 0;
        }

        return GetFixedFloatsTwoCharactersAfterComma(tAccuracy);
    }

    private float GetSessionTime()
    {
        if (GetIsSessionActive())
        {
            return sessionPlayerData.GetTimePassedSinceStartup();
        }
        else
        {
            return sessionPlayerData.GetTimeItTook();
        }

    }

    private bool CheckMainConditionFinished()
    {
        return CheckIfScoreConditionFinished();
    }

    private bool CheckIfScoreConditionExists()
    {
        return iScoreLimit > 0;
    }

    private bool CheckIfTimeConditionExists()
    {
        return fTimerLimit > 0;
    }

    private bool CheckIfAccuracyConditionExists()
    {
        return fAccuracyMinimumLimit > 0;
    }

    public bool CheckIfStreakConditionExists()
    {
        return bNeedsHitStreakToWin;
    }

    public bool CheckIfBallMustHitEveryTarget()
    {
        return bHitEveryTarget;
    }

    private bool CheckIfEndDueToAccuracyCondition()
    {
        // Accuracy can end the session only after more than one hit, so one early miss does not
        // stop it at once.
        if (sessionPlayerData.GetNumberOfHits() > 1)
        {
            if (GetAccuracy() <= fAccuracyMinimumLimit)
            {
                return true;
            }
        }

        return false;
    }

    private bool CheckIfSessionEndsDueToNoMunition()
    {
        // With no ball limit this end condition never applies.
        if (iMaxMunition <= 0)
        {
            return false;
        }

        // Only checked once every thrown ball has arrived, so balls still in flight can still
        // score.
        if (sessionPlayerData.AreAllBallsArrived())
        {
            if (sessionPlayerData.GetNumberOfBalls() >= iMaxMunition)
            {
                return true;
            }

            // Ends early when the balls left can't reach the target: with a limit of 10, 7 used, a
            // target of 8 and 4 hits, 3 balls remain for 4 needed hits.
            if ((iMaxMunition - sessionPlayerData.GetNumberOfBalls()) < (questData.MainConditionScore - sessionPlayerData.GetNumberOfHits()))
            {
                return true;
            }
        }


        return false;
    }

    private bool CheckIfTimeConditionFinished()
    {
        // The elapsed time is rounded to whole seconds: with a 60 s limit, 60.4 s rounds to 60
        // (59.99 is within), while 60.6 s rounds to 61 and the condition fails.
        return Mathf.RoundToInt(sessionPlayerData.GetTimePassedSinceStartup()) - 0.01f <= fTimerLimit;
    }

    private bool CheckIfScoreConditionFinished()
    {
        return sessionPlayerData.GetScore() >= iScoreLimit;
    }

    private bool CheckIfAccuracyConditionFinished()
    {
        return GetAccuracy() >= fAccuracyMinimumLimit;
    }

    private bool CheckIfStreakConditionFinished()
    {
        return CheckIfScoreConditionFinished();
    }

    private bool GetIsSessionActive()
    {
        return rtsmReport.GetIsSessionActive();
    }

    public string GetPlayerMessage()
    {
        string s = string.Empty;

        s += "Points : " + sessionPlayerData.GetScore() + " of " + iScoreLimit;
        s += "\n";
        s += "Lost : " + sessionPlayerData.GetNumberOfMisses();
        s += "\n";
        // Shows the time left as the limit minus the measured time, to two decimals.
        s += "Time : " + GetFixedFloatsTwoCharactersAfterComma(fTimerLimit - sessionPlayerData.GetTimeItTook());
        s += "\n";
        s += "Aim : " + GetAccuracy();
        s += "\n";
        s += "Balls : " + GetMunition();
        s += "\n";



        return s;
    }

    string GetMunition()
    {
        if (iMaxMunition == -1)
        {
            return "infinite";
        }
        else
        {
            return (iMaxMunition - sessionPlayerData.GetNumberOfBalls()).ToString();
        }
    }
}
