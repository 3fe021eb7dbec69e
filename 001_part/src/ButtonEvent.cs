/// <summary>
/// Names the actions a button can trigger; members number from zero in declaration order.
/// </summary>
public enum ButtonEvent
{
    PlayLevel,
    TriggerGameEvent,
    OpenURl,
    Quit,

    SaveSettings,
    PlayNextLevel,

    EraseStats,
    ToggleMusic,
    ToggleSound,

    CycleHighscoreTime,
    CycleHighscoreDifficulty,
    SetHighscoreDifficulty,

    EnterName,
    SendName,
    ExitFromEnterName
}
