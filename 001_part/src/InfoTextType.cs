/// <summary>
/// Names displayable text values: goals, user, session and end-of-session results, shots and level
/// details.
/// </summary>
public enum InfoTextType
{
    GoalTimelimit,
    GoalAim,
    GoalScore,
    MaxShots,
    UserTime,
    UserAim,
    UserScore,
    SessionTime,
    SessionAim,
    SessionScore,
    SessionShots,
    EndSessionTime,
    EndSessionAim,
    EndSessionScore,

    StarsToUnlockLevel,

    SessionmanagerUserNameEnter,
    ShotsLeft,
    Levelname,
}
