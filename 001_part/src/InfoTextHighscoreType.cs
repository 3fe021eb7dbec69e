/// <summary>
/// Names the four columns of a highscore entry: index, name, level and score.
/// </summary>
public enum InfoTextHighscoreType
{
    Index,
    Name,
    Level,
    Highscore
}
