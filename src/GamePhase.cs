/// <summary>
/// The phases of the game, from title screen to result.
/// </summary>
public enum GamePhase
{
    Title,
    Home,
    Tutorial,
    Starting,
    Moving,
    Inserting,
    Waiting,
    Failed,
    SaveLife,
    Result
}
