/// <summary>
/// Names the pieces of online highscore information that can be displayed.
/// </summary>
public enum InfoHighscoreOnlineType
{
    IsOnline,
    Placement,
    Highscore,
    IsSaved,
    TimeOfSave,
    DisplayErrorText
}
