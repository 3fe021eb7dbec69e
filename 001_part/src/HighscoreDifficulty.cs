/// <summary>
/// Three difficulty levels, easy through hard, numbered zero to two.
/// </summary>
public enum HighscoreDifficulty
{
    easy,
    medium,
    hard
}
