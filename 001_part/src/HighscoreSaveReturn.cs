/// <summary>
/// Three possible outcomes of a highscore save, with success as zero.
/// </summary>
public enum HighscoreSaveReturn
{
    success,
    error,
    blacklist
}
