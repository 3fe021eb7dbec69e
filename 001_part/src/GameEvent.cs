/// <summary>
/// Names game events, numbered from zero in declaration order.
/// </summary>
public enum GameEvent
{
    Hit,
    BallDestroyed,
    BallShot,
    DelayOver,
    Miss,
    Multiply,
    EndSession,
    Esc,
    StartGame,
    EnableBallRender
}
