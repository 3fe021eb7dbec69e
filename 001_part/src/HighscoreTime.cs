/// <summary>
/// Three highscore time ranges: yesterday, today and all time.
/// </summary>
public enum HighscoreTime
{
    yesterday,
    today,
    alltime
}
