/// <summary>
/// Names the yes-or-no facts shown about online highscores.
/// </summary>
public enum InfoHighscoreOnlineBooleanType
{
    Difficulty,
    TimeOfSave,
    IsSaved,
    IsLoadingData,
    IsOffline,
    IsOnline,
    IsNotInTopTen,
    IsAllowedToSave,
    IsThisPlace
}
