/// <summary>
/// Names the flags that can be shown, covering goals, session values, control modes, active rules,
/// audio settings and connection state.
/// </summary>
public enum InfoBooleanShowType
{
    GoalTimelimit,
    GoalAim,
    GoalScore,
    SessionTime,
    SessionAim,
    SessionScore,
    SessionShots,
    IsControlHold,
    IsControlSinus,
    IsControlDrag,
    IsControlFree,
    IsStreakActive,
    IsBallMustHitActive,
    IsHitEveryTargetActive,
    IsPlayerIntopTen,
    IsMusicActive,
    IsSoundActive,
    IsSuccessfullySavedOnline,
    HasInternetConnection,
    SessionScoreContinue
}
